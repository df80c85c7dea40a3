// The panels around a stage's menu that the shared stage UI does not hold: the menu's and the clear panel's service
// buttons (more apps, bug report, LINE page, review; more apps is ad-only: AdEnableObject), the screenshot/share panel
// (Share), the review prompt (Review; shown until the player has reviewed, PP "レビュー"), the LINE sticker page in a
// web view (LineStampView) and the escape-icon close-up "UpEscapeIcon" with its confirm popup (ActAdConfirmation,
// ad-only). Stage.UI calls StageMenu.Build(s, menu, stageclear) once the menu and the clear panel are built.
// Taps: `tap Share OnScreenShot|OnSNS|OnClose|OnClipBoardCopy`, `tap Review OnReview|OnLaterReview`,
// `tap LineStampView Show|Hide`, `tap ActAdConfirmation OnYes|OnClose`, and the buttons by name.
using System.Collections.Generic;
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class StageMenu
    {
        public static void Build(StageScene s, Menu menu, StageClear stageclear)
        {
            GameObject menuobj = (GameObject)menu.Get("menuobj");
            TapMessage.On(Button("MenuHintButton", menuobj), menu, "OnHint");
            TapMessage.On(Button("MenuTutorialButton", menuobj), menu, "OnTutorial");
            TapMessage.On(Button("MenuTitleButton", menuobj), menu, "OnTitle");
            TapMessage.On(Button("MenuStageSelectButton", menuobj), menu, "OnStageSelect");
            TapMessage.On(Button("MenuReportButton", menuobj), menu, "OnReport");
            TapMessage.On(Button("MenuLineStampButton", menuobj), menu, "OnLineStamp");
            GameObject moreapp = Button("MenuMoreAppButton", menuobj);
            moreapp.AddComponent<AdEnableObject>();
            TapMessage.On(moreapp, menu, "OnMoreApp");
            TapMessage.On((GameObject)menu.Get("closebutton"), menu, "OnMenuClose");

            GameObject joint = (GameObject)stageclear.Get("jointobj");
            TapMessage.On(Button("ReviewButton", joint), stageclear, "OnReview");
            TapMessage.On(Button("ReportButton", joint), stageclear, "OnReport");
            TapMessage.On(Button("LineStampButton", joint), stageclear, "OnLineStamp");
            GameObject clearmoreapp = Button("MoreAppButton", joint);
            clearmoreapp.AddComponent<AdEnableObject>();
            TapMessage.On(clearmoreapp, stageclear, "OnMoreApp");

            // Share: built inactive so that its Awake (which hides the panels) sees its fields
            GameObject share = Obj("Share", menu.gameObject, false);
            GameObject shot = Obj("ScreenShot", share);
            GameObject frame = Obj("Frame", shot);
            Button("ClipBoard", frame);
            share.AddComponent<Share>()
                .Set("uicoll", Button("ShareUICollBG", share))
                .Set("menu", menu)
                .Set("screenshot.obj", shot)
                .Set("screenshot.screenshot", Obj<UI2DSprite>("ScreenShotImage", shot))
                .Set("shareobj.shareobj", Obj("SharePanel", share));
            share.SetActive(true);

            Review review = Obj<Review>("Review");
            review.Set("obj", Obj<UILabel>("ReviewWindow", review.gameObject, PlayerPrefs.GetInt("レビュー", 0) == 0).gameObject);

            LineStampView linestamp = Obj<LineStampView>("LineStampView", null, false);
            Obj<SpriteRenderer>("LineStampBase", linestamp.gameObject);
            linestamp.gameObject.SetActive(true);

            GameObject escape = s.Up("EscapeIcon");
            ActAdConfirmation confirmation = Obj<ActAdConfirmation>("ActAdConfirmation", escape);
            confirmation.Set("bg", Obj<UI2DSprite>("ConfirmationBg", confirmation.gameObject));
            confirmation.gameObject.AddComponent<AdEnableObject>();
        }
    }
}
