// The Title scene: TitleManager with its title frame, the "new collection" badge, the old opening frame it hides,
// the cross-promotion popup (ActPackage, its frame and web view) and the escape banner.
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Title
    {
        public static void Build()
        {
            Persistent.Ensure();

            GameObject body = Obj("TitleBody");
            Obj<UI2DSprite>("Logo", body);
            GameObject notification = Obj<UI2DSprite>("Notification", body).gameObject;
            GameObject openingBody = Obj("OpeningFrame");

            ActPackage actpackage = Obj<ActPackage>("ActPackage");
            actpackage.frame = Button("Frame", actpackage.gameObject);
            actpackage.actwebview = Obj<ActWebView>("ActWebView", actpackage.gameObject);
            AdEscapeBaner escape = Obj<AdEscapeBaner>("AdEscapeBaner");

            Obj<TitleManager>("TitleManager")
                .Set("actpackage", actpackage)
                .Set("escape", escape)
                .Set("title_body", body)
                .Set("notification", notification)
                .Set("opening.body", openingBody);
        }
    }
}
