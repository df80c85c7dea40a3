// Stages 7-11 played to their clear through the host's scene builders and taps, then the mistake branches they rest on.
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class Stages07To11Tests
    {
        /// <summary>The stage up to the end of its opening text.</summary>
        static void Begin(string stage)
        {
            Play.Start(stage);
            Play.Wait(3);
            Do("close");
        }

        /// <summary>Taps in turn, each "OBJECT [METHOD]", "close" (the text window) or "back" (the top close-up's close
        /// button), with time after each for the text to run and a clip to end.</summary>
        static void Do(params string[] steps)
        {
            foreach (string step in steps)
            {
                string[] p = step.Split(' ');
                if (step == "close") Play.Tap("TextWindow", "OnTextWindowClose");
                else if (step == "back") Play.Tap("UpScreenGroup", "OnUpScreenClose");
                else Play.Tap(p[0], p.Length > 1 ? p[1] : "OnClick");
                Play.Wait(1f);
            }
        }

        static string Label { get { return TextWindow.Instance.TextLabel; } }

        static bool Active(string name) { return Host.Find(name) != null && Host.Find(name).activeInHierarchy; }

        static ItemBox Box(int n)
        {
            return Engine.Roots().SelectMany(r => r.GetComponentsInChildren<ItemBox>(true)).First(b => b.name == "ItemBox" + n);
        }

        static string State(string name) { return UpScreenGroup.GetUpObject(name).GetComponent<Animator>().state; }

        static void Cleared(int stage)
        {
            Assert.Equal("ステージクリア", Label);
            Do("close");
            Assert.True(Active("ClearPanel"));
            Assert.Equal(1, PlayerPrefs.GetInt("ステージ" + stage + "_クリア", 0));
            Assert.Equal(1, PlayerPrefs.GetInt("ステージ" + (stage + 1) + "_解放", 0));
            Assert.Empty(Engine.Errors);
        }

        static void NotCleared()
        {
            Assert.NotEqual("ステージクリア", Label);
            Assert.False(Active("ClearPanel"));
            Assert.Equal(0, PlayerPrefs.GetInt("ステージ" + (SceneManager.NowSceneID + 1) + "_クリア", 0));
        }

        // ---- stage 7: stick, drain grate, rusty key, file, fence lock ----

        /// <summary>Stage 7 with the bent stick (or, unbent, the straight one) and the rusty key in the centre corridor.</summary>
        static void Stage7Key(bool bend = true)
        {
            Begin("Stage07");
            Do("GameManager TapStick", "close");
            if (bend) Do("GameManager TapUpStick", "close");
            Do("back", "CommonMethod CenterCorridorMove", "ItemBox1", "GameManager TapFloorFence");
        }

        [Fact]
        public void Stage7PlaysToItsClear()
        {
            Stage7Key();
            Assert.True(Active("アイテム錆びた鍵"));
            Assert.False(Active("柵"));
            Do("GameManager TapFloorFenceAfter", "close", "back", "ToolBar OnLeft", "ToolBar OnLeft", "CommonMethod BookRoomMove");
            Do("GameManager TapDustBox", "close", "書籍_アイテム_St7伏線", "close", "back", "back");
            Do("ItemBox2", "GameManager TapRustyKey", "close", "back", "ItemBox1");
            Do("CommonMethod LabMove", "ToolBar OnRight", "ToolBar OnRight", "CommonMethod EquipmentRoomMove");
            Do("GameManager TapEquipmentRoomFence", "GameManager TapUpEquipmentFence");
            Cleared(7);
        }

        [Fact]
        public void Stage7StraightStickDoesNotLiftTheGrateAndRustyKeyDoesNotOpenTheFence()
        {
            Stage7Key(bend: false);
            Assert.Equal("開かない排水溝", Label);
            Assert.True(Active("柵"));
            Do("close", "ItemBox1", "GameManager TapUpStick", "close", "back", "ItemBox1", "GameManager TapFloorFence");
            Do("GameManager TapFloorFenceAfter", "close", "back", "ItemBox1", "GameManager TapUpEquipmentFence");
            NotCleared();
        }

        // ---- stage 8: cursor, remote, TV hint, machine colour buttons ----

        static void Stage8Machine()
        {
            Begin("Stage08");
            Do("GameManager TapMachineCenter", "EquipmentRoomMachinePowerOff");
        }

        static void Colours(params string[] colours)
        {
            foreach (string c in colours) Do("EquipmentRoomMachine" + c + "Off");
        }

        [Fact]
        public void Stage8PlaysToItsClear()
        {
            Begin("Stage08");
            Do("GameManager EquipmentFenceLeft", "close", "EquipmentRoomFenceLeft_Close", "close", "EquipmentRoomFenceLeft_Cursor", "close", "back");
            Do("CommonMethod CenterCorridorMove", "ToolBar OnLeft", "ToolBar OnLeft", "CommonMethod BookRoomMove");
            Do("GameManager TapBookRoomShelf", "BookRoomDeskShelfPencilSet", "BookRoomDeskShelfBook", "BookRoomDeskShelfRemocon", "close", "back", "back");
            Do("ItemBox1", "GameManager TapItemRemoconCursor", "close", "back", "CommonMethod LabMove", "ItemBox1");
            Play.Tap("GameManager", "TapRemoconUseTv");
            Assert.Equal("Move", Host.Find("テレビカラーチェンジ").GetComponent<Animator>().state);
            Assert.False(Host.Find("テレビ").GetComponent<Collider2D>().enabled);
            Play.Wait(1);
            Assert.True(Host.Find("テレビ").GetComponent<Collider2D>().enabled);
            Assert.False(Box(1).IsItem);
            Do("ToolBar OnRight", "ToolBar OnRight", "CommonMethod EquipmentRoomMove", "GameManager TapMachineCenter", "EquipmentRoomMachinePowerOff");
            Colours("Blue", "Red", "Yellow", "Red", "Yellow", "Red");
            Cleared(8);
        }

        [Fact]
        public void Stage8ButtonsNeedThePowerAndAWrongSequenceStartsAgain()
        {
            Begin("Stage08");
            Do("GameManager TapMachineCenter", "EquipmentRoomMachineBlueOff");
            Assert.Equal("設備室のボタン電源を押してない場合", Label);
            Do("close", "EquipmentRoomMachinePowerOff");
            Colours("Blue", "Red", "Yellow", "Red", "Yellow", "Yellow");
            Assert.Equal("テンキー入力間違い", Label);
            Do("close");
            Colours("Blue", "Red", "Yellow", "Red", "Yellow", "Red");
            Cleared(8);
        }

        [Fact]
        public void Stage8TvWithoutTheRemoteIsOnlyATv()
        {
            Begin("Stage08");
            Do("CommonMethod CenterCorridorMove", "ToolBar OnLeft", "ToolBar OnLeft", "GameManager TapRemoconUseTv");
            Assert.Equal("テレビ", Label);
            Assert.Null(Host.Find("テレビカラーチェンジ").GetComponent<Animator>().state);
        }

        // ---- stage 9: box with a colour keypad, gear, meter ----

        static void Stage9Keypad()
        {
            Begin("Stage09");
            Do("GameManager TapMachineLidLeft", "EquipmentRoomMachineLidLeftBox", "close", "GameManager TapItemBoxColorKey", "close");
        }

        static void Keys(params string[] colours)
        {
            foreach (string c in colours) Do(c + "Key_Off");
            Do("GameManager TapBoxOk");
        }

        [Fact]
        public void Stage9PlaysToItsClear()
        {
            Stage9Keypad();
            Keys("Yellow", "Red", "Yellow", "Blue");
            Assert.Equal("正解", Label);
            Do("close", "GameManager TapBoxInGear", "close", "back", "CommonMethod CenterCorridorMove", "ToolBar OnLeft", "ToolBar OnLeft");
            Do("ItemBox1", "GameManager TapMeter", "GameManager TapUpMeter");
            Assert.True(Active("MeterBoxGearSt9"));
            Cleared(9);
        }

        [Fact]
        public void Stage9WrongColoursAreRejectedAndAShortEntryAfterThemToo()
        {
            Stage9Keypad();
            Keys("Red", "Red", "Yellow", "Blue");
            Assert.Equal("テンキー入力間違い", Label);
            Do("close");
            Keys("Yellow");
            Assert.Equal("テンキー入力間違い", Label);
            Assert.False(Active("UpItemBox_Open"));
            Do("close");
            Keys("Yellow", "Red", "Yellow", "Blue");
            Assert.Equal("正解", Label);
        }

        [Fact]
        public void Stage9MeterTakesOnlyTheGear()
        {
            Stage9Keypad();
            Do("back", "back", "ItemBox1", "GameManager TapMeter", "GameManager TapUpMeter");
            Assert.False(Active("MeterBoxGearSt9"));
            NotCleared();
        }

        // ---- stage 10: wire, corridor grille, Z keypad, gear, meter ----

        static void Stage10Keypad()
        {
            Begin("Stage10");
            Do("ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "GameManager TapDrainRight", "GameManager TapWire", "close", "back");
            Do("ToolBar OnLeft", "ItemBox1", "GameManager TapNCorFence", "close", "FenceNCor_Wire_Off", "close", "FenceNCor_Wire_On", "close", "GameManager TapUpBox", "close");
        }

        static void ZKeys(params int[] keys)
        {
            foreach (int k in keys) Do("Off0" + k);
            Do("GameManager TapOkKey");
        }

        [Fact]
        public void Stage10PlaysToItsClear()
        {
            Stage10Keypad();
            ZKeys(1, 2, 3, 5, 7, 8, 9);
            Assert.True(Active("ItemZBoxOpenGear"));
            Do("ItemZBoxOpenGear", "close", "back", "ToolBar OnLeft", "ToolBar OnLeft", "ToolBar OnLeft");
            Do("ItemBox1", "GameManager TapMeter", "GameManager TapUpMeter");
            Cleared(10);
        }

        [Fact]
        public void Stage10KeysOffTheZAreRejectedAndTheKeypadComesBack()
        {
            Stage10Keypad();
            ZKeys(1, 2, 3, 4, 5, 7, 8, 9);
            Assert.Equal("テンキー入力間違い", Label);
            Assert.True(Active("Off04") && Active("Off01"));
            Assert.False(Active("ItemZBoxOpenGear"));
            Do("close");
            ZKeys(1, 2, 3, 5, 7, 8, 9);
            Assert.True(Active("ItemZBoxOpenGear"));
        }

        [Fact]
        public void Stage10GrilleNeedsTheWireSelected()
        {
            Begin("Stage10");
            Do("ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "GameManager TapNCorFence", "close", "FenceNCor_Wire_Off");
            Assert.True(Active("FenceNCor_Wire_Off"));
            Assert.False(Active("FenceNCor_Wire_On"));
        }

        // ---- stage 11: book, small box with a needle dial, gear, meter; light and shadow ----

        static void Stage11Dial()
        {
            Begin("Stage11");
            Do("ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "GameManager TapBook", "close", "GameManager TapUpBook", "close");
            Do("ItemBookinBox", "GameManager TapUpBookInBox");
        }

        static void Turn(string needle, int times)
        {
            for (int i = 0; i < times; i++) Do("ItemBoxOpenNeedle" + needle + "ButtonSt11");
        }

        [Fact]
        public void Stage11PlaysToItsClear()
        {
            Stage11Dial();
            Turn("Short", 2);
            Turn("Long", 3);
            Assert.Equal("0", State("ItemBoxOpenNeedleLongSt11Rotation"));
            Do("ItemNCorBoxGear_St11", "close", "back", "back", "ToolBar OnLeft", "ToolBar OnLeft", "ToolBar OnLeft");
            Do("ItemBox2", "GameManager TapMeter", "GameManager TapUpMeter");
            Cleared(11);
        }

        [Fact]
        public void Stage11DialOpensOnlyAtGreen0Red4Yellow0()
        {
            Stage11Dial();
            Turn("Mid", 1);
            Assert.Equal("1", State("ItemBoxOpenNeedleMidSt11Rotation"));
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
            Do("back", "ItemBox1", "GameManager TapMeter", "GameManager TapUpMeter");
            Assert.False(Active("MeterBoxGearSt11"));
            NotCleared();
        }

        [Fact]
        public void Stage11LightNeedsTheBatteryAndOnlyTheLitLightClearsTheShadow()
        {
            Begin("Stage11");
            Do("GameManager TapEuqipmentBox", "close", "ItemBox_Open_Light", "close", "back", "ItemBox_Open_Battery", "close", "back", "back");
            Do("ToolBar OnRight", "ToolBar OnRight", "ToolBar OnRight", "ItemBox1", "GameManager TapNCorFenceRight", "close", "FenceNCor_Right", "close");
            Do("FenceNCor_Right_Back_Shadow", "GameManager TapLightSwitch");
            Assert.True(Active("FenceNCor_Right_Back_Shadow"));
            Assert.Equal("item_st11_light", Box(1).ItemName);
            Do("back", "ItemBox2", "GameManager TapLightInBattery", "close", "GameManager TapLightSwitch", "back", "ItemBox1");
            Assert.Equal("item_st11_light_on", Box(1).ItemName);
            Do("GameManager TapNCorFenceRight", "close", "FenceNCor_Right", "close", "FenceNCor_Right_Back_Shadow");
            Assert.False(Active("FenceNCor_Right_Back_Shadow"));
        }
    }
}
