// The start: the settings fetched from the game server into PlayerPrefs, LoadXml's one-minute rule and its fallback.
using System;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartFetchesTheSettingsAndFadesTheTitleIn()
        {
            Play.Start("Title");

            Assert.Equal("adon", PlayerPrefs.GetString("adenable"));
            Assert.Equal("http://127.0.0.1:8765/review", PlayerPrefs.GetString("reviewurl"));
            Play.Wait(2.5f);
            Assert.Contains("TitleBody", Play.Shown);
        }

        [Fact]
        public void ASecondStartWithinAMinuteDoesNotFetch()
        {
            Play.Start("Title");
            // Overwriting the fetched value makes a second fetch visible, because a fetch would
            // replace this marker.
            PlayerPrefs.SetString("reviewurl", "kept");

            // keepPrefs carries PlayerPrefs into the second start, so "kept" survives only if the
            // one-minute rule skips the fetch.
            Play.Start("Title", keepPrefs: true);

            Assert.Equal("kept", PlayerPrefs.GetString("reviewurl"));
        }

        [Fact]
        public void WithTheServerDownTheFallbackValuesAreUsed()
        {
            Play.Start("Collection");
            // Clearing every pref leaves nothing from the first start to hide the fallback values.
            PlayerPrefs.DeleteAll();
            // The local address on port 9 is expected to refuse the connection, forcing the
            // fallback path.
            Environment.SetEnvironmentVariable("GAME_SERVER_URL", "http://127.0.0.1:9/kenkyujo/");
            try
            {
                Engine.Reset();
                Host.Start("Title");
            }
            finally
            {
                // Clearing it in finally keeps other tests on the default server even if the start
                // throws.
                Environment.SetEnvironmentVariable("GAME_SERVER_URL", null);
            }

            Assert.Equal("https://review.example/app", PlayerPrefs.GetString("reviewurl"));
            Assert.Equal("adon", PlayerPrefs.GetString("adenable"));
            Play.Tap("TitleManager", "OnReview");
            // The review button opens the fallback URL.
            Assert.Contains("open: https://review.example/app", Play.Printed);
        }
    }
}
