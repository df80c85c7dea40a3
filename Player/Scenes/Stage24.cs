// Stage 24 (the entrance): the left fence's red and blue buttons, the open fence hole (front view with the ladder), the
// right painting (front, back with the wire rope), the rope and fence items that make the wire ladder, the right wall
// door (handle, open), the book behind the wall door (three pages) and the three-dial keypad with the album.
using UnityEngine;

namespace Player.Scenes
{
    public static class Stage24
    {
        public static void Build()
        {
            Stage.Build<GameManager24>(s =>
            {
                s.StageObj("玄関", "St24本", false);

                s.UpObj("ItemBookSt24", "BookSt24", true, "TapUpBook");
                foreach (string page in new[] { "ItemBookPage1", "ItemBookPage2", "ItemBookPage3", "ItemBookPage2St24", "ItemBookPage2St24After" })
                    s.UpObj("ItemBookSt24", page, false);

                s.UpObj("EntranceFenceLeftSt24", "EntranceFenceSt24");
                s.UpObj("EntranceFenceLeftSt24", "EntranceFenceLeftButtonSt24Off", true, "TapUpFenceButtonRed");
                s.UpObj("EntranceFenceLeftSt24", "EntranceFenceRightButtonSt24Off", true, "TapUpFenceButtonBlue");
                s.UpObj("EntranceFenceOpenLeftSt24", "FenceHoleSt24", true, "TapUpFenceLeft");
                s.UpObj("EntranceFenceOpenLadderLeftSt24", "FenceHoleLadderSt24", true, "TapUpFenceLeft");
                s.UpObj("EntranceFenceOpenFrontSt24", "FenceFrontSt24", true, "TapUpFenceFront");
                s.UpObj("EntranceFenceOpenFrontSt24", "EntranceFenceRightLadderSt24", false);

                s.UpObj("EntranceArtRightFrontSt24", "ArtRightSt24", true, "TapUpArtRight");
                s.UpObj("EntranceArtRightRearSt24", "EntranceArtRightRearRopeSt24", true, "TapRope");
                s.UpObj("ItemRopeSt24", "RopeSt24", true, "DocRopeAndFence");
                s.UpObj("ItemFenceSt24", "FenceItemSt24", true, "DocFenceAndRope");
                s.Up("ItemLadderSt24");
                s.Up("ItemHundleSt24");

                s.UpObj("EntranceRightWallDoorSt24", "WallDoorSt24", true, "TapUpWallDoor");
                s.UpObj("EntranceRightWallDoorSt24", "EntranceRightWallDoorHundleSt24", false);
                s.UpObj("EntranceRightWallDoorSt24", "EntranceRightWallDoorOpenSt24", false);

                s.UpObj("EntranceTenkey24", "LeftButton1", true, "TapTenkeyLeft").AddComponent<UILabel>();
                s.UpObj("EntranceTenkey24", "CenterButton1", true, "TapTenkeyCenter").AddComponent<UILabel>();
                s.UpObj("EntranceTenkey24", "RightButton1", true, "TapTenkeyRight").AddComponent<UILabel>();
                s.UpObj("EntranceTenkeyOpenSt24", "CollectionAlbumObj", false, "TapAlbum");
                s.Up("CollectionAlbum");
            });
        }
    }
}
