// Stage 6 (the handle, right 4, left 3, right 4): the spray and the cloth in the corridor (sprayed together), the
// dirty wall wiped with the sprayed cloth, the centre vent with the diary, and the handle's close-up with its
// arrows (the turn is animated; the clip's end calls back).
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage06
    {
        public static void Build()
        {
            Stage.Build<GameManager06>(s =>
            {
                s.StageObj("地下廊下", "スプレー");
                s.StageObj("地下廊下", "タオル");
                s.StageObj("地下廊下", "壁汚れ");
                s.UpObj("ItemSpray", "Spray", true, "TapSprayCloth");
                s.UpObj("ItemCloth", "Cloth", true, "TapClothSpray");
                s.Up("ItemClothOnSpray");
                s.UpObj("Wall", "WallDirt", true, "TapDirt");
                s.UpObj("FenceCenterWall", "CenterFenceObj", true, "UpCenterFence");
                s.UpObj("FenceCenterWall", "CenterDevDiary1Collection", false, "TapDevDiary");
                s.Up("CollectionDiary1");
                GameObject hundle = s.UpObj("Hundle", "HundleObj");
                hundle.AddComponent<Animator>();
                hundle.AddComponent<AddEventDelegate>();
                s.UpObj("Hundle", "HundleButtonLeft", true, "TapHundleButtonLeft");
                s.UpObj("Hundle", "HundleButtonRight", true, "TapHundleButtonRight");
            });
        }
    }
}
