// Stages 2-6 played to their clear through the host's scene builders and taps, then the mistake branches they rest on.
using Player;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>
    /// Every stage test starts with Play.Begin, which loads the stage and reads its opening text.
    /// Steps then go through Paced, which gives each one a second. The helpers bring a stage to a
    /// shared midpoint that both the clear test and the mistake tests branch from.
    /// </summary>
    public class Stages02To06Tests
    {
        // ---- stage 2: wallpaper, coin, meter lid, key, door ----

        static void Stage2Coin()
        {
            // WallPaper and then WallCoin put the coin in box 1. The two back steps return from
            // the wall's close-ups to the room.
            Begin("Stage02");
            Paced("GameManager WallTap", "close", "WallPaper", "WallCoin", "close", "back", "back");
        }

        [Fact]
        public void Stage2PlaysToItsClear()
        {
            Stage2Coin();
            // The coin in box 1 is selected before the meter, and the clear test shows that this
            // lets MeterBoxLid open. Box 1 is selected again before the door, and Cleared(2)
            // confirms that this opens it.
            Paced("ItemBox1", "GameManager TapMeter", "close", "MeterBoxLid", "close", "MeterBoxKey", "close", "back", "back");
            Paced("ItemBox1", "GameManager TapDoor");
            Cleared(2);
        }

        [Fact]
        public void Stage2DoorWithoutTheKeyIsOnlyADoor()
        {
            Stage2Coin();
            // Without the meter steps, box 1 still holds the coin, so the door only gives its
            // plain text.
            Paced("ItemBox1", "GameManager TapDoor");
            Assert.Equal("ドア", Label);
            Assert.False(Active("ClearPanel"));
        }

        [Fact]
        public void Stage2MeterLidStaysShutUnlessTheCoinIsSelected()
        {
            Stage2Coin();
            // The meter is tapped with nothing selected, so it shows the coin-held text and the
            // lid does not give up the key.
            Paced("GameManager TapMeter");
            Assert.Equal("メーターアップ時(コイン所持)", Label);
            Paced("close", "MeterBoxLid");
            Assert.False(Active("MeterBoxKey"));
        }

        // ---- stage 3: the ruler, then the needle to 1, 2, 3, 4 ----

        static readonly string[] Needle = { "R", "R", "R", "L", "R", "R", "L", "L", "L" };

        static void Press(params string[] keys)
        {
            // R presses the right key and any other string presses the left key. Each press gets a
            // second so the needle can move.
            foreach (string k in keys) Paced(k == "R" ? "MeterBoxRightKeySt3" : "MeterBoxLeftKeySt3");
        }

        /// <summary>
        /// fillAmount of the gauge sprite inside the close-up. The checks below use 0, 0.25 and 1.
        /// </summary>
        static float Gauge { get { return UpScreenGroup.GetUpObject("MeterBoxGauge").GetComponent<UI2DSprite>().fillAmount; } }

        static void Stage3Ruler()
        {
            Begin("Stage03");
            // The ruler is taken from the book room's trash box. LabMove returns to the lab, and
            // the two seconds let the move finish before the meter is tapped.
            Paced("CommonMethod BookRoomMove", "GameManager TapTrashBox", "close", "書籍_アイテム_定規", "close", "back", "back", "CommonMethod LabMove");
            Play.Wait(2);
        }

        [Fact]
        public void Stage3PlaysToItsClear()
        {
            Stage3Ruler();
            Paced("GameManager TapMeter", "close");
            // R R R L R R L L L fills the gauge. The wrong-turn test shows that the first three R
            // presses already give 0.25, a quarter.
            Press(Needle);
            Assert.Equal(1f, Gauge);
            Cleared(3);
        }

        [Fact]
        public void Stage3WrongTurnEmptiesTheGauge()
        {
            Stage3Ruler();
            Paced("GameManager TapMeter", "close");
            Press("R", "R", "R");
            Assert.Equal(0.25f, Gauge);
            // A fourth R drops the gauge to 0, not back to the quarter it held.
            Press("R");
            Assert.Equal(0f, Gauge);
        }

        [Fact]
        public void Stage3WithoutTheRulerTheGaugeStaysEmpty()
        {
            Begin("Stage03");
            Paced("GameManager TapMeter", "close");
            // The same nine presses without the ruler leave the gauge at 0 and give no clear.
            Press(Needle);
            Assert.Equal(0f, Gauge);
            Assert.False(Active("ClearPanel"));
        }

        // ---- stage 4: loupe, letter memo, keypad 2-4-1-3 ----

        static void Stage4Letter(bool loupe)
        {
            Begin("Stage04");
            if (loupe)
            {
                // The trash is cleared away, the loupe is taken, and box 1 (the loupe) is selected
                // before returning to the lab.
                Paced("CommonMethod BookRoomMove", "GameManager TapTrashBox", "close", "書籍_ゴミ手前まとめ", "書籍_ゴミ奥まとめ",
                    "書籍_アイテム_ルーペ", "close", "back", "back", "ItemBox1", "CommonMethod LabMove");
                Play.Wait(2);
            }
            // The letter comes from behind the left fence of the corridor, and Memo is tapped
            // last. With the loupe selected, that tap puts the memo in the loupe.
            Paced("ToolBar OnRight", "GameManager TapFenceCorridorLeft", "close", "FenceLeftSt4", "LetterSt4", "close",
                "LetterClosedSt4", "St4_Letter_Up_Open_Memo", "close", "Memo");
        }

        static void Keypad(string id, params int[] keys)
        {
            // Buttons are named id plus the digit, for example TenkeyButton2, and each press is
            // paced.
            foreach (int k in keys) Paced(id + k);
        }

        [Fact]
        public void Stage4PlaysToItsClear()
        {
            Stage4Letter(true);
            Assert.Equal("ルーペにメモをいれた", Label);
            Paced("close", "back", "GameManager TapCorridorTenkey");
            // 2-4-1-3 lights the green centre with no enter press, unlike the stage 5 lab keypad.
            Keypad("TenkeyButton", 2, 4, 1, 3);
            Assert.True(Active("CorridorTenKeyGreenCenter"));
            Cleared(4);
        }

        [Fact]
        public void Stage4WrongCodeIsRefusedAndTheRightOneStillOpens()
        {
            Begin("Stage04");
            Paced("ToolBar OnRight", "GameManager TapCorridorTenkey");
            // A wrong code shows the mistake text. After it is closed, the right code still opens
            // the lock with no reset step.
            Keypad("TenkeyButton", 1, 2, 3, 4);
            Assert.Equal("テンキー入力間違い", Label);
            Paced("close");
            Keypad("TenkeyButton", 2, 4, 1, 3);
            Cleared(4);
        }

        [Fact]
        public void Stage4MemoWithoutTheLoupeSelectedStaysAMemo()
        {
            Stage4Letter(false);
            // Without the loupe selected, Memo opens its own close-up, ItemMemo.
            Assert.Equal("ItemMemo", UpScreenGroup.Instance.NowUpScreenName);
        }

        // ---- stage 5: remote, battery, TV code, lab keypad 9435, card ----

        static void Stage5Remote()
        {
            Begin("Stage05");
            // The remote is taken from behind the right fence of the corridor, then OnLeft goes
            // back one room.
            Paced("GameManager TapFenceCorridorRight", "close", "FenceRightSt5", "FenceCorridor_Right_RemoCon", "close", "back", "back",
                "ToolBar OnLeft");
        }

        [Fact]
        public void Stage5PlaysToItsClear()
        {
            Stage5Remote();
            // The battery is reached on the book room desk shelf after the pencil set and the book
            // are moved.
            Paced("ItemBox1", "CommonMethod BookRoomMove", "GameManager TapDeskShelf", "close", "BookRoomDeskShelfPencilSet",
                "BookRoomDeskShelfBook", "BookRoomDeskShelfButtelly", "close", "Battery", "close", "back", "CommonMethod LabMove");
            Play.Wait(2);
            Paced("ItemBox1", "GameManager TvVisit");
            Assert.Equal("テレビから文字", Label);
            Paced("close", "GameManager TapLabTenkey", "close");
            // This keypad needs LabTenkeyEnter after 9-4-3-5. The board it opens holds the card.
            Keypad("LabTenkey", 9, 4, 3, 5);
            Paced("LabTenkeyEnter", "close", "LabWiringBoard_St5_Card", "close", "back", "back");
            // With the card selected, CardReader at the corridor keypad brings the clear.
            Paced("ItemBox1", "ToolBar OnRight", "GameManager TapCorridorTenkey", "CardReader");
            Cleared(5);
        }

        [Fact]
        public void Stage5TvWithoutTheBatteryShowsNoCode()
        {
            Stage5Remote();
            Paced("ItemBox1", "GameManager TvVisit");
            // The remote without the battery gives the plain TV text, and テレビ文字 stays hidden.
            Assert.Equal("テレビ", Label);
            Assert.False(Active("テレビ文字"));
        }

        [Fact]
        public void Stage5WrongCodeKeepsTheBoardShut()
        {
            Begin("Stage05");
            Paced("ToolBar OnLeft", "GameManager TapLabTenkey", "close");
            Keypad("LabTenkey", 1, 2, 3, 4);
            Paced("LabTenkeyEnter");
            Assert.Equal("テンキー入力間違い", Label);
            // After a wrong code, the wiring board is still the current close-up.
            Assert.Equal("LabWiringBoard_St5", UpScreenGroup.Instance.NowUpScreenName);
        }

        // ---- stage 6: spray on the cloth, the wall wiped, the handle right 4, left 3, right 4 ----

        static readonly string[] Handle = { "Right", "Right", "Right", "Right", "Left", "Left", "Left", "Right", "Right", "Right", "Right" };

        static void Stage6Handle()
        {
            // This only opens the handle's close-up from the corridor. The caller must already
            // have begun stage 6.
            Paced("ToolBar OnRight", "GameManager TapHundle", "close");
        }

        [Fact]
        public void Stage6PlaysToItsClear()
        {
            Begin("Stage06");
            // The spray is selected on the cloth, and then the cloth is selected on the wall dirt.
            Paced("GameManager TapSpray", "close", "back", "ItemBox1", "GameManager TapCloth", "close", "Cloth", "close", "back",
                "ItemBox1", "GameManager TapWallDirt", "close", "WallDirt");
            Assert.Equal("壁を拭いたあと", Label);
            Paced("close", "back");
            Stage6Handle();
            // Four Right, three Left and four Right presses: eleven in all.
            foreach (string turn in Handle) Paced("HundleButton" + turn);
            Cleared(6);
        }

        [Fact]
        public void Stage6WallWithTheDryClothStaysDirty()
        {
            Begin("Stage06");
            // The cloth is used without the spray, so WallDirt stays active.
            Paced("GameManager TapCloth", "close", "back", "ItemBox1", "GameManager TapWallDirt", "close", "WallDirt");
            Assert.Equal("壁の汚れ", Label);
            Assert.True(Active("WallDirt"));
        }

        [Fact]
        public void Stage6WrongTurnsStartTheHandleAgain()
        {
            Begin("Stage06");
            Stage6Handle();
            // Eleven Right presses match the length of the right sequence but not its turns, so
            // they give the mistake text. The full right sequence afterwards still clears, so the
            // wrong turns are not kept.
            for (int i = 0; i < 11; i++) Paced("HundleButtonRight");
            Assert.Equal("テンキー入力間違い", Label);
            Paced("close");
            foreach (string turn in Handle) Paced("HundleButton" + turn);
            Cleared(6);
        }
    }
}
