// The tests' start: a fresh program (engine, saved progress and session flags reset) at a scene, driven as the Player is.
using System;
using System.IO;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    public static class Play
    {
        public static readonly StringWriter Screen = new StringWriter();
        /// <summary>What the game server stand-in logged (its posts).</summary>
        public static readonly StringWriter ServerLog = new StringWriter();
        public const string ServerPort = "18765";
        static System.Net.HttpListener server;

        /// <summary>The game server stand-in, started once for the tests on its own port.</summary>
        public static void ServerUp()
        {
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            Environment.SetEnvironmentVariable("GAME_SERVER_PORT", ServerPort);
            if (server == null) server = global::Program.Start(ServerPort, TextWriter.Synchronized(ServerLog));
        }

        /// <summary>Starts the game at the scene with no saved progress (unless keepPrefs) and the server stand-in up.</summary>
        public static void Start(string scene, bool keepPrefs = false)
        {
            Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.json"));
            ServerUp();
            Engine.Reset();
            if (!keepPrefs) PlayerPrefs.DeleteAll();
            Session.AllDelete();
            Screen.GetStringBuilder().Clear();
            Engine.Output = Screen;
            Host.Start(scene);
        }

        public static void Tap(string name, string method = "OnClick")
        {
            string said = Host.Tap(name, method);
            Assert.True(said == null, said);
        }

        public static void Wait(float seconds) { Host.Wait(seconds); }

        public static string Shown { get { return Host.Show(); } }

        public static string Printed { get { return Screen.ToString(); } }
    }
}
