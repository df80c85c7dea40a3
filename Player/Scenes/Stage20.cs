// Stage 20: the living room's book (its page turn and the memo half in it), the bedroom shelf's right drawer (the
// books, the other memo half and the telescope in it), the complete memo, and the entrance box's keypad (Off01 … Off09).
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage20
    {
        public static void Build()
        {
            Stage.Build<GameManager20>(s =>
            {
                s.StageObj("リビング", "St20本");

                s.UpObj("ItemBookSt20", "ItemBookPage2St20", false);
                s.UpObj("ItemBookSt20", "ItemBookPage2St20After", false);
                s.UpObj("ItemBookSt20", "ItemBookPage2LeftSt20", false);
                s.UpObj("ItemBookSt20", "ItemBookPage2RightSt20", false, "TapBookInMemo");
                s.Up("ItemMemoSt20");

                GameObject drawer = s.UpObj("SleepRoomShelfSt20", "寝室_棚_右引き出しOpen", false);
                In(s, drawer, "寝室_棚_右引き出しInMemo", "TapUpShelfMemo");
                In(s, drawer, "寝室_棚_右引き出しInBooks", "TapUpBooks");
                In(s, drawer, "コレクション望遠鏡", "TapTelescope");
                s.Up("ItemMemoRightSt20");
                s.Up("CollectionTelescope");
                s.Up("ItemMemoDoubleSt20");
                s.Up("LabWiringBoard_St20_Open");
                s.Up("BoxSt20");
                for (int i = 1; i <= 9; i++) s.UpObj("BoxTenkeySt20", "Off0" + i, true, "Tap" + i + "Key");
                s.Up("BoxOpenSt20");
            });
        }

        /// <summary>A button inside another close-up object that sends the method to the manager.</summary>
        static void In(StageScene s, GameObject parent, string name, string tap)
        {
            TapMessage.On(Button(name, parent), s.Manager, tap);
        }
    }
}
