// Stages 12-16 played to their clear in the host's scenes, then each stage's checked mistakes.
using System.Linq;
using Player;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>
    /// Drives stages 12 to 16 through the shared Play helpers. Each test opens its stage with Begin
    /// and feeds steps to Do: taps, waits, text reads and back steps. It checks the result with
    /// Says, Active, Items and the prefs, and ends with Cleared where the stage should finish.
    /// Small static helpers rebuild the repeated part of a route, such as the shutter wait, the
    /// walk to the grille or a run of keypad or button taps. This lets a stage's clear test and its
    /// mistake tests start from the same position.
    /// </summary>
    public class Stages12To16Tests
    {
        /// <summary>
        /// Room routes written as Do steps. The first goes from the bedroom to the equipment room
        /// via NCorMove and the tool bar's left arrow. The second goes back via the centre corridor
        /// and the right arrow.
        /// </summary>
        static readonly string[] BedToEquipment = { "CommonMethod NCorMove", "ToolBar OnLeft", "CommonMethod EquipmentRoomMove" };
        static readonly string[] EquipmentToBed = { "CommonMethod CenterCorridorMove", "ToolBar OnRight", "CommonMethod SleepRoomMove" };

        // ---- stage 12 ----

        static void Stage12Shutter()
        {
            // The lever starts the shutter, and 2 s is not enough for it. The next line checks
            // that the box tap is refused then (Host.Tap gives back a non-null result when a tap
            // is not taken). The second wait lets the later box tap go through.
            Do("CommonMethod BookRoomMove", "GameManager TapLever", "wait 2");
            Assert.NotNull(Host.Tap("ItemBoxSt12"));                 // the shutter is still going up
            Do("wait 2");
        }

        [Fact]
        public void Stage12PlaysToItsClear()
        {
            Begin("Stage12");
            Stage12Shutter();
            // Off02, Off04 and Off09 open the box. The wrong-letter test swaps Off09 for Off01.
            Do("ItemBoxSt12", "ItemBoxKey", "Off02", "Off04", "Off09", "OkButton");
            Assert.True(Active("UpItemBox_Open"));
            Cleared(12);
        }

        [Fact]
        public void Stage12AWrongLetterResetsTheKeypadWithoutAWord()
        {
            Begin("Stage12");
            Stage12Shutter();
            // Same route with Off01 in place of Off09. After a second there is no text window and
            // the three pressed keys are shown again, so the right three can be entered straight
            // away.
            Do("ItemBoxSt12", "ItemBoxKey", "Off02", "Off04", "Off01", "OkButton", "wait 1");
            Assert.False(TextWindow.Instance.IsActive);
            Assert.True(Active("Off01") && Active("Off02") && Active("Off04"));
            Do("Off02", "Off04", "Off09", "OkButton");
            Cleared(12);
        }

        [Fact]
        public void Stage12TheWindowOpensOnlyOnceTheBooksAreInTheCorridor()
        {
            Begin("Stage12");
            Stage12Shutter();
            // The books are taken, then the route leads to the corridor window. Its first tap
            // gives a text while the books have not been placed.
            Do("ItemBooksSt12", "text", "back", "CommonMethod LabMove", "ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "GameManager TapNcorWindowLeft");
            Says("窓");
            // Box 1 selects the books and the corridor book spot takes them. After that the window
            // tap opens it and the film can be taken.
            Do("ItemBox1", "GameManager TapNCorBook");
            Says("入手後");
            Do("GameManager TapNcorWindowLeft", "フィルム");
            Says("フィルム");
            Assert.True(Items.Contains("item_st12_film") && Active("窓開") && Active("本"));
        }

        // ---- stage 13 ----

        /// <summary>Battery from the light, remote (battery put in) and mouse from the box, to the equipment room's grille.</summary>
        static void Stage13ToGrille(bool battery = true, bool mouse = true)
        {
            // The battery always comes from the light. With battery: false it is never selected or
            // put into the remote. With mouse: false the mouse is never taken. Either way the
            // mistake tests reach the grille one step short.
            Do("St12ライト", "text", "ItemLightOnBattery", "text", "back");
            if (battery) Do("ItemBox1");
            Do("St13BoxOnMouse", "text", "ItemBox_Open_Remocon", "text");
            if (battery) Do("ItemRemoconBattery", "text");
            Do("back");
            if (mouse) Do("St13BoxOnMouse", "text", "ItemBox_Open_Mouse", "text", "back");
            Do("CommonMethod LabMove", "ToolBar OnRight", "ToolBar OnRight");
        }

        [Fact]
        public void Stage13PlaysToItsClear()
        {
            Begin("Stage13");
            Stage13ToGrille();
            // Box 1 selects the remote. The grille's close, mask and the remote's up key come
            // before the mouse key, then box 1 is selected again for the sleep-room door.
            Do("ItemBox1", "CommonMethod EquipmentRoomMove", "GameManager TapEquipmentFenceLeft", "EquipmentRoomFenceLeft_Close",
               "EquipmentRoomFenceLeft_Mask", "RemoconUpKey", "EquipmentRoomFenceLeft_MouseKey", "text", "back",
               "CommonMethod CenterCorridorMove", "ToolBar OnRight", "ItemBox1", "GameManager NcorSleepRoomDoor");
            Cleared(13);
        }

        [Fact]
        public void Stage13TheMouseWaitsForTheBatteryInTheRemote()
        {
            Begin("Stage13");
            Stage13ToGrille(battery: false);
            // The battery never went into the remote, so the grille steps do not bring the mouse
            // out and it stays in the items.
            Do("ItemBox3", "CommonMethod EquipmentRoomMove", "GameManager TapEquipmentFenceLeft", "EquipmentRoomFenceLeft_Close", "EquipmentRoomFenceLeft_Mask");
            Assert.False(Active("EquipmentRoomFenceLeft_Mouse"));
            Assert.Contains("item_st13_mouse_side", Items);
        }

        [Fact]
        public void Stage13TheRemoteAloneDoesNotBringAMouseNeverTaken()
        {
            Begin("Stage13");
            Stage13ToGrille(mouse: false);
            Do("ItemBox2", "CommonMethod EquipmentRoomMove", "GameManager TapEquipmentFenceLeft", "EquipmentRoomFenceLeft_Close", "EquipmentRoomFenceLeft_Mask");
            Assert.False(Active("EquipmentRoomFenceLeft_Mouse"));
            Assert.Contains("item_st13_remote_controller", Items);
        }

        [Fact]
        public void Stage13TheDoorNeedsTheKeySelected()
        {
            Begin("Stage13");
            // The door is tapped with nothing selected. After a second there is no text, and the
            // clear flag still reads 0, the default GetInt returns for an unset key.
            Do("CommonMethod LabMove", "ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "GameManager NcorSleepRoomDoor", "wait 1");
            Assert.False(TextWindow.Instance.IsActive);
            Assert.Equal(0, PlayerPrefs.GetInt("ステージ13_クリア", 0));
        }

        // ---- stage 14 ----

        static void Stage14Buttons(params string[] colors)
        {
            // Each colour is put into the object name; for example, Red taps
            // EquipmentRoomMachineRedButtonOff.
            foreach (string color in colors) Do("EquipmentRoomMachine" + color + "ButtonOff");
        }

        [Fact]
        public void Stage14PlaysToItsClearAfterAWrongOrder()
        {
            Begin("Stage14");
            Do(BedToEquipment);
            Do("GameManager TapEquipmentMachine");
            // Five presses that end in Red instead of White give the wrong-input text. The next
            // five presses then count as a fresh entry and clear the stage.
            Stage14Buttons("Red", "Blue", "White", "Red", "Red");
            Says("テンキー入力間違い");
            Stage14Buttons("Red", "Blue", "White", "Red", "White");
            Cleared(14);
        }

        [Fact]
        public void Stage14TheScrewsNeedTheSpannerAndTheOpenBoxShowsTheOrder()
        {
            Begin("Stage14");
            // Without the spanner selected, the left screw is still there after the tap.
            Do("GameManager TapFigureBox", "text", "ItemFigureBoxScrewLeft");
            Assert.True(Active("ItemFigureBoxScrewLeft"));
            // The spanner comes from the shelf and is selected with box 1. Both screws and the lid
            // then come off, and after that the spanner is gone from the items.
            Do("back", "GameManager TapOnShelf", "text", "Spanner", "text", "back", "ItemBox1", "GameManager TapFigureBox", "text",
               "ItemFigureBoxScrewLeft", "ItemFigureBoxScrewRight", "ItemFigureBoxLid");
            Says("置物");
            Assert.DoesNotContain("item_st14_spanner", Items);
            // The open button raises the arms one at a time: red is up by 0.8 s, and by 1.6 s blue
            // is up with red down again.
            Do("ItemFigureBoxOpenButton", "wait 0.8");
            Assert.True(Active("ItemFigureRedArmUp"));
            Do("wait 0.8");
            Assert.True(Active("ItemFigureBlueArmUp") && !Active("ItemFigureRedArmUp"));
        }

        // ---- stage 15 ----

        static void Stage15Keys(string digits)
        {
            // One tap per digit, then OK. For example, "436125" taps Key4, Key3, Key6, Key1, Key2,
            // Key5 and then OkKey.
            foreach (char d in digits) Do("Key" + d);
            Do("OkKey");
        }

        /// <summary>From the start to both rocket parts in the bar, back in the centre corridor (the tool bar shows there).</summary>
        static void Stage15Parts()
        {
            Do(EquipmentToBed);
            // The 2 s wait after the lamp comes before the lower part is tapped. The desk keypad
            // code then gives the rocket head.
            Do("ランプ", "wait 2", "ロケット下部", "text", "back", "GameManager TapDeskShelf", "UnlockTenkey");
            Stage15Keys("436125");
            // The clear test selects box 1 for the first part and box 2 for the second, so this
            // helper ends with the parts in that order.
            Do("RocketHead", "text", "back", "CommonMethod NCorMove", "ToolBar OnLeft");
        }

        /// <summary>
        /// Machine is the manager's tap on the machine lid, and Place is the spot on it. Both are
        /// tapped once for each part.
        /// </summary>
        const string Machine = "GameManager EquipmentMachineLidLeft";
        const string Place = "EquipmentRoomMachineLidRight_St15Place";

        [Fact]
        public void Stage15PlaysToItsClear()
        {
            Begin("Stage15");
            Stage15Parts();
            // The bottom from box 1 is placed first. After a back step, the top from box 2 goes on
            // it. The button pressed after both switches St15スイッチOn and gives its text.
            Do("ItemBox1", "CommonMethod EquipmentRoomMove", Machine, Place, "back", "ItemBox2", Machine, Place, "EquipmentRoomMachineLidRight_St15Button", "wait 1");
            Assert.True(Active("St15スイッチOn"));
            Says("ロケットでボタンを押したとき");
            Do(EquipmentToBed);
            Do("GameManager TapShelfUnder");
            Says("寝室棚");
            // The drawer opens here only after the button; the test below shows it shut before.
            Do("寝室_棚_左下引き出し");
            Cleared(15);
        }

        [Fact]
        public void Stage15AWrongCodeIsRefused()
        {
            Begin("Stage15");
            Do(EquipmentToBed);
            Do("GameManager TapDeskShelf", "UnlockTenkey");
            // 436126 differs from the right code only in its last digit.
            Stage15Keys("436126");
            Says("テンキー入力間違い");
            // The head tap is still refused, so the wrong code unlocked nothing; the right code
            // then gives the top.
            Assert.NotNull(Host.Tap("RocketHead"));
            Stage15Keys("436125");
            Do("RocketHead");
            Says("ロケット上部");
        }

        [Fact]
        public void Stage15TheDrawerStaysShutBeforeTheLaunch()
        {
            Begin("Stage15");
            Do(EquipmentToBed);
            Do("GameManager TapShelfUnder");
            Says("寝室棚ロック");
            Do("寝室_棚_左下引き出し");
            Says("寝室棚開かない");
        }

        [Fact]
        public void Stage15TheTopNeedsTheBottomPlacedFirst()
        {
            Begin("Stage15");
            Stage15Parts();
            // Box 2 is the top. Placed before the bottom it does not appear on the machine and
            // stays in the items.
            Do("ItemBox2", "CommonMethod EquipmentRoomMove", Machine, Place);
            Assert.False(Active("EquipmentRoomMachineLidRight_St15RocketHead"));
            Assert.Contains("item_st15_rocket_top", Items);
        }

        // ---- stage 16 ----

        static void Stage16Buttons(string colors)
        {
            // 'P' taps the pink button and any other letter the white one, each followed by 0.4 s.
            // So "PWWWPP" is pink, three whites, pink, pink.
            foreach (char c in colors) Do(c == 'P' ? "ItemRocketTopPinkButton" : "ItemRocketTopWhiteButton", "wait 0.4");
        }

        [Fact]
        public void Stage16PlaysToItsClearAfterAWrongSequence()
        {
            Begin("Stage16");
            Do("GameManager TapRocketHead");
            Says("ロケット");
            // This differs from the right sequence only in its last press.
            Stage16Buttons("PWWWPW");
            Says("テンキー入力間違い");
            Stage16Buttons("PWWWPP");
            Assert.True(Active("UpItemRocketTopOpenSt16"));
            // The key from the opened top is selected with box 1 for the lever, which brings out
            // the film for the next stage.
            Do("ItemRocketTopPinkInKey", "text", "back", "ItemBox1", "GameManager TapKeyLever");
            Assert.True(Active("アイテムSt17フィルム"));
            Cleared(16);
        }

        [Fact]
        public void Stage16TheLeverNeedsTheKeyAndTheEnvelopeGivesTheMemoAndDiary()
        {
            Begin("Stage16");
            // Without the key the lever gives no text at all.
            Do("GameManager TapKeyLever", "wait 1");
            Assert.False(TextWindow.Instance.IsActive);
            // Three cords, the opening, three memo taps and the diary. The diary sets collection
            // 11 to 1.
            Do("St16封筒", "text", "ItemLetterCord1", "ItemLetterCord2", "ItemLetterCord3", "ItemLetterOpen", "text",
               "ItemMemoPaper", "ItemMemoPaper", "ItemMemoPaper", "DevDiary6");
            Says("コレクション");
            Assert.Contains("item_st16_memo1", Items);
            Assert.Equal(1, PlayerPrefs.GetInt("コレクション_11", 0));
        }
    }
}
