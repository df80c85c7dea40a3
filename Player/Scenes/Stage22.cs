// Stage 22 (the washroom): the entrance's left painting (its back holds the memo), the memo wetted under the running
// tap, and the box under the entrance's right carpet with its letter keypad (Off01 … Off09 = T Z N R S O E H F, OK).
namespace Player.Scenes
{
    public static class Stage22
    {
        static readonly string[] Letters = { "T", "Z", "N", "R", "S", "O", "E", "H", "F" };

        public static void Build()
        {
            Stage.Build<GameManager22>(s =>
            {
                s.UpObj("EntranceCarpetOpenRightSt22", "EntranceCarpetRightBoxItem", true, "TapBox");
                s.UpObj("ItemBoxSt22", "BoxSt22", true, "TapUpBox");
                for (int i = 0; i < Letters.Length; i++) s.UpObj("BoxAlphaTenkeySt22", "Off0" + (i + 1), true, "Tenkey" + Letters[i]);
                s.UpObj("BoxAlphaTenkeySt22", "OkButton", true, "TapOk");
                s.Up("ItemBoxOpenSt22");
                s.UpObj("ArtTableSt22", "ArtSt22", true, "TapUpArt");
                s.UpObj("ArtBackSt22", "ArtBackMemoItemSt22", true, "TapMemo");
                s.Up("ItemMemoTableSt22");
                s.Up("ItemMemoBackSt22");
            });
        }
    }
}
