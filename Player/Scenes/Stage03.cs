// Stage 3 (the meter that will not swing full): the ruler in the book room's trash box, the desk drawer, and the
// meter's close-up with its needle (animated; the clip's end calls back), gauge and left/right keys.
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage03
    {
        public static void Build()
        {
            Stage.Build<GameManager03>(s =>
            {
                s.UpObj("BookRoomTrashBox_St3", "書籍_アイテム_定規", false, "TapRuler");
                s.Up("ItemRuler");
                s.Up("BookRoomDeskShelf_St3");
                GameObject needle = s.UpObj("MeterBoxOpenSt3", "MeterBoxNeedleSt3");
                needle.AddComponent<Animator>();
                needle.AddComponent<AddEventDelegate>();
                s.UpObj("MeterBoxOpenSt3", "MeterBoxGauge").AddComponent<UI2DSprite>();
                s.UpObj("MeterBoxOpenSt3", "MeterBoxLeftKeySt3", true, "TapMeterLeftButton");
                s.UpObj("MeterBoxOpenSt3", "MeterBoxRightKeySt3", true, "TapMeterRightButton");
                s.Up("LabWiringBoard_St1");
            });
        }
    }
}
