#!/usr/bin/env bash
# Starts the game: builds, starts the game-server stand-in on 127.0.0.1 in the background, then the Player
# (commands from standard input). The server's lines (`post: …`) go to standard error. Usage: ./play.sh [SCENE]
set -e
cd "$(dirname "$0")"
dotnet build Game.sln -v q -nologo >&2
export GAME_SERVER_PORT="${GAME_SERVER_PORT:-8765}"
dotnet stubs/Server/bin/Debug/net10.0/Server.dll >&2 &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
dotnet Player/bin/Debug/net10.0/Player.dll "$@"
