// Stages 22-25 played to their clear, the two ending routes of stage 25, the ending scene's popup and buttons,
// and the rules they rest on.
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>
    /// Plays stages 22 to 25 and the two ending scenes through the Play helpers. The stage tests
    /// open with Begin, feed Do steps and check Says, Active, Items, the prefs and the loaded level
    /// name. Route arrays and static helpers rebuild each stage's shared steps, so the clear test
    /// and the mistake tests start from the same place. Begin is also given collection keys for the
    /// stage-25 true-end route and for a stage-23 replay. The ending tests start their scene with
    /// Play.Start, wait out its pages and drive the popup and its buttons. They check what was
    /// printed and what reached the server log.
    /// </summary>
    public class Stages22To25Tests
    {
        // Room routes (the tool bar's arrows within the factory, the move taps elsewhere).
        static readonly string[] WashToEntrance = { "ToolBar OnLeft", "ToolBar OnLeft", "CommonMethod LivingMove", "CommonMethod EntranceMove" };
        /// <summary>
        /// Retraces WashToEntrance through the centre corridor and two right arrows, so a helper
        /// that leaves the washroom ends back in it.
        /// </summary>
        static readonly string[] EntranceToWash = { "CommonMethod LivingMove", "CommonMethod CenterCorridorMove", "ToolBar OnRight", "ToolBar OnRight" };

        // ---- stage 22 ----

        /// <summary>The memo from behind the entrance's left painting, back in the washroom.</summary>
        static void Stage22Memo()
        {
            Do(WashToEntrance);
            // The first art tap and a one-second wait come before the second tap, which opens the
            // close-up with the art to tap.
            Do("GameManager TapEntranceArtLeft", "wait 1", "GameManager TapEntranceArtLeft", "ArtSt22", "text", "ArtBackMemoItemSt22", "text", "back");
            Do(EntranceToWash);
        }

        static void Stage22Box()
        {
            Do(WashToEntrance);
            Do("GameManager TapEntranceCarpetRight", "text", "EntranceCarpetRightBoxItem", "text", "BoxSt22", "text");
        }

        [Fact]
        public void Stage22PlaysToItsClear()
        {
            Begin("Stage22");
            Stage22Memo();
            // The first TapWater runs the water. The second, with the memo selected from box 1,
            // shows the wet memo and leaves memo_2 as the only item.
            Do("GameManager TapWater", "ItemBox1", "GameManager TapWater");
            Says("水＋メモ");
            Assert.Equal(new[] { "item_st22_memo_2" }, Items);
            Do("back");
            Stage22Box();
            // Off03, Off06, Off01 and Off07 open the box. The test below shows that their order is
            // not checked.
            Do("Off03", "Off06", "Off01", "Off07", "OkButton");
            Cleared(22);
        }

        [Fact]
        public void Stage22WrongLettersResetTheKeypadSilently()
        {
            Begin("Stage22");
            Stage22Box();
            // Off05 in place of Off07. After a second there is no text, and the four pressed keys
            // are shown again.
            Do("Off03", "Off06", "Off01", "Off05", "OkButton", "wait 1");
            Assert.False(TextWindow.Instance.IsActive);
            // All takes Active as a method group over the four key names.
            Assert.True(new[] { "Off01", "Off03", "Off05", "Off06" }.All(Active));
            Do("Off07", "Off01", "Off06", "Off03", "OkButton");   // any order
            Cleared(22);
        }

        [Fact]
        public void Stage22MemoUnderTheTapOnlyWetsWhileTheWaterRuns()
        {
            Begin("Stage22");
            Stage22Memo();
            // With the memo selected before the water runs, the tap only starts the water. The
            // memo's back shows on the next tap, and a later tap after back changes nothing in the
            // items.
            Do("ItemBox1", "GameManager TapWater", "wait 1");
            Assert.True(Active("水"));
            Assert.False(Active("UpItemMemoBackSt22"));
            Do("GameManager TapWater", "text");
            Assert.True(Active("UpItemMemoBackSt22"));
            Do("back", "GameManager TapWater", "wait 1");
            Assert.Equal(new[] { "item_st22_memo_2" }, Items);
        }

        // ---- stage 23 ----

        static readonly string[] EntranceToLab = { "CommonMethod LivingMove", "CommonMethod CenterCorridorMove", "ToolBar OnLeft", "ToolBar OnLeft" };

        [Fact]
        public void Stage23PlaysToItsClear()
        {
            Begin("Stage23");
            Do("GameManager TapEntranceBook", "BookSt23", "wait 0.5", "ItemBookPage2RightItemStarSt23", "text", "back");
            Do(EntranceToLab);
            Do("ItemBox2", "CommonMethod BookRoomMove", "GameManager TapBookRoomLight", "text", "LightSt23", "LightBackSt23");
            Says("電球");
            Do("back", "CommonMethod LabMove", "ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight");
            // Box 2 is the bulb from the book-room light. It goes into the corridor fence, which
            // lights up.
            Do("ItemBox2", "GameManager TapNCorFenceLeft", "FenceNCor_Left", "FenceNCor_LeftOpen", "text");
            Assert.True(Active("FenceNCor_LeftOpenLightUp"));
            Do("back", "ToolBar OnLeft", "CommonMethod LivingMove", "CommonMethod EntranceMove");
            // Off05 twice, with 0.6 s between the presses, then Off09.
            Do("GameManager TapPhoneTenkey", "text", "Off05", "wait 0.6", "Off05", "Off09", "OkButton");
            Cleared(23);
        }

        [Fact]
        public void Stage23WrongCodeSaysSoAndResets()
        {
            Begin("Stage23");
            Do("GameManager TapPhoneTenkey", "text", "Off05", "Off09", "Off01", "OkButton");
            Says("テンキー入力間違い");
            // The same three presses in another order (9, 5, 5) clear the stage, again with the
            // wait between the two fives.
            Do("Off09", "Off05", "wait 0.6", "Off05", "OkButton");
            Cleared(23);
        }

        [Fact]
        public void Stage23FourthPageTurnShowsDiary7UntilCollected()
        {
            Begin("Stage23");
            Do("GameManager TapEntranceBook", "BookSt23", "wait 0.5", "ItemBookPage2RightItemStarSt23", "text", "back", "ItemBox1", "ItemBox1");
            // Each page turn is followed by 0.5 s. The diary is not there on the third turn and
            // shows on the fourth.
            Do("BookSt23", "wait 0.5", "BookSt23", "wait 0.5");
            Assert.False(Active("CollectionDevDiary7"));
            Do("BookSt23", "wait 0.5", "CollectionDevDiary7");
            Says("コレクション");
            Assert.Equal(1, PlayerPrefs.GetInt("コレクション_12"));
            Assert.True(Active("UpCollectionDiary1"));

            // The stage starts again with collection 12 passed. The same book steps then give
            // star2 as the only item.
            Begin("Stage23", "コレクション_12");
            Do("GameManager TapEntranceBook", "BookSt23", "wait 0.5", "ItemBookPage2RightItemStarSt23", "text");
            Assert.Equal(new[] { "item_st23_star2" }, Items);
        }

        // ---- stage 24 ----

        static void Stage24Buttons(params string[] colours)
        {
            // 赤 taps the left button and any other colour the right one, each followed by 0.4 s.
            foreach (string c in colours) Do(c == "赤" ? "EntranceFenceLeftButtonSt24Off" : "EntranceFenceRightButtonSt24Off", "wait 0.4");
        }

        [Fact]
        public void Stage24PlaysToItsClear()
        {
            Begin("Stage24");
            Do("GameManager TapEntranceCarpetLeft");
            // Left, right, then left three times; the wrong-order test below taps left five times.
            Stage24Buttons("赤", "青", "赤", "赤", "赤");
            Says("柵");
            Do("back", "ItemBox1", "GameManager TapEntranceArtRight", "wait 1", "GameManager TapEntranceArtRight");
            Do("ArtRightSt24", "EntranceArtRightRearRopeSt24", "text", "RopeSt24");
            Says("はしご");
            Do("back", "ItemBox1", "GameManager TapEntranceCarpetLeft", "FenceHoleSt24", "FenceFrontSt24", "text", "FenceFrontSt24");
            Says("取手");
            // The wall door is tapped twice, and after a second it shows open, which clears the
            // stage.
            Do("back", "ItemBox1", "GameManager TapWallDoorRight", "WallDoorSt24", "WallDoorSt24", "wait 1");
            Assert.True(Active("EntranceRightWallDoorOpenSt24"));
            Cleared(24);
        }

        [Fact]
        public void Stage24WrongButtonOrderSaysSoAndStartsAgain()
        {
            Begin("Stage24");
            Do("GameManager TapEntranceCarpetLeft");
            Stage24Buttons("赤", "赤", "赤", "赤", "赤");
            Says("テンキー入力間違い");
            Stage24Buttons("赤", "青", "赤", "赤", "赤");
            Says("柵");
            Assert.False(Active("EntranceFenceSt24"));
        }

        [Fact]
        public void Stage24KeypadOpensAt176AndTheAlbumIsCollection5()
        {
            Begin("Stage24");
            Do("GameManager TapEntranceArtRight", "wait 1", "GameManager TapEntranceTenkey", "LeftButton1");
            // Left once, centre seven times and right six times gives 1, 7, 6. The right label
            // reading 6 after six taps shows that each tap adds one.
            for (int i = 0; i < 7; i++) Do("CenterButton1");
            for (int i = 0; i < 6; i++) Do("RightButton1");
            Assert.Equal("6", Host.Find("RightButton1").GetComponent<UILabel>().text);
            Do("wait 0.5", "CollectionAlbumObj");
            Says("コレクションしおり");
            Assert.Equal(1, PlayerPrefs.GetInt("コレクション_05"));
        }

        // ---- stage 25 ----

        static readonly string[] Collections = Enumerable.Range(1, 12).Select(i => "コレクション_" + i.ToString("d2")).ToArray();

        /// <summary>Stage 25 up to the exit key in hand (box 2), standing in the underground corridor's carpet close-up.</summary>
        static void Stage25ToKey()
        {
            Do("GameManager TapPaintBackWallLeft", "EntranceRightWallInMemoSt25", "text", "ItemMemoSt25", "back");
            Do("CommonMethod LivingMove", "CommonMethod CenterCorridorMove", "ToolBar OnRight", "CommonMethod SleepRoomMove");
            Do("GameManager SleepRoomShelf", "寝室_棚_右引き出し", "寝室_棚_右引き出しInBooks", "寝室_棚_右引き出しHole", "寝室_棚_右引き出しBox", "text");
            Do("BoxSt25", "Off02", "Off0", "Off03", "OkButton", "ItemBRemoconPowerSt25", "text", "back", "back", "back", "back");
            Do("ItemBox2", "CommonMethod NCorMove", "ToolBar OnLeft", "ToolBar OnLeft", "ToolBar OnLeft", "CommonMethod BookRoomMove");
            Do("GameManager TapBookRoomDeskShelf", "BookRoomDeskShelfRemocon", "text", "RemoconSt25", "text", "back", "back");
            Do("CommonMethod LabMove", "ItemBox2", "GameManager TapTvUpSide", "text");
            // The TV's goal screen has to be shown before the carpet, as the mistake test's
            // refused carpet shows.
            Assert.True(Active("テレビゴール画面"));
            // The carpet is opened and the key taken. This leaves the test in the carpet close-up
            // with the key in box 2.
            Do("ToolBar OnRight", "GameManager TapUCorCarpetLeft", "CorridorCarpetSt25", "CorridorCarpetGoalKey", "text", "back");
        }

        static readonly string[] CarpetToEntrance = { "back", "ItemBox2", "ToolBar OnRight", "CommonMethod LivingMove", "CommonMethod EntranceMove", "GameManager TapGoal", "wait 3" };

        [Fact]
        public void Stage25ExitKeyEndsInEnding01()
        {
            Begin("Stage25");
            Stage25ToKey();
            // Without the collections the true-end memo under the carpet is not shown.
            Assert.False(Active("CorridorCarpetHappyEndMemo"));
            Do(CarpetToEntrance);
            // The last step of CarpetToEntrance is a 3 s wait after the goal tap, by which time
            // the clear flag is set and Ending01 is loaded.
            Assert.Equal(1, PlayerPrefs.GetInt("ステージ25_クリア"));
            Assert.Equal("Ending01", Application.loadedLevelName);
        }

        [Fact]
        public void Stage25TrueEndRouteEndsInEnding02()
        {
            // Passes all twelve keys, コレクション_01 to コレクション_12 ("d2" pads 1 to 01).
            Begin("Stage25", Collections);
            Stage25ToKey();
            Do("CorridorCarpetHappyEndMemo", "text", "back", "ToolBar OnLeft", "CommonMethod BookRoomMove");
            // The watering can does not react before the levers.
            Assert.Contains("does not react", Host.Tap("ジョウロ"));
            // Five lever taps 2.5 s apart, then 2 s more before the can is tapped.
            for (int i = 0; i < 5; i++) Do("GameManager TapBookRoomLever", "wait 2.5");
            Do("wait 2", "ジョウロ");
            Says("ジョウロ");
            Do("back", "CommonMethod LabMove", "ToolBar OnRight", "GameManager TapUCorCarpetLeft");
            Do(CarpetToEntrance);
            Assert.Equal("Ending02", Application.loadedLevelName);
        }

        [Fact]
        public void Stage25TrueEndMemoNeedsAllTwelveCollections()
        {
            // Skip(1) drops コレクション_01, leaving eleven keys, and the memo stays hidden.
            Begin("Stage25", Collections.Skip(1).ToArray());
            Assert.False(Find("CorridorCarpetHappyEndMemo").activeSelf);
            Begin("Stage25", Collections);
            Assert.True(Find("CorridorCarpetHappyEndMemo").activeSelf);
        }

        [Fact]
        public void Stage25MistakesDoorWithoutKeyCarpetBeforeTvWrongBoxCode()
        {
            Begin("Stage25");
            // The door without the key gives its text and the scene stays Stage25.
            Do("GameManager TapGoal");
            Says("外への出口ドア");
            Assert.Equal("Stage25", Application.loadedLevelName);
            // The carpet is tapped before the TV screen and does not open.
            Do("CommonMethod LivingMove", "CommonMethod CenterCorridorMove", "ToolBar OnLeft", "GameManager TapUCorCarpetLeft", "CorridorCarpetSt25");
            Says("開かない");
            Assert.False(Active("UpCorridorCarpetOpen_St25"));
            Do("back", "ToolBar OnRight", "ToolBar OnRight", "CommonMethod SleepRoomMove");
            Do("GameManager SleepRoomShelf", "寝室_棚_右引き出し", "寝室_棚_右引き出しHole", "寝室_棚_右引き出しBox", "text", "BoxSt25");
            // This differs from Off02, Off0, Off03 only in its last key. The same three right keys
            // in another order then open the box.
            Do("Off02", "Off0", "Off04", "OkButton");
            Says("テンキー入力間違い");
            Assert.False(Active("UpItemBoxOpenSt25"));
            Do("Off03", "Off02", "Off0", "OkButton");
            Assert.True(Active("UpItemBoxOpenSt25"));
        }

        // ---- the ending ----

        /// <summary>The ending with its pages run through (about 14.5 s), "感想" set beforehand if given.</summary>
        static void WatchEnding(string scene, bool answered = false)
        {
            Play.Start(scene);
            // 感想 is set after the scene starts and before the pages end, so this ending shows the
            // buttons without the popup.
            if (answered) PlayerPrefs.SetInt("感想", 1);
            // 16 s covers the pages' roughly 14.5 s.
            Play.Wait(16f);
        }

        [Fact]
        public void EndingShowsThePagesInTurnThenAsksHowItWas()
        {
            Play.Start("Ending01");
            // Page1 shows at 1 s, Page2 at 7.5 s, and Page3 with the question at 15.5 s, while the
            // buttons are still hidden.
            Play.Wait(1f);
            Assert.True(Active("Page1"));
            Assert.False(Active("Page2"));
            Play.Wait(6.5f);
            Assert.True(Active("Page2"));
            Assert.False(Active("Page1"));
            Play.Wait(8f);
            Assert.True(Active("Page3"));
            Assert.True(Active("HowWas"));
            Assert.False(Active("Buttons"));
        }

        [Fact]
        public void EndingYesOpensTheReviewAndIsAskedOnce()
        {
            WatchEnding("Ending01");
            // Yes, then Yes again on the review prompt. This prints an open of the reviewurl pref,
            // sets 感想 to 1 and swaps the popup for the buttons.
            Play.Tap("Yes");
            Assert.True(Active("Review"));
            Play.Tap("Yes");
            Play.Wait(1f);
            Assert.Contains("open: " + PlayerPrefs.GetString("reviewurl"), Play.Printed);
            Assert.Equal(1, PlayerPrefs.GetInt("感想"));
            Assert.True(Active("Buttons"));
            Assert.False(Active("Popup"));
            // The report to the server is polled every 20 ms for up to 50 tries, about 1 s, before
            // the check.
            for (int i = 0; i < 50 && !Play.ServerLog.ToString().Contains("key=review"); i++) System.Threading.Thread.Sleep(20);
            Assert.Contains("key=review&value=1", Play.ServerLog.ToString());

            // keepPrefs keeps 感想, so Ending02 goes straight to the buttons.
            Play.Start("Ending02", keepPrefs: true);
            Play.Wait(16f);
            Assert.False(Active("Popup"));
            Assert.True(Active("Buttons"));
        }

        [Fact]
        public void EndingNoThenReportOpensTheMail()
        {
            WatchEnding("Ending02");
            // No, then Yes on the report prompt, opens the mail and also sets 感想 to 1.
            Play.Tap("No");
            Assert.True(Active("Report"));
            Play.Tap("Yes");
            Play.Wait(1f);
            Assert.Contains("open: mailto:support@example.com?subject=", Play.Printed);
            Assert.Equal(1, PlayerPrefs.GetInt("感想"));
        }

        [Fact]
        public void EndingNoTwiceAsksAgainNextTime()
        {
            WatchEnding("Ending01");
            // Two Noes open nothing and never write 感想, so the question is asked again next time.
            Play.Tap("No");
            Play.Tap("No");
            Assert.True(Active("Buttons"));
            Assert.DoesNotContain("open:", Play.Printed);
            Assert.False(PlayerPrefs.HasKey("感想"));
        }

        [Fact]
        public void EndingButtonsOpenTheStampPageAndGoBackToTheTitle()
        {
            WatchEnding("Ending01", answered: true);
            Assert.False(Active("Popup"));
            // The stamp button prints an open of the stamp page. The title button loads Title
            // within 2 s.
            Play.Tap("LineStampButton");
            Assert.Contains("webview/linestamp/linestamp.php?aid=", Play.Printed);
            Play.Tap("TitleButton");
            Play.Wait(2f);
            Assert.Contains("scene: Title", Play.Printed);
            Assert.Equal("Title", Application.loadedLevelName);
        }
    }
}
