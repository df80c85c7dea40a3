// Stage 7: the stick to bend (equipment room), the drain grate with the rusty key under it (centre corridor), the
// file in the book-room trash close-up, the diary, and the close-ups of the items and of the fence lock.
namespace Player.Scenes
{
    public static class Stage07
    {
        public static void Build()
        {
            Stage.Build<GameManager07>(s =>
            {
                s.StageObj("設備室", "棒アイテム");
                s.StageObj("設備室", "コレクション日記2");
                s.StageObj("中央廊下", "柵");
                s.StageObj("中央廊下", "アイテム錆びた鍵", false);
                s.UpObj("BookRoomTrashBox_St5", "書籍_アイテム_St7伏線", true, "TapSand");
                foreach (string up in new[] { "ItemStick", "ItemStickCurved", "EquipmentRoomMachineLidRight", "ItemSand", "ItemRustyKey",
                    "ItemCleanKey", "EquipmentRoomFenceKey", "FenceLeftWall", "FenceRightWall", "CollectionDiary1" })
                    s.Up(up);
            });
        }
    }
}
