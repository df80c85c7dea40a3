/*
 * Builds the game server's base URL from environment variables on every read.
 */
using System;

/// <summary>
/// ゲームサーバーの接続先
/// 環境変数 GAME_SERVER_URL（無ければ GAME_SERVER_PORT のポートの 127.0.0.1）
/// </summary>
public static class ServerExamination
{
    /// <summary>
    /// サーバーの基準URL（"kenkyujo" を含み "/" で終わる）
    /// </summary>
    public static string BaseURL
    {
        get
        {
            string url = Environment.GetEnvironmentVariable("GAME_SERVER_URL");
            if (!string.IsNullOrEmpty(url))
            {
                return url.EndsWith("/") ? url : url + "/";
            }
            string port = Environment.GetEnvironmentVariable("GAME_SERVER_PORT");
            // An empty variable counts as unset and falls back to the default port.
            if (string.IsNullOrEmpty(port))
            {
                port = "8765";
            }
            return "http://127.0.0.1:" + port + "/kenkyujo/";
        }
    }
}
