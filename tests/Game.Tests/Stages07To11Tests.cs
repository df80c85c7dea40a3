// Stages 7-11 played to their clear through the host's scene builders and taps, then the mistake branches they rest on.
using Player;
using UnityEngine;
using Xunit;
using static Game.Tests.Play;

namespace Game.Tests
{
    /// <summary>
    /// The tests play stages 7 to 11 through Begin and Paced, with the same split into a helper
    /// that reaches a shared midpoint, a clear test and the mistake branches.
    /// </summary>
    public class Stages07To11Tests
    {
        /// <summary>
        /// Reads the animator state of an object in the current close-up. The stage 11 dial tests
        /// compare it with "0" and "1".
        /// </summary>
        static string State(string name) { return UpScreenGroup.GetUpObject(name).GetComponent<Animator>().state; }

        static void NotCleared()
        {
            Assert.NotEqual("ステージクリア", Label);
            Assert.False(Active("ClearPanel"));
            // The pref key is built from SceneManager.NowSceneID + 1 in the same ステージN_クリア form
            // that Cleared checks, and it must still be 0.
            Assert.Equal(0, PlayerPrefs.GetInt("ステージ" + (SceneManager.NowSceneID + 1) + "_クリア", 0));
        }

        // ---- stage 7: stick, drain grate, rusty key, file, fence lock ----

        /// <summary>Stage 7 with the bent stick (or, unbent, the straight one) and the rusty key in the centre corridor.</summary>
        static void Stage7Key(bool bend = true)
        {
            Begin("Stage07");
            Paced("GameManager TapStick", "close");
            // TapUpStick bends the stick in its close-up. Without it, box 1 holds the straight
            // stick when the grate is tapped.
            if (bend) Paced("GameManager TapUpStick", "close");
            Paced("back", "CommonMethod CenterCorridorMove", "ItemBox1", "GameManager TapFloorFence");
        }

        [Fact]
        public void Stage7PlaysToItsClear()
        {
            Stage7Key();
            // The bent stick lifts the grate: アイテム錆びた鍵 shows and 柵 is gone.
            Assert.True(Active("アイテム錆びた鍵"));
            Assert.False(Active("柵"));
            Paced("GameManager TapFloorFenceAfter", "close", "back", "ToolBar OnLeft", "ToolBar OnLeft", "CommonMethod BookRoomMove");
            Paced("GameManager TapDustBox", "close", "書籍_アイテム_St7伏線", "close", "back", "back");
            // The book room item is in box 2 and is selected on the rusty key. Box 1 is selected
            // again before the fence.
            Paced("ItemBox2", "GameManager TapRustyKey", "close", "back", "ItemBox1");
            Paced("CommonMethod LabMove", "ToolBar OnRight", "ToolBar OnRight", "CommonMethod EquipmentRoomMove");
            Paced("GameManager TapEquipmentRoomFence", "GameManager TapUpEquipmentFence");
            Cleared(7);
        }

        [Fact]
        public void Stage7StraightStickDoesNotLiftTheGrateAndRustyKeyDoesNotOpenTheFence()
        {
            Stage7Key(bend: false);
            Assert.Equal("開かない排水溝", Label);
            Assert.True(Active("柵"));
            Paced("close", "ItemBox1", "GameManager TapUpStick", "close", "back", "ItemBox1", "GameManager TapFloorFence");
            // The rusty key reaches the fence lock without the book room step, so the stage does
            // not clear.
            Paced("GameManager TapFloorFenceAfter", "close", "back", "ItemBox1", "GameManager TapUpEquipmentFence");
            NotCleared();
        }

        // ---- stage 8: cursor, remote, TV hint, machine colour buttons ----

        static void Stage8Machine()
        {
            Begin("Stage08");
            // Power comes first, because the colour buttons refuse presses without it.
            Paced("GameManager TapMachineCenter", "EquipmentRoomMachinePowerOff");
        }

        static void Colours(params string[] colours)
        {
            // Each button is named EquipmentRoomMachine, plus the colour, plus Off.
            foreach (string c in colours) Paced("EquipmentRoomMachine" + c + "Off");
        }

        [Fact]
        public void Stage8PlaysToItsClear()
        {
            Begin("Stage08");
            // The cursor comes from behind the left fence of the equipment room, and the remote
            // from the book room shelf. TapItemRemoconCursor puts them together in box 1.
            Paced("GameManager EquipmentFenceLeft", "close", "EquipmentRoomFenceLeft_Close", "close", "EquipmentRoomFenceLeft_Cursor", "close", "back");
            Paced("CommonMethod CenterCorridorMove", "ToolBar OnLeft", "ToolBar OnLeft", "CommonMethod BookRoomMove");
            Paced("GameManager TapBookRoomShelf", "BookRoomDeskShelfPencilSet", "BookRoomDeskShelfBook", "BookRoomDeskShelfRemocon", "close", "back", "back");
            Paced("ItemBox1", "GameManager TapItemRemoconCursor", "close", "back", "CommonMethod LabMove", "ItemBox1");
            // This is a plain tap, not Paced, so the colour change can be checked as it plays. It
            // is in state Move and the TV's collider is off, and after a second the collider is
            // back and box 1 is empty.
            Play.Tap("GameManager", "TapRemoconUseTv");
            Assert.Equal("Move", Host.Find("テレビカラーチェンジ").GetComponent<Animator>().state);
            Assert.False(Host.Find("テレビ").GetComponent<Collider2D>().enabled);
            Play.Wait(1);
            Assert.True(Host.Find("テレビ").GetComponent<Collider2D>().enabled);
            Assert.False(Box(1).IsItem);
            Paced("ToolBar OnRight", "ToolBar OnRight", "CommonMethod EquipmentRoomMove", "GameManager TapMachineCenter", "EquipmentRoomMachinePowerOff");
            // The mistake test presses the same six buttons except for the last, Yellow in place
            // of Red.
            Colours("Blue", "Red", "Yellow", "Red", "Yellow", "Red");
            Cleared(8);
        }

        [Fact]
        public void Stage8ButtonsNeedThePowerAndAWrongSequenceStartsAgain()
        {
            Begin("Stage08");
            // Blue before the power gives the no-power text.
            Paced("GameManager TapMachineCenter", "EquipmentRoomMachineBlueOff");
            Assert.Equal("設備室のボタン電源を押してない場合", Label);
            Paced("close", "EquipmentRoomMachinePowerOff");
            Colours("Blue", "Red", "Yellow", "Red", "Yellow", "Yellow");
            Assert.Equal("テンキー入力間違い", Label);
            Paced("close");
            // The right six presses after a wrong entry still clear, so the entry starts over.
            Colours("Blue", "Red", "Yellow", "Red", "Yellow", "Red");
            Cleared(8);
        }

        [Fact]
        public void Stage8TvWithoutTheRemoteIsOnlyATv()
        {
            Begin("Stage08");
            Paced("CommonMethod CenterCorridorMove", "ToolBar OnLeft", "ToolBar OnLeft", "GameManager TapRemoconUseTv");
            Assert.Equal("テレビ", Label);
            // A null animator state shows that the colour change never played.
            Assert.Null(Host.Find("テレビカラーチェンジ").GetComponent<Animator>().state);
        }

        // ---- stage 9: box with a colour keypad, gear, meter ----

        static void Stage9Keypad()
        {
            Begin("Stage09");
            // The box comes from behind the left lid, and TapItemBoxColorKey opens its colour
            // keypad.
            Paced("GameManager TapMachineLidLeft", "EquipmentRoomMachineLidLeftBox", "close", "GameManager TapItemBoxColorKey", "close");
        }

        static void Keys(params string[] colours)
        {
            foreach (string c in colours) Paced(c + "Key_Off");
            // TapBoxOk submits whatever was entered, so even a one-key entry can be tried.
            Paced("GameManager TapBoxOk");
        }

        [Fact]
        public void Stage9PlaysToItsClear()
        {
            Stage9Keypad();
            // Yellow, Red, Yellow, Blue opens the box.
            Keys("Yellow", "Red", "Yellow", "Blue");
            Assert.Equal("正解", Label);
            Paced("close", "GameManager TapBoxInGear", "close", "back", "CommonMethod CenterCorridorMove", "ToolBar OnLeft", "ToolBar OnLeft");
            Paced("ItemBox1", "GameManager TapMeter", "GameManager TapUpMeter");
            Assert.True(Active("MeterBoxGearSt9"));
            Cleared(9);
        }

        [Fact]
        public void Stage9WrongColoursAreRejectedAndAShortEntryAfterThemToo()
        {
            Stage9Keypad();
            Keys("Red", "Red", "Yellow", "Blue");
            Assert.Equal("テンキー入力間違い", Label);
            Paced("close");
            // A single Yellow after a rejected entry is rejected too, so no key from the earlier
            // entry carries over. The open box stays hidden.
            Keys("Yellow");
            Assert.Equal("テンキー入力間違い", Label);
            Assert.False(Active("UpItemBox_Open"));
            Paced("close");
            Keys("Yellow", "Red", "Yellow", "Blue");
            Assert.Equal("正解", Label);
        }

        [Fact]
        public void Stage9MeterTakesOnlyTheGear()
        {
            Stage9Keypad();
            // The keypad was never solved, so box 1 holds no gear and the meter takes nothing.
            Paced("back", "back", "ItemBox1", "GameManager TapMeter", "GameManager TapUpMeter");
            Assert.False(Active("MeterBoxGearSt9"));
            NotCleared();
        }

        // ---- stage 10: wire, corridor grille, Z keypad, gear, meter ----

        static void Stage10Keypad()
        {
            Begin("Stage10");
            // Four right moves reach the drain and the wire. One left move returns to the grille,
            // where the wire is selected and Wire_Off then Wire_On are tapped to reach the keypad
            // box.
            Paced("ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "GameManager TapDrainRight", "GameManager TapWire", "close", "back");
            Paced("ToolBar OnLeft", "ItemBox1", "GameManager TapNCorFence", "close", "FenceNCor_Wire_Off", "close", "FenceNCor_Wire_On", "close", "GameManager TapUpBox", "close");
        }

        static void ZKeys(params int[] keys)
        {
            // Keys are named Off0 plus the digit, and TapOkKey submits. The right entry is the
            // seven keys 1, 2, 3, 5, 7, 8, 9.
            foreach (int k in keys) Paced("Off0" + k);
            Paced("GameManager TapOkKey");
        }

        [Fact]
        public void Stage10PlaysToItsClear()
        {
            Stage10Keypad();
            ZKeys(1, 2, 3, 5, 7, 8, 9);
            Assert.True(Active("ItemZBoxOpenGear"));
            Paced("ItemZBoxOpenGear", "close", "back", "ToolBar OnLeft", "ToolBar OnLeft", "ToolBar OnLeft");
            Paced("ItemBox1", "GameManager TapMeter", "GameManager TapUpMeter");
            Cleared(10);
        }

        [Fact]
        public void Stage10KeysOffTheZAreRejectedAndTheKeypadComesBack()
        {
            Stage10Keypad();
            // Adding 4 to the seven right keys is rejected.
            ZKeys(1, 2, 3, 4, 5, 7, 8, 9);
            Assert.Equal("テンキー入力間違い", Label);
            // After the rejection the pressed keys are back in their Off state.
            Assert.True(Active("Off04") && Active("Off01"));
            Assert.False(Active("ItemZBoxOpenGear"));
            Paced("close");
            ZKeys(1, 2, 3, 5, 7, 8, 9);
            Assert.True(Active("ItemZBoxOpenGear"));
        }

        [Fact]
        public void Stage10GrilleNeedsTheWireSelected()
        {
            Begin("Stage10");
            // Three right moves reach the grille room, the same room as four right moves and one
            // left. Here the wire was never taken, so Wire_Off stays and Wire_On is hidden.
            Paced("ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "GameManager TapNCorFence", "close", "FenceNCor_Wire_Off");
            Assert.True(Active("FenceNCor_Wire_Off"));
            Assert.False(Active("FenceNCor_Wire_On"));
        }

        // ---- stage 11: book, small box with a needle dial, gear, meter; light and shadow ----

        static void Stage11Dial()
        {
            Begin("Stage11");
            Paced("ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "GameManager TapBook", "close", "GameManager TapUpBook", "close");
            // The box found in the book is opened, and TapUpBookInBox shows its dial.
            Paced("ItemBookinBox", "GameManager TapUpBookInBox");
        }

        static void Turn(string needle, int times)
        {
            // Buttons are named ItemBoxOpenNeedle, plus Short, Long or Mid, plus ButtonSt11, and
            // each press gets a second.
            for (int i = 0; i < times; i++) Paced("ItemBoxOpenNeedle" + needle + "ButtonSt11");
        }

        [Fact]
        public void Stage11PlaysToItsClear()
        {
            Stage11Dial();
            Turn("Short", 2);
            Turn("Long", 3);
            // Short pressed twice and Long three times opens the box, with Mid still at state 0.
            Assert.Equal("0", State("ItemBoxOpenNeedleMidSt11Rotation"));
            Paced("ItemNCorBoxGear_St11", "close", "back", "back", "ToolBar OnLeft", "ToolBar OnLeft", "ToolBar OnLeft");
            Paced("ItemBox2", "GameManager TapMeter", "GameManager TapUpMeter");
            Cleared(11);
        }

        [Fact]
        public void Stage11DialOpensOnlyAtGreen0Red4Yellow0()
        {
            Stage11Dial();
            Turn("Mid", 1);
            // One Mid press also moves the Long needle's state to 1, so Short 2 and Long 3 no
            // longer open the box. Seven more Mid presses, eight in all, bring it to an opening
            // position.
            Assert.Equal("1", State("ItemBoxOpenNeedleLongSt11Rotation"));
            Turn("Short", 2);
            Turn("Long", 3);
            Assert.False(Active("ItemNCorBoxGear_St11"));
            Turn("Mid", 7);
            Assert.True(Active("ItemNCorBoxGear_St11"));
        }

        [Fact]
        public void Stage11MeterTakesOnlyTheGear()
        {
            Stage11Dial();
            // Box 1 is selected instead of box 2, which holds the gear in the clear test, so the
            // meter stays empty.
            Paced("back", "ItemBox1", "GameManager TapMeter", "GameManager TapUpMeter");
            Assert.False(Active("MeterBoxGearSt11"));
            NotCleared();
        }

        [Fact]
        public void Stage11LightNeedsTheBatteryAndOnlyTheLitLightClearsTheShadow()
        {
            Begin("Stage11");
            Paced("GameManager TapEuqipmentBox", "close", "ItemBox_Open_Light", "close", "back", "ItemBox_Open_Battery", "close", "back", "back");
            Paced("ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "ItemBox1", "GameManager TapNCorFenceRight", "close", "FenceNCor_Right", "close");
            // The light without the battery leaves the shadow, and box 1 still holds
            // item_st11_light.
            Paced("FenceNCor_Right_Back_Shadow", "GameManager TapLightSwitch");
            Assert.True(Active("FenceNCor_Right_Back_Shadow"));
            Assert.Equal("item_st11_light", Box(1).ItemName);
            // The battery from box 2 goes into the light and the switch is pressed, which turns
            // box 1 into item_st11_light_on.
            Paced("back", "ItemBox2", "GameManager TapLightInBattery", "close", "GameManager TapLightSwitch", "back", "ItemBox1");
            Assert.Equal("item_st11_light_on", Box(1).ItemName);
            Paced("GameManager TapNCorFenceRight", "close", "FenceNCor_Right", "close", "FenceNCor_Right_Back_Shadow");
            // Only the lit light, selected at the fence, clears the shadow.
            Assert.False(Active("FenceNCor_Right_Back_Shadow"));
        }
    }
}
