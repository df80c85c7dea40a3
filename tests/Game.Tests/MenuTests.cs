// The in-stage menu and the panels around it (hint, share, review, LINE page, escape-icon popup, ad-only objects), in
// stage 1, and the rules they rest on: which ad component AdManager reaches for a slot name and mode, the hint URL.
using System;
using System.Diagnostics;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>
    /// Exercises stage 1's in-stage menu and the panels reached from it through the Play helpers.
    /// StartStage starts a stage with ad settings in prefs, clears the static web view and
    /// exclusion flags that earlier tests may have left, and waits three seconds. Most checks
    /// compare only what was printed since a mark taken just before a tap, so lines from earlier in
    /// the run do not count. Posts to the local server are read back from its log by CountLogged,
    /// which keeps running frames while it polls. The theories at the end call AdManager directly,
    /// setting a mode pref per slot kind and reading which ad or web-page line follows.
    /// </summary>
    public class MenuTests
    {
        /// <summary>
        /// Root of the local server under which the hint, banner, icon and stamp pages are
        /// expected.
        /// </summary>
        const string Base = "http://127.0.0.1:" + Play.ServerPort + "/kenkyujo/";

        /// <summary>A fresh start at Stage01 with these settings (the settings fetch is skipped, as within a minute of the last one).</summary>
        static void StartStage(string adenable = "adon", Action prefs = null, string scene = "Stage01")
        {
            StartWith(scene, () =>
            {
                // The ad flag takes "adon" or "adoff" and is carried into the hint page's query as
                // given.
                PlayerPrefs.SetString("adenable", adenable);
                // The wall mode string reappears in the wall line printed by the more-apps button.
                PlayerPrefs.SetString("wallmode", "appp");
                if (prefs != null) prefs();
                // These are static, so resetting them here keeps a shown web view, its image flag
                // or an exclusion from one test from leaking into the next.
                CommonWebView.onimage = false;
                CommonWebView.Hide();
                AdManager.IsExclusion = false;
            });
            Play.Wait(3f);
        }

        /// <summary>What was printed since the mark.</summary>
        static string Since(int mark)
        {
            // Marks are lengths of Printed taken earlier, so the substring is exactly the output
            // that came after the mark.
            return Play.Printed.Substring(mark);
        }

        /// <summary>Runs frames until the server stand-in has logged the line (the post goes out in the background).</summary>
        static int CountLogged(string line, int atLeast)
        {
            // Polls for up to ten seconds of real time. The sleep gives the background post time
            // to reach the log, and each Wait runs frames.
            var watch = Stopwatch.StartNew();
            int count = 0;
            while (watch.Elapsed.TotalSeconds < 10)
            {
                // Lines are compared after trimming trailing whitespace, so a trailing carriage
                // return still matches.
                count = Play.ServerLog.ToString().Split('\n').Count(l => l.TrimEnd() == line);
                if (count >= atLeast) break;
                System.Threading.Thread.Sleep(50);
                Play.Wait(0.1f);
            }
            // On timeout the last count is returned, and the caller's equality check then fails
            // with the real number.
            return count;
        }

        static void OpenMenu()
        {
            Play.Tap("Menu", "OnMenu");
            // The menu needs about a second before its rectangle ad and close button appear.
            Play.Wait(1f);
        }

        [Fact]
        public void MenuOpensWithTheStageNumberAndClosesWithAnInterstitial()
        {
            StartStage();
            Assert.Contains("ad: banner 上段バナー shown", Play.Printed);

            int mark = Play.Printed.Length;
            Play.Tap("Menu", "OnMenu");
            // The frame and the stage number show at once, and both banners hide in the same tap,
            // ahead of the rectangle.
            Assert.True(Find("MenuFrame").activeSelf);
            Assert.Equal("1", Find("MenuStageNumber").GetComponent<UILabel>().text);
            Assert.Contains("ad: banner 上段バナー hidden", Since(mark));
            Assert.Contains("ad: banner 下段バナー hidden", Since(mark));
            Play.Wait(1f);
            Assert.Contains("ad: banner メニュー内レクタングル shown", Since(mark));
            Assert.True(Find("MenuCloseButton").activeInHierarchy);

            mark = Play.Printed.Length;
            Play.Tap("MenuCloseButton");
            Assert.Contains("ad: banner メニュー内レクタングル hidden", Since(mark));
            // Closing hides the rectangle and shows an interstitial; after a second the banners
            // return and the icon page is requested.
            Assert.Contains("ad: interstitial shown", Since(mark));
            Play.Wait(1f);
            Assert.False(Find("MenuFrame").activeSelf);
            Assert.Contains("ad: banner 上段バナー shown", Since(mark));
            Assert.Contains("ad: banner 下段バナー shown", Since(mark));
            Assert.Contains("icon.php", Since(mark));
        }

        [Fact]
        public void HintShowsThisStagesPageAndHidesAgain()
        {
            StartStage();
            OpenMenu();
            int mark = Play.Printed.Length;
            Play.Tap("MenuHintButton");
            // The hint page's query carries the platform, the stage number, the ad flag and
            // answer=on; the menu rectangle hides while the hint is up.
            Assert.Contains("web: " + Base + "hint.php?os=android&stage=1&adenable=adon&answer=on shown", Since(mark));
            Assert.Contains("ad: banner メニュー内レクタングル hidden", Since(mark));
            Assert.True(Find("HintFrame").activeSelf);

            mark = Play.Printed.Length;
            // Closing the hint hides the same page and brings the menu rectangle back.
            Play.Tap("Menu", "OnHintClose");
            Assert.Contains("hint.php?os=android&stage=1&adenable=adon&answer=on hidden", Since(mark));
            Assert.Contains("ad: banner メニュー内レクタングル shown", Since(mark));
            Assert.False(Find("HintFrame").activeSelf);
        }

        [Theory]
        [InlineData(7, "adon", "stage=7&adenable=adon")]
        [InlineData(12, "adoff", "stage=12&adenable=adoff")]
        public void HintUrlCarriesTheStageNumberAndTheAdFlag(int stage, string adenable, string query)
        {
            StartStage(adenable);
            // A hint view is built away from the menu on a new object with a WebViewObject beside
            // it, given its stage by Init and shown by setting IsVisibility, so only the URL rule
            // is under test.
            GameObject go = new GameObject("HintRule");
            go.AddComponent<WebViewObject>();
            HintWebView hint = go.AddComponent<HintWebView>();
            hint.Init(stage);
            hint.IsVisibility = true;
            Assert.Contains("web: " + Base + "hint.php?os=android&" + query + "&answer=on shown", Play.Printed);
        }

        [Fact]
        public void MenuTutorialShowsTheTutorial()
        {
            StartStage();
            OpenMenu();
            Play.Tap("MenuTutorialButton");
            Assert.True(Find("Tutorial").activeSelf);
            Assert.True(Find("Page1").activeSelf);
        }

        [Theory]
        [InlineData("MenuTitleButton", "Title")]
        [InlineData("MenuStageSelectButton", "StageSelect")]
        public void MenuLeavesTheStage(string button, string scene)
        {
            StartStage();
            OpenMenu();
            Play.Tap(button);
            Play.Wait(1f);
            Assert.Equal(scene, Application.loadedLevelName);
        }

        [Fact]
        public void MenuReportOpensTheMailer()
        {
            StartStage();
            OpenMenu();
            Play.Tap("MenuReportButton");
            // The report mail subject starts with the platform and version with spaces encoded,
            // and the tap also sets AdManager.IsExclusion.
            Assert.Contains("open: mailto:support@escape-lab.example?subject=android%201.0.6%20", Play.Printed);
            Assert.True(AdManager.IsExclusion);
        }

        [Fact]
        public void MenuMoreAppsShowsTheWall()
        {
            StartStage();
            OpenMenu();
            Play.Tap("MenuMoreAppButton");
            Assert.Contains("ad: wall appp shown", Play.Printed);
        }

        [Fact]
        public void MenuLineStampOpensThePageAndLogsToTheServer()
        {
            StartStage();
            string logged = "post: /kenkyujo/log.php os=android&key=linestore&value=1";
            // A count with atLeast 0 returns at once with the lines logged so far, so the later
            // check asks for exactly one more.
            int before = CountLogged(logged, 0);
            OpenMenu();
            Play.Tap("MenuLineStampButton");
            // The menu's stamp button opens the inline page with a fixed aid, unlike the stamp
            // view below, which loads the webview variant.
            Assert.Contains("open: " + Base + "webview/linestamp/linestamp.php?aid=10167&os=android&hash=none&viewtype=inline&mode=appli", Play.Printed);
            Assert.Equal(before + 1, CountLogged(logged, before + 1));
        }

        [Fact]
        public void LineStampViewShowsThePageAndOpensTheStoreFromIt()
        {
            StartStage();
            string page = Base + "webview/linestamp/linestamp.php?aid=YOUR_APP_ID&os=android&hash=none&viewtype=webview&mode=appli";
            Play.Tap("LineStampView", "Show");
            Assert.Contains("web: " + page + " shown", Play.Printed);

            string logged = "post: /kenkyujo/log.php os=android&key=linestore&value=1";
            int before = CountLogged(logged, 0);
            // The web view's callback is fetched and fed a message prefixed "unity:"; the rest is
            // opened as a page and the store visit is logged once.
            var callback = (Action<string>)Find("LineStampView").GetComponent<WebViewObject>().Get("callback");
            callback("unity:https://store.example/sticker");
            Assert.Contains("open: https://store.example/sticker", Play.Printed);
            Assert.Equal(before + 1, CountLogged(logged, before + 1));

            Play.Tap("LineStampView", "Hide");
            Assert.Contains("web: " + page + " hidden", Play.Printed);
        }

        [Fact]
        public void ScreenshotIsShownCopiedAndClosed()
        {
            StartStage();
            // The clipboard is cleared first, so the copy check cannot pass on a value left by
            // another test.
            ClipBoardHelper.ClipBoard = null;
            OpenMenu();
            int mark = Play.Printed.Length;
            Play.Tap("Share", "OnScreenShot");
            Play.Wait(0.5f);
            Assert.True(Find("ScreenShot").activeSelf);
            Assert.True(Find("ShareUICollBG").activeSelf);
            Sprite shot = Find("ScreenShotImage").GetComponent<UI2DSprite>().sprite2D;
            Assert.NotNull(shot);
            // The shot's longer side is scaled to 480 pixels whatever the screen's orientation.
            Assert.Equal(480, Math.Max(shot.texture.width, shot.texture.height));
            Assert.False(Find("ClipBoard").activeSelf);

            Play.Tap("Share", "OnClipBoardCopy");
            Assert.Equal("テスト1", ClipBoardHelper.ClipBoard);

            Play.Tap("Share", "OnSNS");
            // Opening the sharing panel hides the menu's close button, and closing the screenshot
            // brings it back along with the upper banner and the menu rectangle.
            Assert.True(Find("SharePanel").activeSelf);
            Assert.False(Find("MenuCloseButton").activeSelf);

            mark = Play.Printed.Length;
            Play.Tap("Share", "OnClose");
            Play.Wait(0.5f);
            Assert.False(Find("ScreenShot").activeSelf);
            Assert.False(Find("SharePanel").activeSelf);
            Assert.False(Find("ShareUICollBG").activeSelf);
            Assert.True(Find("MenuCloseButton").activeSelf);
            Assert.Contains("ad: banner 上段バナー shown", Since(mark));
            Assert.Contains("ad: banner メニュー内レクタングル shown", Since(mark));
        }

        [Fact]
        public void ReviewNowOpensTheReviewPageAndIsRemembered()
        {
            StartStage();
            // The review prompt is up on a fresh start of stage 1. Agreeing opens the review page,
            // stores 1 under the review key and closes the prompt.
            Assert.True(Find("ReviewWindow").activeSelf);
            Play.Tap("Review", "OnReview");
            Assert.Contains("open: https://review.example/app", Play.Printed);
            Assert.Equal(1, PlayerPrefs.GetInt("レビュー"));
            Assert.False(Find("ReviewWindow").activeSelf);

            // Restarting with prefs kept shows that the stored key keeps the prompt closed.
            Play.Start("Stage01", keepPrefs: true);
            Assert.False(Find("ReviewWindow").activeSelf);
        }

        [Fact]
        public void ReviewLaterClosesThePrompt()
        {
            StartStage();
            Play.Tap("Review", "OnLaterReview");
            Assert.False(Find("ReviewWindow").activeSelf);
            // Later only closes the prompt; nothing is opened in the whole run.
            Assert.DoesNotContain("open:", Play.Printed);
        }

        [Fact]
        public void ClearScreenReviewOpensTheReviewPage()
        {
            StartStage();
            Play.Tap("StageClear", "OnReview");
            Assert.Contains("open: https://review.example/app", Play.Printed);
        }

        [Fact]
        public void WithAdsOffNoAdShowsAndAdOnlyObjectsAreHidden()
        {
            // With ads off, the more-apps button is inactive and the escape-icon screen brings up
            // no popup; no ad or web line is printed at any point in the run.
            StartStage("adoff");
            OpenMenu();
            Assert.False(Find("MenuMoreAppButton").activeSelf);
            Play.Tap("Menu", "OnMenuClose");
            Play.Wait(1f);
            // OnUpScreen switches to the escape-icon screen, the same call the next two tests use
            // before showing its page.
            Singleton<UpScreenGroup>.Instance.OnUpScreen("EscapeIcon");
            Play.Wait(0.1f);
            Assert.False(Find("ActAdConfirmation").activeSelf);
            Assert.DoesNotContain("ad:", Play.Printed);
            Assert.DoesNotContain("web:", Play.Printed);
        }

        [Fact]
        public void EscapeIconPageHidesUnderTheMenuAndItsPopupOpensTheStore()
        {
            StartStage();
            Singleton<UpScreenGroup>.Instance.OnUpScreen("EscapeIcon");
            // The image flag is set before Show so that the escape-icon page loads along with its
            // popup.
            CommonWebView.onimage = true;
            CommonWebView.Show();
            Play.Wait(0.1f);
            string page = "web: http://127.0.0.1:" + Play.ServerPort + "/ap_bana/escape_webview/escape_icon.php?os=android";
            Assert.Contains(page + " shown", Play.Printed);
            Assert.True(Find("ActAdConfirmation").activeInHierarchy);

            int mark = Play.Printed.Length;
            // Opening the menu hides the page, and closing the menu shows it again.
            OpenMenu();
            Assert.Contains(page + " hidden", Since(mark));
            Play.Tap("Menu", "OnMenuClose");
            Play.Wait(1f);
            Assert.Contains(page + " shown", Since(mark));

            // Agreeing in the popup opens the store page after about 1.5 seconds and sets
            // AdManager.IsExclusion.
            Play.Tap("ActAdConfirmation", "OnYes");
            Play.Wait(1.5f);
            Assert.Contains("open: market://details?id=com.app.supp.aaaaaa", Play.Printed);
            Assert.True(AdManager.IsExclusion);
        }

        [Fact]
        public void EscapeIconPopupCloseHidesThePage()
        {
            StartStage();
            Singleton<UpScreenGroup>.Instance.OnUpScreen("EscapeIcon");
            CommonWebView.onimage = true;
            CommonWebView.Show();
            Play.Wait(0.1f);
            // Closing the popup clears the image flag, hides the page and deactivates the popup.
            Play.Tap("ActAdConfirmation", "OnClose");
            Assert.False(CommonWebView.onimage);
            Assert.Contains("escape_icon.php?os=android hidden", Play.Printed);
            Assert.False(Find("ActAdConfirmation").activeSelf);
        }

        /// <summary>
        /// In webview mode each slot kind loads its own page under the server root, with the slot
        /// name as type. In the other mode banners and rectangles print the ad line. Icons still
        /// load a web page, with an empty icon size. A slot name with no set-up slot still prints
        /// its banner line.
        /// </summary>
        [Theory]
        [InlineData("bannermode", "webview", "上段バナー", "web: " + Base + "webview/banner/header.php?os=android&aid=YOUR_AID&type=上段バナー shown")]
        [InlineData("bannermode", "webview", "下段バナー", "web: " + Base + "webview/banner/footer.php?os=android&aid=YOUR_AID&type=下段バナー shown")]
        [InlineData("bannermode", "nend", "上段バナー", "ad: banner 上段バナー shown")]
        [InlineData("rectanglemode", "webview", "メニュー内レクタングル", "web: " + Base + "webview/banner/rectangle.php?os=android&aid=YOUR_AID&type=メニュー内レクタングル shown")]
        [InlineData("rectanglemode", "nend", "クリア時レクタングル", "ad: banner クリア時レクタングル shown")]
        [InlineData("iconadmode", "nend", "アイテムアイコン", "web: " + Base + "webview/icon.php?os=android&aid=YOUR_AID&type=アイテムアイコン&iconsize=")]
        [InlineData("bannermode", "nend", "ない枠", "ad: banner ない枠 shown")]
        public void AdManagerReachesForTheSlotsComponentByMode(string key, string mode, string slot, string printed)
        {
            StartStage(prefs: () => PlayerPrefs.SetString(key, mode));
            AdManager ads = Singleton<AdManager>.Instance;
            // All three kinds are hidden before the mark, so only the show under test can print
            // after it.
            ads.BannerHide();
            ads.RectangleHide();
            ads.IconHide();
            int mark = Play.Printed.Length;
            // The pref key decides which show method is called with the slot name.
            if (key == "rectanglemode") ads.RectangleShow(slot);
            else if (key == "iconadmode") ads.IconShow(slot);
            else ads.BannerShow(slot);
            Assert.Contains(printed, Since(mark));
        }

        /// <summary>
        /// The interstitial mode pref picks between a video ad and an ordinary interstitial.
        /// </summary>
        [Theory]
        [InlineData("unityads", "ad: video shown")]
        [InlineData("nend", "ad: interstitial shown")]
        public void InterstitialGoesToUnityAdsOrZucksByMode(string mode, string printed)
        {
            StartStage(prefs: () => PlayerPrefs.SetString("interstitialmode", mode));
            Singleton<AdManager>.Instance.InterstitialShow();
            Assert.Contains(printed, Play.Printed);
        }
    }
}
