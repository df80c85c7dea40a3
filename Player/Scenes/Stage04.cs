// Stage 4 (the corridor keypad, 2-4-1-3): the book room's trash box (two layers of paper, then the loupe and the
// file), the letter behind the corridor's left vent (memo, second memo, bookmark), the loupe over the memo, the
// corridor's other vents and carpet, and its keypad (keys 1-4, lights).
using static Player.Build;

namespace Player.Scenes
{
    public static class Stage04
    {
        public static void Build()
        {
            Stage.Build<GameManager04>(s =>
            {
                s.StageObj("地下廊下", "地下廊下/排気口左");
                s.StageObj("書籍部屋", "紙クシャ後");
                s.StageObj("書籍部屋", "紙クシャ前");
                s.UpObj("BookRoomTrashBox_St4", "書籍_アイテム_ルーペ", false, "TapLupe");
                s.UpObj("BookRoomTrashBox_St4", "書籍_アイテム_St7伏線", false, "TapDustFile");
                s.UpObj("BookRoomTrashBox_St4", "書籍_ゴミ奥まとめ", true, "TapDust");
                s.UpObj("BookRoomTrashBox_St4", "書籍_ゴミ手前まとめ", true, "TapDust");
                s.UpObj("ItemLupe", "Lupe", true, "LupeUp");
                s.UpObj("FenceCorridor_Left_St4_Close", "FenceLeftSt4", true, "TapUpFenceLeft");
                s.UpObj("FenceCorridor_Left_St4_Open", "LetterSt4", true, "TapUpLetter");
                s.UpObj("St4_Letter_Up", "LetterClosedSt4", true, "TapUpLetterClose");
                s.UpObj("St4_Letter_Up_Open", "St4_Letter_Up_Open_Memo", true, "TapLetterMemo");
                s.UpObj("St4_Letter_Up_Open", "St4_Letter_Up_Open_Memo2", false, "TapLetterMemo2");
                s.UpObj("St4_Letter_Up_Open", "St4_Letter_Up_Open_Collection", false, "TapMemoGetAfter");
                s.UpObj("ItemMemo", "Memo", true, "MemoUp");
                s.Up("ItemMemo2");
                s.Up("CollectionBookmark");
                s.Up("ItemLupeOnMemo");
                s.UpObj("FenceCorridor_Center_St4", "FenceCenterSt4", true, "TapUpFenceCenter");
                s.Up("FenceCorridor_Right_St4");
                s.Up("CorridorCarpet_St4");
                for (int i = 1; i <= 4; i++) s.UpObj("CorridorTenKey_St4", "TenkeyButton" + i, true, "UpTenkeyButton" + i);
                foreach (string light in new[] { "CorridorTenKeyScanLine", "CorridorTenKeyGreenCenter", "CorridorTenKeyRedCenter",
                    "CorridorTenKeyGreenUp", "CorridorTenKeyRedUp", "CorridorTenKeyRedUnder" })
                    s.UpObj("CorridorTenKey_St4", light, false);
                s.Up("LabWiringBoard_St1");
            });
        }
    }
}
