// The Ending01 scene (the normal end): Ending with its three story pages (sprites under Pages, shown in name order),
// the "how was it?" popup (question, review and report panels, each with Yes/No buttons) and the end buttons.
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Ending01
    {
        public static void Build()
        {
            Persistent.Ensure();

            GameObject pages = Obj("Pages");
            for (int i = 1; i <= 3; i++) Obj<UI2DSprite>("Page" + i, pages);

            global::Ending ending = Obj<global::Ending>("Ending");
            GameObject body = Obj("Popup", null, false);
            GameObject howwas = Panel("HowWas", body, ending, "OnHowWas", true);
            GameObject review = Panel("Review", body, ending, "OnReview", false);
            GameObject report = Panel("Report", body, ending, "OnReport", false);

            GameObject buttons = Obj("Buttons", null, false);
            TapMessage.On(Button("TitleButton", buttons), ending, "OnTitle");
            TapMessage.On(Button("LineStampButton", buttons), ending, "OnLineStamp");

            ending.Set("pageobj", pages.transform)
                .Set("popup.body", body)
                .Set("popup.scale", body.AddComponent<TweenScale>())
                .Set("popup.popupobj", howwas)
                .Set("popup.reviewobj", review)
                .Set("popup.reportobj", report)
                .Set("buttons", buttons);
        }

        /// <summary>A popup panel with its Yes and No buttons, each sending its own name to the Ending's method.</summary>
        static GameObject Panel(string name, GameObject body, global::Ending ending, string method, bool active)
        {
            GameObject panel = Obj(name, body, active);
            Obj<UILabel>("Label", panel).text = name;
            foreach (string answer in new[] { "Yes", "No" })
            {
                NameMessage m = Button(answer, panel).AddComponent<NameMessage>();
                m.target = ending;
                m.method = method;
            }
            return panel;
        }
    }

    /// <summary>A popup button's On Click binding: calls the method on the target with the button's own name ("Yes"/"No").</summary>
    public class NameMessage : MonoBehaviour
    {
        public MonoBehaviour target;
        public string method;

        void OnClick()
        {
            Engine.Call(target, method, gameObject.name);
        }
    }
}
