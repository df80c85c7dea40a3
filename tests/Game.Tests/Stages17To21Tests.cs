// Stages 17-21 played to their clear through the host's scene builders and taps, then the rules their mistake paths
// rest on, grouped by stage (stage 17 also its sliding-block puzzle: press a box, flick it).
using System.Collections.Generic;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>
    /// Plays stages 17 to 21 with the Play helpers, through a local Begin and Says that hide Play's
    /// own. Begin here also reads out the stage-start text. Says taps a method, on GameManager
    /// unless another object is named, and then reads its text. Since these local names shadow the
    /// statically imported ones, Play's versions are called with the Play. prefix. Stage 17's
    /// sliding puzzle is moved with Flick and read back with Cell. NotCleared checks the clear flag
    /// and panel on the mistake paths.
    /// </summary>
    public class Stages17To21Tests
    {
        /// <summary>The stage after its opening text, the stage-start event's.</summary>
        static void Begin(string scene)
        {
            // The 2 s wait lets the stage-start text come up before Play.Says reads and closes it.
            Play.Start(scene);
            Play.Wait(2);
            Play.Says("ステージ開始イベント");
        }

        /// <summary>A tap (on the manager unless an object is named), then the text it shows, read and closed.</summary>
        static void Says(string label, string method, string name = "GameManager")
        {
            Play.Tap(name, method);
            Play.Says(label);
        }

        static void NotCleared(int n)
        {
            // The one-second wait gives a late clear time to show before both checks. 0 is
            // GetInt's default for a key never set.
            Play.Wait(1);
            Assert.Equal(0, PlayerPrefs.GetInt("ステージ" + n + "_クリア", 0));
            Assert.False(Active("ClearPanel"));
        }

        // ---- stage 17 ----

        /// <summary>The film taken and selected, the puzzle box opened, the film laid on it.</summary>
        static void FilmOnPuzzle()
        {
            // Box 1 is selected between taking the film and tapping the box. The mistake test
            // below leaves this tap out, and then the film is not laid on.
            Begin("Stage17");
            Says("フィルム", "TapFilm");
            Do("back");
            Play.Tap("ItemBox1");
            Says("箱", "TapBookRoomBox");
            Says("箱＋フィルム", "TapUpPuzzle");
        }

        static void Flick(string box, string direction)
        {
            // A box moves only after OnPress, and one move spends the press, so every flick here
            // presses first. The 0.5 s wait lets the move end before the next step.
            Play.Tap(box, "OnPress");
            Host.Flick(direction);
            Play.Wait(0.5f);
        }

        /// <summary>
        /// Each box sits under a cell object named Block0 onwards, so a box's cell is its parent's
        /// name.
        /// </summary>
        static string Cell(string box) { return Host.Find(box).transform.parent.name; }

        static void Levers(params string[] levers)
        {
            // Each name is added after CCorLever; for example, Left taps CCorLeverLeft.
            foreach (string lever in levers) Play.Tap("CCorLever" + lever);
        }

        [Fact]
        public void Stage17PlaysToItsClear()
        {
            FilmOnPuzzle();
            // Each box makes two moves. For example, red goes up from Block5 to Block1, then left
            // to Block0.
            Flick("ItemFilmRed", "up"); Flick("ItemFilmRed", "left");
            Flick("ItemFilmGreen", "up"); Flick("ItemFilmGreen", "right");
            Flick("ItemFilmBlue", "down"); Flick("ItemFilmBlue", "left");
            Flick("ItemFilmYellow", "down"); Flick("ItemFilmYellow", "right");
            Assert.Equal("箱が開いて", Label);
            Do("close");
            Do("back");
            Says("問題", "TapCCorLever");
            // The lever order that clears; the wrong-order test swaps CenterUnder and CenterRight.
            Levers("CenterTop", "CenterUnder", "CenterRight", "Left");
            Cleared(17);
        }

        [Fact]
        public void Stage17BoxesStayShutUntilTheFilmIsLaidOn()
        {
            Begin("Stage17");
            Says("フィルム", "TapFilm");
            Do("back");
            Says("箱", "TapBookRoomBox");
            // Before the film is laid on, pressing a box is refused, as the non-null result shows.
            Assert.NotNull(Host.Tap("ItemFilmRed", "OnPress"));
            Play.Tap("GameManager", "TapUpPuzzle");    // the film held but not selected
            Play.Wait(1);
            Assert.False(TextWindow.Instance.IsActive);
            Assert.NotNull(Host.Tap("ItemFilmRed", "OnPress"));
            Assert.Contains("item_st17_film", Items);
        }

        [Fact]
        public void Stage17PressedBoxMovesOneCellPerFlick()
        {
            FilmOnPuzzle();
            // Red starts in Block5. A flick with no box pressed leaves it there. Moving up takes
            // it to Block1, four cells on, so a row is four cells wide.
            Host.Flick("up");                           // no box pressed
            Assert.Equal("Block5", Cell("ItemFilmRed"));
            Flick("ItemFilmRed", "up");
            Assert.Equal("Block1", Cell("ItemFilmRed"));
            Host.Flick("left");                         // the press is spent by the move
            Play.Wait(0.5f);
            Assert.Equal("Block1", Cell("ItemFilmRed"));
            Flick("ItemFilmRed", "left");
            Assert.Equal("Block0", Cell("ItemFilmRed"));
            Assert.False(Active("ItemFilmPuzzleOpen"));  // one box in place is not the answer
        }

        [Fact]
        public void Stage17BlockedMoveDoesNothing()
        {
            FilmOnPuzzle();
            Flick("ItemFilmRed", "right");              // Green is there
            Assert.Equal("Block5", Cell("ItemFilmRed"));
            ((List<bool>)Host.Find("Pazzle").GetComponent<Pazzle>().Get("block_flag"))[1] = false;
            Flick("ItemFilmRed", "up");                 // a locked cell
            Assert.Equal("Block5", Cell("ItemFilmRed"));
            // Left from Block5 reaches Block4 on the left edge, so the second left does nothing.
            // Up from Block4 reaches Block0 on the top edge, so the second up does nothing.
            Flick("ItemFilmRed", "left");
            Flick("ItemFilmRed", "left");               // the left edge
            Assert.Equal("Block4", Cell("ItemFilmRed"));
            Flick("ItemFilmRed", "up");
            Flick("ItemFilmRed", "up");                 // the top edge
            Assert.Equal("Block0", Cell("ItemFilmRed"));
        }

        [Fact]
        public void Stage17SolvedPuzzleOpensTheBoxAndLocksTheBoxes()
        {
            FilmOnPuzzle();
            Flick("ItemFilmRed", "up"); Flick("ItemFilmRed", "left");
            Flick("ItemFilmGreen", "up"); Flick("ItemFilmGreen", "right");
            Flick("ItemFilmBlue", "down"); Flick("ItemFilmBlue", "left");
            // With seven of the eight moves made the box is still shut. The last yellow move opens
            // it, and after that pressing a box is refused.
            Flick("ItemFilmYellow", "down");
            Assert.False(Active("ItemFilmPuzzleOpen"));
            Flick("ItemFilmYellow", "right");
            Assert.True(Active("ItemFilmPuzzleOpen"));
            Assert.Equal("箱が開いて", Label);
            Assert.NotNull(Host.Tap("ItemFilmYellow", "OnPress"));
        }

        [Fact]
        public void Stage17WrongLeverOrderPutsTheLeversBack()
        {
            Begin("Stage17");
            Says("問題", "TapCCorLever");
            // CenterUnder and CenterRight are swapped. After the fourth lever the levers show
            // their first state again, with CCorLeverLeft_2 not shown.
            Levers("CenterTop", "CenterRight", "CenterUnder", "Left");
            Assert.True(Active("CCorLeverCenterTop") && Active("CCorLeverLeft"));
            Assert.False(Active("CCorLeverLeft_2"));
            NotCleared(17);
            Levers("CenterTop", "CenterUnder", "CenterRight", "Left");
            Cleared(17);
        }

        // ---- stage 18 ----

        /// <summary>Presses each clock button that many times, a needle move (0.5 s) between presses.</summary>
        static void Clock(int red, int blue, int green)
        {
            // Runs as many rounds as the largest count. In round i, each colour with more than i
            // presses is tapped, then 0.6 s passes, just over the needle's 0.5 s. Clock(10, 5, 8)
            // makes ten rounds: red in every round, blue in the first five, green in the first
            // eight.
            for (int i = 0; i < Mathf.Max(red, Mathf.Max(blue, green)); i++)
            {
                if (i < red) Play.Tap("LivingClockButtonRed");
                if (i < blue) Play.Tap("LivingClockButtonBlue");
                if (i < green) Play.Tap("LivingClockButtonGreen");
                Play.Wait(0.6f);
            }
        }

        [Fact]
        public void Stage18PlaysToItsClear()
        {
            Begin("Stage18");
            Play.Tap("GameManager", "TapLivingFenceLeft");
            Play.Tap("LivingFenceLeft_CloseSt18");
            Says("メモ", "OnClick", "LivingFenceLeft_ItemMemo");
            Do("back");
            Says("写真", "OnClick", "LivingFenceLeft_ItemPhoto");
            Do("back");
            Do("back");
            Says("壁紙", "TapBedRoomWall");
            Says("壁破ったあと", "TapUpWall");
            Assert.True(StageGroup.GetStageObject("St18WallOpenAfter").activeSelf);
            Do("back");
            // The items are sorted before the comparison, so their order in the bar does not
            // matter.
            Assert.Equal(new[] { "アイテム（メモ)", "アイテム（写真)" }, Items.OrderBy(n => n).ToArray());
            Says("時計", "TapLivingClock");
            Clock(10, 5, 8);
            Cleared(18);
        }

        [Fact]
        public void Stage18HandPastItsMarkMustGoRoundAgain()
        {
            Begin("Stage18");
            Says("時計", "TapLivingClock");
            // Red gets one press more than the clear route and its animator state reads 11, so the
            // stage is not cleared. Eleven more red presses, with blue and green left alone, then
            // clear it.
            Clock(11, 5, 8);
            Assert.Equal("11", Host.Find("LivingClockNeedleRedRotation").GetComponent<Animator>().state);
            NotCleared(18);
            Clock(11, 0, 0);
            Cleared(18);
        }

        [Fact]
        public void Stage18ButtonWaitsForItsNeedle()
        {
            Begin("Stage18");
            Says("時計", "TapLivingClock");
            // A second tap right after the first is refused while the needle moves. After 0.6 s a
            // tap goes through, so the state counts two presses, not three.
            Play.Tap("LivingClockButtonRed");
            Assert.NotNull(Host.Tap("LivingClockButtonRed"));
            Play.Wait(0.6f);
            Play.Tap("LivingClockButtonRed");
            Assert.Equal("2", Host.Find("LivingClockNeedleRedRotation").GetComponent<Animator>().state);
        }

        // ---- stage 19 ----

        static void Keys(params int[] keys)
        {
            // Keys 1 to 9 tap Off01 to Off09. A pressed key's Off object is hidden, as the reset
            // test checks.
            foreach (int key in keys) Play.Tap("Off0" + key);
        }

        [Fact]
        public void Stage19PlaysToItsClear()
        {
            Begin("Stage19");
            Play.Tap("GameManager", "GetInSleepRoom");
            Assert.NotNull(Host.Tap("絵画"));           // still swinging
            // 4.2 s lets the painting stop before it is tapped.
            Play.Wait(4.2f);
            Says("書籍絵画", "OnClick", "絵画");
            Says("裏)", "TapUpPaintObj");
            Says("コイン", "OnClick", "PaintingBackSt19Coin");
            Do("back");
            Play.Tap("ItemBox1");
            Says("柵", "TapLivingFenceRight");
            foreach (string screw in new[] { "LeftTop", "LeftUnder", "RightTop", "RightUnder" }) Play.Tap("LivingFenceRight_Screw" + screw);
            Play.Tap("LivingFenceRight_CloseSt19");
            Says("メモ", "OnClick", "LivingFenceRight_ItemMemo");
            Assert.Contains("item_st19_memo", Items);
            // The coin went into the four screws, so it is no longer in the items.
            Assert.DoesNotContain("item_st02_coin", Items);
            Do("back");
            Play.Tap("GameManager", "TapEntranceBox");
            Says("箱", "TapUpEntranceBox");
            Keys(2, 4, 6, 9);
            Play.Tap("GameManager", "TapOkKey");
            Assert.True(Active("UpBox_OpenSt19"));
            Assert.Equal(1, PlayerPrefs.GetInt("コレクション_03", 0));
            Cleared(19);
        }

        [Fact]
        public void Stage19WrongKeysAreAllReset()
        {
            Begin("Stage19");
            Play.Tap("GameManager", "TapEntranceBox");
            Says("箱", "TapUpEntranceBox");
            // A pressed key hides its Off object. OK with a wrong set shows all nine again. The
            // right four in reverse order (9, 6, 4, 2) then clear the stage, so the order is not
            // checked.
            Keys(1, 2, 3, 4);
            Assert.False(Active("Off02"));
            Play.Tap("GameManager", "TapOkKey");
            Assert.True(Enumerable.Range(1, 9).All(i => Active("Off0" + i)));
            NotCleared(19);
            Keys(9, 6, 4, 2);
            Play.Tap("GameManager", "TapOkKey");
            Cleared(19);
        }

        [Fact]
        public void Stage19ScrewsNeedTheCoinSelected()
        {
            Begin("Stage19");
            Says("柵", "TapLivingFenceRight");
            Play.Tap("LivingFenceRight_ScrewLeftTop");
            // With no coin selected the screw stays in place.
            Assert.True(Active("LivingFenceRight_ScrewLeftTop"));
        }

        // ---- stage 20 ----

        static void Code(params int[] keys)
        {
            // Each key tap is followed by 0.4 s, then OK. Code(8, 6, 8) taps Off08, Off06 and
            // Off08 again before OK.
            foreach (int key in keys)
            {
                Play.Tap("Off0" + key);
                Play.Wait(0.4f);
            }
            Play.Tap("GameManager", "TapOkKey");
        }

        /// <summary>The book taken, its page turned and the memo half in it taken (book in box 1, memo in box 2).</summary>
        static void Stage20MemoFromTheBook()
        {
            Begin("Stage20");
            Says("本", "TapLivingBook");
            // TapUpBook turns the page, and 0.5 s lets it finish before the paper on page 2 is
            // tapped.
            Play.Tap("GameManager", "TapUpBook");
            Play.Wait(0.5f);
            Says("紙片", "OnClick", "ItemBookPage2RightSt20");
            Do("back");
        }

        [Fact]
        public void Stage20PlaysToItsClear()
        {
            Stage20MemoFromTheBook();
            Play.Tap("GameManager", "TapBedRoomShelf");
            Play.Tap("GameManager", "TapUpShelfRight");
            Play.Tap("寝室_棚_右引き出しInBooks");
            Play.Tap("寝室_棚_右引き出しInMemo");
            Do("back");
            Play.Tap("ItemBox2");
            // With the drawer's half also taken, tapping the memo in box 2 joins the halves. The
            // items become book1 and memo3, sorted for the comparison.
            Says("完成したメモ", "TapItemMemo");
            Assert.Equal(new[] { "item_st20_book1", "item_st20_memo3" }, Items.OrderBy(n => n).ToArray());
            Do("back");
            Play.Tap("GameManager", "TapEntranceBox");
            Play.Tap("GameManager", "TapUpBox");
            Code(8, 6, 8);
            Assert.True(Active("UpBoxOpenSt20"));
            Cleared(20);
        }

        [Fact]
        public void Stage20OneHalfOfTheMemoIsNotTheWholeMemo()
        {
            Stage20MemoFromTheBook();
            Play.Tap("ItemBox2");
            Play.Tap("GameManager", "TapItemMemo");
            // With only the book's half, the memo stays memo1.
            Assert.Equal(new[] { "item_st20_book1", "item_st20_memo1" }, Items.OrderBy(n => n).ToArray());
        }

        [Fact]
        public void Stage20WrongCodeSaysSoAndStartsAgain()
        {
            Begin("Stage20");
            Play.Tap("GameManager", "TapEntranceBox");
            Play.Tap("GameManager", "TapUpBox");
            Code(8, 6, 9);
            // The wait lets the wrong-input text come up before Label is read. Close hides it, and
            // then the right code clears the stage.
            Play.Wait(1);
            Assert.Equal("テンキー入力間違い", Label);
            Do("close");
            NotCleared(20);
            Code(8, 6, 8);
            Cleared(20);
        }

        [Fact]
        public void Stage20TelescopeIsSavedAsACollection()
        {
            Begin("Stage20");
            Play.Tap("GameManager", "TapBedRoomShelf");
            Play.Tap("GameManager", "TapUpShelfRight");
            Says("コレクションしおり", "OnClick", "コレクション望遠鏡");
            // Tapping the telescope sets collection 02 to 1.
            Assert.Equal(1, PlayerPrefs.GetInt("コレクション_02", 0));
        }

        // ---- stage 21 ----

        /// <summary>Coin, both grille screws, the screw and the stick taken, the stick extended (stick01 in box 2, screw in box 1).</summary>
        static void StickWithoutScrew()
        {
            Begin("Stage21");
            Says("コイン", "TapEntranceCoin");
            Do("back");
            Play.Tap("ItemBox1");
            Play.Tap("GameManager", "TapEntranceCarpetRight");
            // Three taps on the carpet screw open the right-hand carpet.
            for (int i = 0; i < 3; i++) Play.Tap("GameManager", "TapUpCarpetScrew");
            Assert.True(Active("UpEntranceCarpetOpenRightSt21"));
            Says("ネジ", "OnClick", "EntranceCarpetRightScrewItem");
            Do("back");
            Says("棒", "OnClick", "EntranceCarpetRightStickItem");
            // The stick is joined without its screw, which gives its own text. After the back step
            // the screw is in box 1 and stick01 in box 2.
            Says("くっつけたケドネジなし", "TapUpStickBefore");
            Do("back");
        }

        static void ToBedRoom()
        {
            Play.Tap("CommonMethod", "LivingMove");
            Play.Tap("CommonMethod", "CenterCorridorMove");
            Play.Tap("ToolBar", "OnRight");
            Play.Tap("CommonMethod", "SleepRoomMove");
        }

        [Fact]
        public void Stage21PlaysToItsClear()
        {
            StickWithoutScrew();
            Play.Tap("ItemBox1");
            // Box 1 selects the screw for the joined stick. Both steps use it up, leaving stick01
            // as the only item.
            Play.Tap("GameManager", "TapUpstickMidstream");
            Play.Tap("GameManager", "TapUpStickAfter");
            Do("back");
            Assert.Equal(new[] { "item_st21_stick01" }, Items);
            Play.Tap("ItemBox1");
            ToBedRoom();
            Play.Tap("GameManager", "TapBedRoomClock");
            // With the stick selected, the clock tap hides the clock and the valve falls. Tapping
            // the valve is refused until 1.2 s have passed.
            Assert.False(Active("寝室_時計"));
            Assert.NotNull(Host.Tap("St21バルブ"));        // still falling
            Play.Wait(1.2f);
            Says("バルブ", "OnClick", "St21バルブ");
            Do("back");
            Play.Tap("CommonMethod", "NCorMove");
            Play.Tap("ToolBar", "OnRight");
            Play.Tap("ItemBox1");
            // Box 1 is now the valve, and placing it on the pipe clears the stage.
            Play.Tap("GameManager", "TapPipe");
            Play.Tap("GameManager", "TapUpPipe");
            Assert.True(Active("WashRoomPipeValve"));
            Cleared(21);
        }

        [Fact]
        public void Stage21StickWithoutItsScrewDoesNotReachTheValve()
        {
            StickWithoutScrew();
            // Box 2 is the stick without its screw. The clock gives its own text, and both the
            // clock and the stick stay.
            Play.Tap("ItemBox2");
            ToBedRoom();
            Says("そのまま棒を使おうとした場合", "TapBedRoomClock");
            Assert.True(Active("寝室_時計"));
            Assert.Contains("item_st21_stick01", Items);
        }
    }
}
