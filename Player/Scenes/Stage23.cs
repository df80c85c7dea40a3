// Stage 23 (the entrance): the book (a page turn shows the star, the fourth turn diary 7), the book room's light (front
// and back; the star goes in the back), the normal corridor's left vent (cover, shadow, lit) and the phone keypad
// (Off01 … Off09, Off米, Off0, Off#, OK).
namespace Player.Scenes
{
    public static class Stage23
    {
        static readonly string[] Keys = { "Off01", "Off02", "Off03", "Off04", "Off05", "Off06", "Off07", "Off08", "Off09", "Off米", "Off0", "Off#" };
        static readonly string[] Methods = { "Tenkey1", "Tenkey2", "Tenkey3", "Tenkey4", "Tenkey5", "Tenkey6", "Tenkey7", "Tenkey8", "Tenkey9", "TenkeyKome", "Tenkey0", "TenkeySharp" };

        public static void Build()
        {
            Stage.Build<GameManager23>(s =>
            {
                s.StageObj("玄関", "St23本");
                s.StageObj("書籍部屋", "St13以降ライト");

                s.UpObj("ItemBookSt23", "BookSt23", true, "TapUpBook");
                s.UpObj("ItemBookSt23", "ItemBookPage2St23", false);
                s.UpObj("ItemBookSt23", "ItemBookPage2St23After", false);
                s.UpObj("ItemBookSt23", "ItemBookPage2RightItemStarSt23", false, "TapBookInStar");
                s.UpObj("ItemBookSt23", "CollectionDevDiary7", false, "TapBookInDevDiary");
                s.Up("CollectionDiary1");
                s.Up("ItemStarSt23");

                s.UpObj("LightOff_TableSt23", "LightSt23", true, "TapUpLight");
                s.UpObj("LightOff_BackSt23", "LightBackSt23", true, "TapUpLight");
                s.UpObj("LightOff_BackSt23", "LightOff_St23StarIn", false);
                s.Up("ItemLightOff_St23");

                s.UpObj("FenceNCor_Left_St23", "FenceNCor_LeftOpen", true, "TapUpFenceBack");
                s.UpObj("FenceNCor_Left_St23", "FenceNCor_LeftOpenLightUp", false);
                s.UpObj("FenceNCor_Left_St23", "FenceNCor_Left", true, "TapUpFenceLeft");

                for (int i = 0; i < Keys.Length; i++) s.UpObj("PhoneTenkeySt23", Keys[i], true, Methods[i]);
                s.UpObj("PhoneTenkeySt23", "OkButton", true, "TapOk");
            });
        }
    }
}
