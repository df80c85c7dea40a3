// Stage 25 (the last stage, the entrance): the two-sided memo behind the right wall, the bedroom shelf's right drawer
// (books, hole, the box with its keypad and the square power button), the book room's desk drawer with the remote, the
// lab's TV goal screen, the underground corridor's carpet (locks, the exit key, the true end's memo), and for the true end
// the book room's lever, shutter and watering can (its collider off until it has fallen).
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage25
    {
        static readonly string[] Keys = { "Off01", "Off02", "Off03", "Off04", "Off05", "Off06", "Off07", "Off08", "Off09", "Off米", "Off0", "Off#" };
        static readonly string[] Methods = { "Tenkey1", "Tenkey2", "Tenkey3", "Tenkey4", "Tenkey5", "Tenkey6", "Tenkey7", "Tenkey8", "Tenkey9", "TenkeyKome", "Tenkey0", "TenkeySharp" };

        public static void Build()
        {
            Stage.Build<GameManager25>(s =>
            {
                var gm = (GameManager25)s.Manager;
                s.StageObj("玄関", "St25Memo");
                s.StageObj("地下研究室", "テレビゴール画面", false);
                s.StageObj("地下研究室", "テレビゴールマーク", false);

                // The true end's objects in the book room, with the tweens' On Finished bindings.
                TweenRotation lever = s.StageObj<TweenRotation>("書籍部屋", "レバー");
                lever.SetOnFinished(() => { if (lever.tweenFactor >= 1f) gm.LeverTweenEnd(); });   // the pull, not the swing back
                s.StageObj<Shatter>("書籍部屋", "シャッター").shatterObjOpen.SetOnFinished(gm.ShatterTweenEnd);
                GameObject can = s.StageObj("書籍部屋", "ジョウロ");
                can.AddComponent<TweenPosition>().enabled = false;
                can.GetComponent<TweenPosition>().SetOnFinished(gm.WateringCanTweenEnd);
                can.AddComponent<BoxCollider2D>().enabled = false;
                TapMessage.On(can, gm, "TapWateringCan");

                s.UpObj("EntranceRightWallDoorSt25", "EntranceRightWallInMemoSt25", true, "TapUpMemo");
                s.UpObj("EntranceRightWallDoorSt25", "EntranceRightWallInMemo2St25");
                s.UpObj("ItemMemoSt25", "ItemMemoSt25", true, "TapMemoChange");
                s.UpObj("ItemMemoSt25", "ItemMemo2sSt25", false, "TapMemoChange");

                s.UpObj("SleepRoomShelfSt25", "寝室_棚_右引き出し", true, "TapShelfRightDoor");
                GameObject drawer = s.UpObj("SleepRoomShelfSt25", "寝室_棚_右引き出しOpen", false);
                Child(drawer, "寝室_棚_右引き出しInBooks", gm, "TapShelfBooks");
                Child(drawer, "寝室_棚_右引き出しHole", gm, "TapHole");
                Child(s.UpObj("SleepRoomShelfSt25", "寝室_棚_右引き出しOpenInOpen", false), "寝室_棚_右引き出しBox", gm, "TapBox");
                s.UpObj("ItemBoxCloseSt25", "BoxSt25", true, "TapUpBox");
                for (int i = 0; i < Keys.Length; i++) s.UpObj("BoxTenkeySt25", Keys[i], true, Methods[i]);
                s.UpObj("BoxTenkeySt25", "OkButton", true, "TapOk");
                s.UpObj("ItemBoxOpenSt25", "ItemBRemoconPowerSt25", true, "TapPowerButton");
                s.UpObj("ItemRemoConPowSt25", "PowerButtonSt25", true, "TapPowerButtonPlusRemocon");

                s.UpObj("BookRoomDeskShelf_St25", "BookRoomDeskShelfRemocon", true, "TapRemocon");
                s.UpObj("ItemRemoconBeforeSt25", "RemoconSt25", true, "TapRemoconPlusPowerButton");
                s.Up("ItemRemoConSt25");

                s.UpObj("CorridorCarpet_St25", "CorridorCarpetSt25", true, "TapUpUCorLeft");
                foreach (string key in new[] { "CorridorCarpetKey3", "CorridorCarpetKey4" }) s.UpObj("CorridorCarpet_St25", key);
                foreach (string key in new[] { "CorridorCarpetKey1", "CorridorCarpetKey2" }) s.UpObj("CorridorCarpet_St25", key, false);
                s.UpObj("CorridorCarpetOpen_St25", "CorridorCarpetGoalKey", false, "TapGoalKey");
                s.UpObj("CorridorCarpetOpen_St25", "CorridorCarpetHappyEndMemo", false, "TapTrueEndMemo");
                s.Up("ItemGoalKeySt25");
                s.Up("ItemTrueEndMemo");
                s.Up("ItemWateringCan");
            });
        }

        /// <summary>A button inside an object of a close-up that sends the method to the manager.</summary>
        static void Child(GameObject parent, string name, BaseGameManager gm, string method)
        {
            TapMessage.On(Button(name, parent), gm, method);
        }
    }
}
