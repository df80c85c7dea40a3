// Stage 9: the left machine lid's close-up with the toy dog (its radar-eye animation) and the locked box, the box's
// colour keypad, the box open with the gear, the meter with its gear slot, the left vent and diary 4 (hidden unless
// not yet collected).
using UnityEngine;

namespace Player.Scenes
{
    public static class Stage09
    {
        public static void Build()
        {
            Stage.Build<GameManager09>(s =>
            {
                s.StageObj("設備室", "コレクション日記4", false);
                s.UpObj("EquipmentRoomFenceLeft", "EquipmentRoomFenceLeft_Close", true, "TapUpFenceLeft");
                s.UpObj("EquipmentRoomMachineLidLeft", "EquipmentRoomMachineLidLeftDog", true, "TapDog");
                s.UpObj("EquipmentRoomMachineLidLeft", "EquipmentRoomMachineLidLeftBox", true, "TapBox");
                s.UpObj("ItemDog", "up_st9_dog_radar1", false).Add<Animator>().gameObject.Add<AddEventDelegate>();
                s.UpObj("ColorKey", "RedKey_Off", true, "TapRedKey");
                s.UpObj("ColorKey", "BlueKey_Off", true, "TapBlueKey");
                s.UpObj("ColorKey", "YellowKey_Off", true, "TapYellowKey");
                s.UpObj("ColorKey", "GreenKey_Off", true, "TapGreenKey");
                s.UpObj("MeterBoxOpenSt9", "MeterBoxGearSt9", false);
                foreach (string up in new[] { "EquipmentRoomMachineLidRight_St9", "ItemBox_Close", "ItemBox_Open", "ItemGear", "FenceLeftWall", "FenceRightWall", "CollectionDiary1" })
                    s.Up(up);
            });
        }
    }
}
