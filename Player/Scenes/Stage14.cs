// Stage 14: the spanner on the bedroom's upper shelf, the figure box (two screws, its lid, the open box's button
// and the figure's arms), the ceiling switch in the equipment room and the machine's three buttons (a tap is a
// press and a release: NGUI's OnPress down and up). The shelf, the figure box and the machine are
// `tap GameManager TapOnShelf|TapFigureBox|TapEquipmentMachine`.
using UnityEngine;

namespace Player.Scenes
{
    public static class Stage14
    {
        public static void Build()
        {
            Stage.Build<GameManager14>(s =>
            {
                GameManager14 gm = (GameManager14)s.Manager;
                s.StageObj("寝室", "スパナSt14");
                s.StageObj("設備室", "St14スイッチ", false);
                s.UpObj("SleepRoomOnShelfSt14", "Spanner", true, "TapUpOnSHelfSpanner");
                s.Up("ItemSpanner");
                s.UpObj("ItemFigureBox", "ItemFigureBoxLid", true, "TapUpFigureBox");
                s.UpObj("ItemFigureBox", "ItemFigureBoxScrewLeft", true, "TapUpFigureBoxLeftScrew");
                s.UpObj("ItemFigureBox", "ItemFigureBoxScrewRight", true, "TapUpFigureBoxRightScrew");
                foreach (string arm in new[] { "ItemFigureRedArm", "ItemFigureRedArmUp", "ItemFigureBlueArm", "ItemFigureBlueArmUp", "ItemFigureWhiteArm", "ItemFigureWhiteArmUp" })
                {
                    s.UpObj("ItemFigureBoxOpen", arm);
                }
                s.UpObj("ItemFigureBoxOpen", "ItemFigureBoxOpenButton", true, "TapUpFigureBoxButton");
                foreach (string color in new[] { "White", "Red", "Blue" })
                {
                    GameObject button = s.UpObj("EquipmentRoomMachine_OpenSt14", "EquipmentRoomMachine" + color + "ButtonOff", true, "TapEquipmentMachine" + color + "ButtonPless");
                    TapMessage.On(button, gm, "TapEquipmentMachine" + color + "ButtonRelease");
                    button.AddComponent<UI2DSprite>();
                }
            });
        }
    }
}
