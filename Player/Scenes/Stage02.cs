// Stage 2 (a key that opens at once): the wall with its wallpaper (torn it shows the coin), the meter's lid (opened
// with the coin, the key is inside), and the door.
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage02
    {
        public static void Build()
        {
            Stage.Build<GameManager02>(s =>
            {
                Wall wall = s.StageObj<Wall>("地下研究室", "壁");
                wall.wallOn = Obj("壁紙", wall.gameObject);
                wall.wallOff = Obj("壁紙_破れ", wall.gameObject, false);
                s.StageObj("地下研究室", "メーター蓋");
                s.UpObj("WallBefore", "WallPaper", true, "TapUpWall");
                s.UpObj("WallAfter", "WallCoin", false, "TapCoin");
                s.Up("ItemCoin");
                s.UpObj("MeterBox", "MeterBoxLid", true, "TapMeterBox");
                s.UpObj("MeterBoxOpen", "MeterBoxKey", false, "TapKey");
                s.Up("ItemKey");
            });
        }
    }
}
