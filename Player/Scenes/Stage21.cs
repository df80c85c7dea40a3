// Stage 21: the entrance's coin, the right carpet's grille (two screws; the stick and the screw under it), the stick's
// three close-ups, the bedroom clock and the valve it knocks down (a tween; when it ends the valve can be tapped),
// and the washroom pipe with the fitted valve.
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage21
    {
        public static void Build()
        {
            Stage.Build<GameManager21>(s =>
            {
                s.StageObj("玄関", "コインSt21");
                s.StageObj("寝室", "寝室_時計");
                GameObject valve = s.StageObj("寝室", "St21バルブ");
                TweenPosition tween = valve.AddComponent<TweenPosition>();
                tween.enabled = false;
                tween.onFinished.Add(new EventDelegate(((GameManager21)s.Manager).ValveTweenEnd));
                valve.AddComponent<BoxCollider2D>().enabled = false;
                TapMessage.On(valve, s.Manager, "TapValve");

                s.Up("ItemCoin");
                s.Up("EntranceWallRight");
                s.UpObj("EntranceCarpetCloseRightSt21", "EntranceCarpetRightScrewObjTop");
                s.UpObj("EntranceCarpetCloseRightSt21", "EntranceCarpetRightScrewObjBottom");
                s.UpObj("EntranceCarpetOpenRightSt21", "EntranceCarpetRightStickItem", true, "TapStick");
                s.UpObj("EntranceCarpetOpenRightSt21", "EntranceCarpetRightScrewItem", true, "TapScrew");
                s.Up("ItemStickBefore");
                s.Up("ItemScrew");
                s.UpObj("ItemStickMidstream", "ItemStickAfterScrew", false);
                s.Up("ItemStickAfter");
                s.Up("ItemValve");
                s.UpObj("WashRoomPipeSt21", "WashRoomPipeValve", false);
            });
        }
    }
}
