// Stage 19: the book room's swinging painting (it stops, falls, and only then can be tapped), its back with the coin,
// the living room's right vent with four screws and the memo behind it, and the entrance box's keypad (Off01 … Off09).
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage19
    {
        public static void Build()
        {
            Stage.Build<GameManager19>(s =>
            {
                GameObject paint = s.StageObj("書籍部屋", "絵画");
                paint.AddComponent<TweenRotation>();
                paint.AddComponent<TweenPosition>().enabled = false;
                paint.AddComponent<BoxCollider2D>().enabled = false;
                TapMessage.On(paint, s.Manager, "TapPaintObj");

                s.Up("BoxSt19");
                for (int i = 1; i <= 9; i++) s.UpObj("AlphaTenkeySt19", "Off0" + i, true, "Tap" + i + "Key");
                s.Up("Box_OpenSt19");
                s.Up("PaintingTableSt19");
                s.UpObj("PaintingBackSt19", "PaintingBackSt19Coin", true, "TapCoin");
                s.Up("ItemCoin");
                foreach (string screw in new[] { "LeftTop", "LeftUnder", "RightTop", "RightUnder" })
                    s.UpObj("LivingFenceRightSt19", "LivingFenceRight_Screw" + screw, true, "TapFenceScrew" + screw);
                s.UpObj("LivingFenceRightSt19", "LivingFenceRight_CloseSt19", true, "TapUpFenceRight");
                s.UpObj("LivingFenceRightSt19", "LivingFenceRight_ItemMemo", false, "TapUpMemo");
                s.Up("ItemMemoSt19");
            });
        }
    }
}
