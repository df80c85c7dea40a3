// Stage 15: the lamp and the rocket's bottom under it in the bedroom, the upper shelf (its 1–6 keypad, right door and
// the rocket's top), the equipment room's machine (the rocket placed on it, its button, the rocket that flies and the
// ceiling switch) and the bedroom shelf's lower-left drawer with its lock. The shelves are
// `tap GameManager TapDeskShelf|TapShelfUnder`, the machine's lid `tap GameManager EquipmentMachineLidLeft`.
using UnityEngine;

namespace Player.Scenes
{
    public static class Stage15
    {
        public static void Build()
        {
            Stage.Build<GameManager15>(s =>
            {
                GameManager15 gm = (GameManager15)s.Manager;
                TapMessage.On(s.StageObj("寝室", "ランプ"), gm, "TapLamp");
                GameObject bottom = s.StageObj("寝室", "ロケット下部");
                bottom.AddComponent<TweenPosition>().enabled = false;
                bottom.AddComponent<BoxCollider2D>().enabled = false;
                TapMessage.On(bottom, gm, "TapRocketBottom");
                s.StageObj<Animator>("設備室", "ロケット上部設備室", false);
                s.StageObj("設備室", "ロケット下部設備室", false);
                s.StageObj("設備室", "St14スイッチOff");
                s.StageObj("設備室", "St15スイッチOn", false);
                s.Up("ItemRocketUnder");
                s.Up("ItemRocketTop");
                s.UpObj("SleepRoomOnShelfSt15", "UnlockTenkey", true, "TapUpTenkey");
                s.UpObj("SleepRoomOnShelfSt15", "寝室_棚上_扉右").AddComponent<TweenPosition>().enabled = false;
                s.UpObj("SleepRoomOnShelfSt15", "RocketHead", true, "TapUpRocketHead").GetComponent<Collider2D>().enabled = false;
                for (int i = 1; i <= 6; i++)
                {
                    s.UpObj("UnlockTenkeySt15", "Key" + i, true, "Tap" + i + "Key");
                }
                s.UpObj("UnlockTenkeySt15", "OkKey", true, "TapOkKey");
                const string machine = "EquipmentRoomMachineLidRight_St15";
                s.UpObj(machine, machine + "Place", true, "TapUpEquipmentMachineLeft");
                s.UpObj(machine, machine + "RocketUnder", false, "TapEquipRocketUnder");
                s.UpObj(machine, machine + "RocketHead", false);
                s.UpObj(machine, machine + "Button", true, "TapUpMachineLeftButton");
                s.UpObj("SleepRoomShelfSt15", "寝室_棚_左下引き出し", true, "TapUpShelfDrawer");
                foreach (string name in new[] { "Open", "InLetter", "ロックOn", "ロックOff" })
                {
                    s.UpObj("SleepRoomShelfSt15", "寝室_棚_左下引き出し" + name);
                }
            });
        }
    }
}
