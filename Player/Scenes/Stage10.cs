// Stage 10: the wire behind the washroom's right drain, the normal corridor's right grille close-up (wire off / on),
// the box's 3x3 keypad, the box open with the gear, the meter with its gear slot, and the stage-9 close-up objects
// the manager still looks up.
namespace Player.Scenes
{
    public static class Stage10
    {
        public static void Build()
        {
            Stage.Build<GameManager10>(s =>
            {
                s.StageObj("洗面所", "アイテム針金", false);
                s.UpObj("EquipmentRoomFenceLeft", "EquipmentRoomFenceLeft_Close", true, "TapUpFenceLeft");
                s.UpObj("EquipmentRoomMachineLidLeft", "EquipmentRoomMachineLidLeftDog");
                s.UpObj("EquipmentRoomMachineLidLeft", "EquipmentRoomMachineLidLeftBox");
                s.UpObj("FenceNCor_Right_St10", "FenceNCor_Wire_Off", true, "TapUpNCorFence");
                s.UpObj("FenceNCor_Right_St10", "FenceNCor_Wire_On", false, "TapNCorBox");
                for (int i = 1; i <= 9; i++) s.UpObj("ZTenkey", "Off0" + i, true, "Tap" + i + "Key");
                s.UpObj("ItemZBoxOpen", "ItemZBoxOpenGear", true, "TapGear");
                s.UpObj("MeterBoxOpenSt10", "MeterBoxGearSt10", false);
                foreach (string up in new[] { "ItemWire", "ItemZBox", "ItemGear" })
                    s.Up(up);
            });
        }
    }
}
