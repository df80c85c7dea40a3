// The tests' start: a fresh program (engine, saved progress and session flags reset) at a scene, driven as the Player is.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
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

        /// <summary>A fresh start at the scene with these prefs (the settings fetch is skipped, as within a minute of the last one).</summary>
        public static void StartWith(string scene, Action prefs)
        {
            Start("Title");
            PlayerPrefs.DeleteAll();
            PlayerPrefs.SetString("getSettingXmlTime", DateTime.Now.ToString());
            PlayerPrefs.SetString("adenable", "adon");
            PlayerPrefs.SetString("reviewurl", "https://review.example/app");
            prefs();
            Start(scene, keepPrefs: true);
        }

        /// <summary>The stage after its opening text, with these prefs (set to 1) saved before it loads.</summary>
        public static void Begin(string scene, params string[] prefs)
        {
            if (prefs.Length == 0) Start(scene);
            else
            {
                Start("Title");
                PlayerPrefs.DeleteAll();
                foreach (string key in prefs) PlayerPrefs.SetInt(key, 1);
                Start(scene, keepPrefs: true);
            }
            Wait(3f);
            Do("text");
        }

        /// <summary>Steps as the Player takes them: "OBJECT [METHOD]" taps, "wait N", "close" (the text window, then 0.5 s),
        /// "text" (1 s to read it, then "close") and "back" (the top close-up's close button).</summary>
        public static void Do(params string[] steps)
        {
            foreach (string step in steps)
            {
                string[] w = step.Split(' ');
                if (w[0] == "wait") Wait(float.Parse(w[1], CultureInfo.InvariantCulture));
                else if (step == "text") { Wait(1f); Do("close"); }
                else if (step == "close") { Tap("TextWindow", "OnTextWindowClose"); Wait(0.5f); }
                else if (step == "back") Tap("UpScreenGroup", "OnUpScreenClose");
                else Tap(w[0], w.Length > 1 ? w[1] : "OnClick");
            }
        }

        /// <summary>Do with a second after each step, for the text to run and a clip to end.</summary>
        public static void Paced(params string[] steps)
        {
            foreach (string step in steps)
            {
                Do(step);
                Wait(1f);
            }
        }

        /// <summary>The text window shows the key's text; then it is closed.</summary>
        public static void Says(string key)
        {
            Wait(1f);
            Assert.Equal(key, Label);
            Do("text");
        }

        /// <summary>The clear text read and closed, then the clear panel up, stage n saved cleared, n + 1 unlocked, no engine error.</summary>
        public static void Cleared(int n)
        {
            Says("ステージクリア");
            Wait(1f);
            Assert.True(Active("ClearPanel"));
            Assert.Equal(1, PlayerPrefs.GetInt("ステージ" + n + "_クリア", 0));
            Assert.Equal(1, PlayerPrefs.GetInt("ステージ" + (n + 1) + "_解放", 0));
            Assert.Empty(Engine.Errors);
        }

        /// <summary>The text window's text.</summary>
        public static string Label { get { return TextWindow.Instance.TextLabel; } }

        /// <summary>Whether an object of that name is active in the hierarchy.</summary>
        public static bool Active(string name) { return Host.Find(name) != null && Host.Find(name).activeInHierarchy; }

        /// <summary>The first object of that name, inactive ones included.</summary>
        public static GameObject Find(string name) { return All<Transform>().First(t => t.name == name).gameObject; }

        /// <summary>Every component of the type in the scene, inactive ones included.</summary>
        public static T[] All<T>() where T : Component { return Engine.Roots().SelectMany(r => r.GetComponentsInChildren<T>(true)).ToArray(); }

        /// <summary>The names of the items in the boxes.</summary>
        public static string[] Items { get { return All<ItemBox>().Where(b => b.IsItem).Select(b => b.ItemName).ToArray(); } }

        /// <summary>Item box n (1 is the first).</summary>
        public static ItemBox Box(int n) { return All<ItemBox>().First(b => b.name == "ItemBox" + n); }
    }
}
