// Stage 5 (the card key): the remote behind the corridor's right vent, the battery under the book room's drawer
// (pencil set, then book), the remote and battery put together, the lab TV that shows the code, the lab's wiring
// board keypad (1-9 and enter; open, it holds the card) and the corridor's card reader with its lights.
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage05
    {
        public static void Build()
        {
            Stage.Build<GameManager05>(s =>
            {
                s.StageObj("地下研究室", "テレビ文字");
                s.StageObj("地下廊下", "地下廊下/排気口右");
                s.UpObj("FenceCorridor_Left_St5", "FenceCorridor_Left");
                s.UpObj("FenceCorridor_Right_St5", "FenceRightSt5", true, "TapUpFenceRight");
                s.UpObj("FenceCorridor_Right_St5_Open", "FenceCorridor_Right_RemoCon", true, "TapRemoCon");
                s.UpObj("ItemRemoCon", "RemoCon", true, "RemoConBattery");
                s.UpObj("BookRoomDeskShelf_St5", "BookRoomDeskShelfButtelly", false, "TapBattery");
                s.UpObj("BookRoomDeskShelf_St5", "BookRoomDeskShelfBook", true, "TapDeskShelfObj");
                s.UpObj("BookRoomDeskShelf_St5", "BookRoomDeskShelfPencilSet", true, "TapDeskShelfObj");
                s.UpObj("ItemBattery", "Battery", true, "BatteryRemoCon");
                for (int i = 1; i <= 9; i++) s.UpObj("LabWiringBoard_St5", "LabTenkey" + i, true, "UpTenkeyButton" + i);
                s.UpObj("LabWiringBoard_St5", "LabTenkeyEnter", true, "NumberCheck");
                s.UpObj("LabWiringBoard_St5_Open", "LabWiringBoard_St5_Card", true, "TapOpenTenkeyCard");
                s.Up("ItemCard");
                s.UpObj("CorridorTenKey_St5", "CardReader", true, "TapUpCorridorTenkey");
                foreach (string light in new[] { "CorridorTenKeyScanLine_On", "CorridorTenKeyGreenUnder", "CorridorTenKeyRedUnder" })
                    s.UpObj("CorridorTenKey_St5", light, false);
                s.UpObj("BookRoomTrashBox_St5", "TrashFileSt5", true, "TapDustFile");
            });
        }
    }
}
