// Stage 8: the left vent close-up with the cursor button behind its cover, the book-room desk shelf with the remote,
// the pencil case, the book and diary 3, the TV in the lab with its colour animation, and the machine's close-up with
// its power switch and the three colour buttons.
using UnityEngine;

namespace Player.Scenes
{
    public static class Stage08
    {
        public static void Build()
        {
            Stage.Build<GameManager08>(s =>
            {
                s.StageObj<BoxCollider2D>("地下研究室", "テレビ");
                s.StageObj("地下研究室", "テレビカラーチェンジ").Add<Animator>().gameObject.Add<AddEventDelegate>();
                s.UpObj("EquipmentRoomFenceLeft", "EquipmentRoomFenceLeft_Close", true, "TapUpFenceLeft");
                s.UpObj("EquipmentRoomFenceLeft", "EquipmentRoomFenceLeft_Cursor", false, "TapCursor");
                s.UpObj("EquipmentRoomMachine", "EquipmentRoomMachinePowerOff", true, "TapUpMachineCenterButton");
                s.UpObj("EquipmentRoomMachine", "EquipmentRoomMachinePowerOn", false);
                s.UpObj("EquipmentRoomMachine", "EquipmentRoomMachineBlueOff", true, "TapBlueButton");
                s.UpObj("EquipmentRoomMachine", "EquipmentRoomMachineRedOff", true, "TapRedButton");
                s.UpObj("EquipmentRoomMachine", "EquipmentRoomMachineYellowOff", true, "TapYellowButton");
                s.UpObj("BookRoomDeskShelf_St8", "BookRoomDeskShelfRemocon", true, "TapUpDeskShelfRemoCon");
                s.UpObj("BookRoomDeskShelf_St8", "BookRoomDeskShelfPencilSet", true, "TapPaencilCase");
                s.UpObj("BookRoomDeskShelf_St8", "BookRoomDeskShelfBook", true, "TapBook");
                s.UpObj("BookRoomDeskShelf_St8", "DevDiary3", false, "TapDevDiary");
                foreach (string up in new[] { "ItemCursor", "ItemRemocon", "ItemRemocon_Cursor", "FenceLeftWall", "FenceRightWall", "CollectionDiary1" })
                    s.Up(up);
            });
        }
    }
}
