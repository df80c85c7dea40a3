// The StageSelect scene: StageSelect with three pages of stage buttons Stage1 … Stage25 (each a SceneLabel with a
// sprite, a collider, its number label, a grey filter and a cleared mark) and the left/right arrows.
using System.Collections.Generic;
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class StageSelect
    {
        public const int PerPage = 9;

        public static void Build()
        {
            Persistent.Ensure();

            GameObject root = Obj("StageSelect");
            var pages = new List<Transform>();
            for (int n = 1; n <= 25; n++)
            {
                if ((n - 1) % PerPage == 0) pages.Add(Obj("Page" + (pages.Count + 1), root).transform);
                GameObject button = Button("Stage" + n, pages[pages.Count - 1].gameObject);
                button.AddComponent<UISprite>().spriteName = "stage_button";
                button.AddComponent<global::StageSelect.SceneLabel>()
                    .Set("number_label", Obj<UILabel>("Number", button))
                    .Set("grayfilter", Obj<UISprite>("GrayFilter", button).gameObject)
                    .Set("cleared", Obj<UISprite>("Cleared", button, false).gameObject);
            }

            root.AddComponent<global::StageSelect.StageSelect>()
                .Set("stage_parent", pages)
                .Set("leftButton", Button("LeftButton", root))
                .Set("rightButton", Button("RightButton", root));
        }
    }
}
