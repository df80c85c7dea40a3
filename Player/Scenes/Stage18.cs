// Stage 18: the living room's left vent (its cover, the memo and the photo behind it), the bedroom's torn wallpaper,
// and the living-room clock with its three buttons and three needles (Animator with AddEventDelegate: the end of
// each needle's move calls back NeedleAnimaEnd).
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage18
    {
        public static void Build()
        {
            Stage.Build<GameManager18>(s =>
            {
                s.StageObj("寝室", "St18WallOpenAfter", false);

                s.UpObj("LivingFenceLeftSt18", "LivingFenceLeft_CloseSt18", true, "TapUpFenceLeft");
                s.UpObj("LivingFenceLeftSt18", "LivingFenceLeft_ItemMemo", false, "TapUpMemoInVent");
                s.UpObj("LivingFenceLeftSt18", "LivingFenceLeft_ItemPhoto", false, "TapUpPhotoInVent");
                s.Up("ItemMemoSt18");
                s.Up("ItemPhotoSt18");
                s.Up("SleepRoomPipeWallSt18");
                s.Up("SleepRoomPipeWall_OpenSt18");

                foreach (string colour in new[] { "Red", "Green", "Blue" })
                {
                    s.UpObj("LivingClockSt18", "LivingClockButton" + colour, true, "TapUpCock" + colour + "Button");
                    GameObject needle = s.UpObj("LivingClockSt18", "LivingClockNeedle" + colour + "Rotation");
                    needle.AddComponent<Animator>();
                    needle.AddComponent<AddEventDelegate>();
                }
            });
        }
    }
}
