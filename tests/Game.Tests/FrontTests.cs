// The front of the game: the title and its buttons, the opening story, the stage select, and the rules they rest on
// (text lookup by scene index, the scene list's end, the stage button marks).
using System;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>
    /// Drives the title, opening and stage-select scenes through the Play helpers. Each test starts
    /// a scene, optionally with prefs set by an action passed to StartWith, then advances simulated
    /// time with Wait. It taps handlers by object and method name and checks active objects,
    /// labels, saved prefs and the lines printed for ads, opened pages and scene loads. Host.Tap is
    /// used where a tap must be refused, and its reply says the target does not react. The last two
    /// tests skip the UI: AtScene loads a scene with an empty builder so that SceneManager's stage
    /// index and next-scene name can be read for a bare scene name.
    /// </summary>
    public class FrontTests
    {
        [Fact]
        public void TitleFadesInWithBannersWhenNoPopupIsDrawn()
        {
            // With actadRate at 0 the title's popup frame stays hidden, which is the case where
            // both banners are expected right after the fade.
            StartWith("Title", () => PlayerPrefs.SetInt("actadRate", 0));
            // Right after the start the body is not yet shown; the 2.5 second wait lets the
            // fade-in finish.
            Assert.DoesNotContain("TitleBody", Play.Shown);
            Play.Wait(2.5f);
            Assert.Contains("TitleBody", Play.Shown);
            Assert.False(Find("Frame").activeInHierarchy);
            Assert.Contains("ad: banner 上段バナー shown", Play.Printed);
            Assert.Contains("ad: banner 下段バナー shown", Play.Printed);
        }

        [Fact]
        public void TitlePopupClosesAndTheEscapeBannerShows()
        {
            // A nonzero actadRate brings up the popup frame instead, and the upper banner is held
            // back until the popup closes.
            StartWith("Title", () => PlayerPrefs.SetInt("actadRate", 10));
            Play.Wait(2.5f);
            Assert.True(Find("Frame").activeInHierarchy);
            // Only the slot name is searched for, so no line about the upper banner, shown or
            // hidden, may appear while the popup is up.
            Assert.DoesNotContain("上段バナー", Play.Printed);

            Play.Tap("TitleManager", "OnActPackageClose");

            Assert.False(Find("Frame").activeInHierarchy);
            // Closing the popup shows the escape banner slot rather than the two title banners.
            Assert.Contains("ad: banner AdEscapeBaner shown", Play.Printed);
        }

        [Fact]
        public void ReviewOpensTheReviewPage()
        {
            StartWith("Title", () => { });
            Play.Tap("TitleManager", "OnReview");
            Assert.Contains("open: https://review.example/app", Play.Printed);
        }

        [Fact]
        public void NewGameReadsTheOpeningPageByPageIntoStage1()
        {
            Play.Start("Title");
            Play.Wait(2.5f);
            // Starting a new game takes about a second to load the opening, and on a first play
            // the skip button is inactive.
            Play.Tap("TitleManager", "OnStart");
            Play.Wait(1f);
            Assert.Equal("Opening", Application.loadedLevelName);
            Assert.False(Find("Skip").activeSelf);

            // The first tap is taken and an immediate second one is refused, so taps are ignored
            // while a page is fading in; each later tap waits 2.5 seconds first.
            Play.Tap("Opening", "OnTrigger");
            Assert.Contains("does not react", Host.Tap("Opening", "OnTrigger"));
            Play.Wait(2.5f);
            Assert.Equal("オープニング1", Find("Label").GetComponent<UILabel>().text);
            Play.Tap("Opening", "OnTrigger");
            Play.Wait(2.5f);
            Assert.Equal("オープニング2", Find("Label").GetComponent<UILabel>().text);
            // Five more taps walk pages 3 to 7, and the last page's picture is OP5.
            for (int page = 3; page <= 7; page++)
            {
                Play.Tap("Opening", "OnTrigger");
                Play.Wait(2.5f);
            }
            Assert.Equal("OP5", Find("Picture").GetComponent<UI2DSprite>().sprite2D.name);
            // Reaching the last page alone does not load stage 1; a further tap is needed.
            Assert.DoesNotContain("scene: Stage01", Play.Printed);

            Play.Tap("Opening", "OnTrigger");
            // The tap after the last page needs a longer wait of four seconds before stage 1
            // loads, and it stores the flag that marks the opening as seen.
            Play.Wait(4f);
            Assert.Contains("scene: Stage01", Play.Printed);
            Assert.Equal(1, PlayerPrefs.GetInt("一度OPみてるぅ"));
        }

        [Fact]
        public void ReturningPlayerSkipsTheOpening()
        {
            // With the seen flag already stored, the opening shows its skip button, and skipping
            // goes straight to stage 1.
            StartWith("Opening", () => PlayerPrefs.SetInt("一度OPみてるぅ", 1));
            Assert.True(Find("Skip").activeInHierarchy);
            Play.Tap("Opening", "SkipButton");
            Play.Wait(3f);
            Assert.Contains("scene: Stage01", Play.Printed);
        }

        [Fact]
        public void StageSelectOpensStage1OnlyAndLoadsAnUnlockedStage3()
        {
            Play.Start("Title");
            Play.Tap("TitleManager", "OnSelect");
            Play.Wait(1f);
            Assert.Equal("StageSelect", Application.loadedLevelName);
            // Entering stage select with fresh prefs stores stage 1's unlock key as 1, and only
            // its button's collider is enabled.
            Assert.Equal(1, PlayerPrefs.GetInt("ステージ1_解放"));
            Assert.True(Find("Stage1").GetComponent<Collider2D>().enabled);
            // Locked stages refuse the tap outright, which Host.Tap reports rather than throwing.
            Assert.Contains("does not react", Host.Tap("Stage2", "OnScene"));
            Assert.Contains("does not react", Host.Tap("Stage3", "OnScene"));

            // The key is set while stage select is open, so the test goes back to the title and
            // re-enters to have stage 3's button set up again with it.
            PlayerPrefs.SetInt("ステージ3_解放", 1);
            Play.Tap("StageSelect", "OnTitle");
            Play.Wait(2f);
            Play.Tap("TitleManager", "OnSelect");
            Play.Wait(1f);
            Play.Tap("Stage3", "OnScene");
            Play.Wait(1f);
            Assert.Contains("scene: Stage03", Play.Printed);
        }

        [Fact]
        public void StageSelectPagesRightAndLeftAndGoesBackToTheTitle()
        {
            // The first page ends at stage 9, stage 10 sits on the next page, and the left arrow
            // is off on the first page.
            Play.Start("StageSelect");
            Assert.True(Find("Stage9").activeInHierarchy);
            Assert.False(Find("Stage10").activeInHierarchy);
            Assert.False(Find("LeftButton").activeSelf);

            Play.Tap("StageSelect", "TapRightButton");
            Assert.True(Find("Stage10").activeInHierarchy);
            Assert.True(Find("LeftButton").activeSelf);
            // A second right tap reaches the third and last page, which holds stage 25, so the
            // right arrow turns off; two left taps return to page one.
            Play.Tap("StageSelect", "TapRightButton");
            Assert.True(Find("Stage25").activeInHierarchy);
            Assert.False(Find("RightButton").activeSelf);
            Play.Tap("StageSelect", "TapLeftButton");
            Play.Tap("StageSelect", "TapLeftButton");
            Assert.True(Find("Stage1").activeInHierarchy);

            Play.Tap("StageSelect", "OnTitle");
            Play.Wait(1.5f);
            Assert.Contains("scene: Title", Play.Printed);
        }

        [Fact]
        public void StageSelectWithTwoPagesShowsEachWayBack()
        {
            Play.Start("StageSelect");
            ((System.Collections.Generic.List<Transform>)Host.Find("StageSelect").GetComponent<global::StageSelect.StageSelect>().Get("stage_parent")).RemoveAt(2);

            Play.Tap("StageSelect", "TapRightButton");
            Assert.True(Find("LeftButton").activeSelf);
            Assert.False(Find("RightButton").activeSelf);
            Play.Tap("StageSelect", "TapLeftButton");
            Assert.True(Find("Stage1").activeInHierarchy);
            Assert.True(Find("RightButton").activeSelf);
        }

        [Fact]
        public void CollectionButtonLoadsTheEmptyCollectionScene()
        {
            // A pending collection flag lights the title's notification, and opening the
            // collection scene resets that flag to 0.
            StartWith("Title", () => PlayerPrefs.SetInt("コレクション追加", 1));
            Assert.True(Find("Notification").activeSelf);
            Play.Tap("TitleManager", "OnCollection");
            Play.Wait(1f);
            Assert.Contains("scene: Collection", Play.Printed);
            Assert.Equal(0, PlayerPrefs.GetInt("コレクション追加"));
        }

        [Fact]
        public void StageButtonsMarkLockedAndClearedStages()
        {
            // Stage 2 gets both its unlock and clear keys, while stage 4 gets none, so the two
            // buttons show the open and locked marks side by side.
            StartWith("StageSelect", () =>
            {
                PlayerPrefs.SetInt("ステージ2_解放", 1);
                PlayerPrefs.SetInt("ステージ2_クリア", 1);
            });
            GameObject open = Find("Stage2"), locked = Find("Stage4");

            Assert.True(open.GetComponent<Collider2D>().enabled);
            Assert.False(open.transform.Find("GrayFilter").gameObject.activeSelf);
            Assert.True(open.transform.Find("Cleared").gameObject.activeSelf);
            // The number label holds the stage number as text.
            Assert.Equal("2", open.transform.Find("Number").GetComponent<UILabel>().text);

            Assert.False(locked.GetComponent<Collider2D>().enabled);
            Assert.True(locked.transform.Find("GrayFilter").gameObject.activeSelf);
            Assert.False(locked.transform.Find("Cleared").gameObject.activeSelf);
            // Locked buttons tint both the sprite and the number gray; the stub's exact color
            // equality makes this an exact match.
            Assert.Equal(Color.gray, locked.GetComponent<UISprite>().color);
            Assert.Equal(Color.gray, locked.transform.Find("Number").GetComponent<UILabel>().color);
        }

        /// <summary>Runs the body with the scene built blank: only its name matters there.</summary>
        static void WithBlankStage(string scene, Action body)
        {
            // When no builder is registered, TryGetValue leaves builder null, which the finally
            // block uses to decide between restoring and removing.
            Engine.Scenes.TryGetValue(scene, out Action builder);
            Engine.Scenes[scene] = () => { };
            // The finally block puts the scene table back even when the body throws, so later
            // tests build the real scene again.
            try { body(); }
            finally { if (builder != null) Engine.Scenes[scene] = builder; else Engine.Scenes.Remove(scene); }
        }

        /// <summary>Loads a scene by name with a blank builder, so that SceneManager sees it as the loaded scene.</summary>
        static void AtScene(string scene)
        {
            // A Title start gives a running game first; SceneManager.Init then reads the scene
            // that the blank load made current.
            Play.Start("Title");
            WithBlankStage(scene, () => Engine.LoadScene(scene));
            SceneManager.Init();
        }

        [Fact]
        public void TextIsLookedUpInTheLoadedStagesTableAndFallsBackToTheLastTable()
        {
            // The three WriteData calls make tables 0, 1 and 2 in that order; only the third holds
            // key b, and the text looked up is the last field of each entry.
            var text = new TextData();
            text.WriteData("a=無,,無,左,first a");
            text.WriteData("a=無,,無,左,second a");
            text.WriteData("a=無,,無,左,last a\nb=無,,無,左,last b");

            AtScene("Stage02");
            // Stage02 gives scene index 1, one less than the stage number, so GetText("a") reads
            // table 1 and gets "second a".
            Assert.Equal(1, SceneManager.NowSceneID);
            Assert.Equal("second a", text.GetText("a")[0].text);
            // Key b is missing from table 1, so the lookup falls back to the last table and gets
            // "last b".
            Assert.Equal("last b", text.GetText("b")[0].text);
            // Passing index 0 picks table 0 directly, whatever scene is loaded.
            Assert.Equal("first a", text.GetText(0, "a")[0].text);

            AtScene("Title");
            // A scene that is not a stage gives index -1, and the lookup then goes to the last
            // table.
            Assert.Equal(-1, SceneManager.NowSceneID);
            Assert.Equal("last a", text.GetText("a")[0].text);
        }

        [Fact]
        public void NextSceneNameEndsAtTheLastStage()
        {
            // The next name is the following stage with a two-digit number until stage 25, after
            // which it is "None"; a non-stage scene also gives "None".
            AtScene("Stage24");
            Assert.Equal("Stage25", SceneManager.NextSceneName);
            AtScene("Stage25");
            Assert.Equal("None", SceneManager.NextSceneName);
            Assert.Equal("Stage01", SceneManager.FirstSceneName);
            AtScene("Title");
            Assert.Equal("None", SceneManager.NextSceneName);
        }
    }
}
