// Stage 16: the envelope in the bedroom (its three cords, the opened letter, the memo's four pages and the diary on
// page 3), the rocket head (pink and white buttons; opened, the key inside) and the film the key lever shows. The
// rocket head and the key lever are `tap GameManager TapRocketHead|TapKeyLever`.
namespace Player.Scenes
{
    public static class Stage16
    {
        public static void Build()
        {
            Stage.Build<GameManager16>(s =>
            {
                TapMessage.On(s.StageObj<UnityEngine.BoxCollider2D>("寝室", "St16封筒").gameObject, s.Manager, "TapLetter");
                s.StageObj("寝室", "アイテムSt17フィルム", false);
                for (int i = 1; i <= 3; i++)
                {
                    s.UpObj("ItemLetterSt16", "ItemLetterCord" + i, i == 1, "TapUpLetter");
                }
                s.UpObj("ItemLetterOpenSt16", "ItemLetterOpen", true, "TapUpLetterOpen");
                s.UpObj("ItemMemoSt16", "ItemMemoPaper", true, "TapMemo");
                for (int i = 1; i <= 4; i++)
                {
                    s.UpObj("ItemMemoSt16", "ItemMemo" + i + "OpenSt16", false);
                }
                s.UpObj("ItemMemoSt16", "DevDiary6", false, "TapDevDiary6");
                s.Up("CollectionDiary1");
                s.UpObj("ItemRocketTopSt16", "ItemRocketTopPinkButton", true, "TapPinkButton");
                s.UpObj("ItemRocketTopSt16", "ItemRocketTopWhiteButton", true, "TapWhiteButton");
                s.UpObj("ItemRocketTopOpenSt16", "ItemRocketTopPinkInKey", true, "TapKey");
                s.Up("ItemKeySt16");
            });
        }
    }
}
