// Stage 13: the book room's box (mouse and remote inside) and light, the equipment room's left grille with the mouse,
// the remote (its up and down keys) and the key behind it, and the close-ups of the box, the light and the items.
// The bedroom door in the normal corridor is `tap GameManager NcorSleepRoomDoor`.
using UnityEngine;

namespace Player.Scenes
{
    public static class Stage13
    {
        public static void Build()
        {
            Stage.Build<GameManager13>(s =>
            {
                GameManager13 gm = (GameManager13)s.Manager;
                TapMessage.On(s.StageObj<BoxCollider2D>("書籍部屋", "St13BoxOnMouse").gameObject, gm, "TapBookRoomBox");
                TapMessage.On(s.StageObj<BoxCollider2D>("書籍部屋", "St13BoxOnRemocon").gameObject, gm, "TapBookRoomBox");
                TapMessage.On(s.StageObj<BoxCollider2D>("書籍部屋", "St12ライト").gameObject, gm, "TapBookRoomLight");
                TapMessage.On(s.StageObj<BoxCollider2D>("書籍部屋", "St13以降ライト").gameObject, gm, "TapBookRoomLight");
                s.UpObj("ItemBox_Open", "ItemBox_Open_Mouse", true, "TapUpBoxMouse");
                s.UpObj("ItemBox_Open", "ItemBox_Open_Remocon", true, "TapUpBoxRemocon");
                s.UpObj("ItemLightOn", "ItemLightOnBattery", true, "TapUpLight");
                s.Up("ItemLightOff");
                s.Up("ItemBattery");
                s.UpObj("ItemRemocon", "ItemRemoconBattery", true, "RemoconInBattery");
                s.Up("ItemMouse");
                s.Up("ItemKey");
                const string fence = "EquipmentRoomFenceLeft_St13";
                s.UpObj(fence, "EquipmentRoomFenceLeft_Close", true, "TapUpEquipmentFenceLeft");
                s.UpObj(fence, "EquipmentRoomFenceLeft_Mask", false, "MouseStandBy");
                GameObject remocon = s.UpObj(fence, "EquipmentRoomFenceLeft_Remocon", false);
                TapMessage.On(Player.Build.Button("RemoconUpKey", remocon), gm, "RemoconUpKey");
                TapMessage.On(Player.Build.Button("RemoconDownKey", remocon), gm, "RemoconDownKey");
                foreach (string name in new[] { "EquipmentRoomFenceLeft_Mouse", "EquipmentRoomFenceLeft_MouseBack" })
                {
                    GameObject mouse = s.UpObj(fence, name, false);
                    mouse.AddComponent<TweenAlpha>().enabled = false;
                    mouse.AddComponent<TweenPosition>().enabled = false;
                }
                s.UpObj(fence, "EquipmentRoomFenceLeft_MouseKey", false, "TapMouseKey");
            });
        }
    }
}
