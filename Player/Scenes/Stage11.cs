// Stage 11: the equipment box with the light and the battery, the normal corridor's book (with the small box and
// diary 5 inside) and right grille (with the shadow behind), the small box's three-needle dial, the box open with the
// gear, and the meter with its gear slot.
using UnityEngine;

namespace Player.Scenes
{
    public static class Stage11
    {
        public static void Build()
        {
            Stage.Build<GameManager11>(s =>
            {
                s.StageObj("通常廊下", "通常廊下_St11本");
                s.UpObj("ItemEquipmentBox_Open_St11", "ItemBox_Open_Light", true, "TapLight");
                s.UpObj("ItemEquipmentBox_Open_St11", "ItemBox_Open_Battery", true, "TapBattery");
                s.UpObj("FenceNCor_Right_St11", "FenceNCor_Right", true, "TapUpNCorFenceRight");
                s.UpObj("FenceNCor_Right_St11", "FenceNCor_Right_Back_Shadow", false, "TapUpShadow");
                s.UpObj("ItemBookOpen", "ItemBookinBox", true, "TapBookInBox");
                s.UpObj("ItemBookOpen", "DevDiary5", false, "TapDiary");
                s.UpObj("ItemBoxOpenSt11", "ItemBoxOpenNeedleMidButtonSt11", true, "TapGreenButton");
                s.UpObj("ItemBoxOpenSt11", "ItemBoxOpenNeedleShortButtonSt11", true, "TapRedButton");
                s.UpObj("ItemBoxOpenSt11", "ItemBoxOpenNeedleLongButtonSt11", true, "TapYellowButton");
                foreach (string needle in new[] { "Mid", "Short", "Long" })
                    s.UpObj("ItemBoxOpenSt11", "ItemBoxOpenNeedle" + needle + "St11Rotation").Add<Animator>().gameObject.Add<AddEventDelegate>();
                s.UpObj("ItemNCorBoxOpen_St11", "ItemNCorBoxGear_St11", true, "TapNCorBoxInGear");
                s.UpObj("MeterBoxOpenSt11", "MeterBoxGearSt11", false);
                foreach (string up in new[] { "ItemBattery", "ItemLightOff", "ItemLightOn", "ItemBookClose", "ItemBoxClose", "ItemGear", "CollectionDiary1" })
                    s.Up(up);
            });
        }
    }
}
