// The Opening scene: the Opening script sits on the full-screen trigger (its collider is off while a page changes),
// with the picture and caption (each with a TweenAlpha), the skip button, the black bars and the gradations.
using System.Collections.Generic;
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Opening
    {
        public static void Build()
        {
            Persistent.Ensure();

            GameObject root = Button("Opening");
            UI2DSprite trigger = root.AddComponent<UI2DSprite>();

            UI2DSprite picture = Obj<UI2DSprite>("Picture", root);
            picture.gameObject.AddComponent<TweenAlpha>();
            UILabel label = Obj<UILabel>("Label", root);
            label.gameObject.AddComponent<TweenAlpha>();

            GameObject skip = Button("Skip", root, false);
            UI2DSprite skipButton = skip.AddComponent<UI2DSprite>();

            var sprites = new List<Sprite>();
            for (int i = 1; i <= 5; i++)
            {
                sprites.Add(Sprite.Create(new Texture2D(1, 1) { name = "OP" + i }, new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f), 100f));
            }
            picture.sprite2D = sprites[0];
            var serifs = new List<string> { "オープニング1", "オープニング2", "オープニング3" };
            label.text = serifs[0];

            var bars = new List<TweenScale>();
            var gradations = new List<TweenPosition>();
            foreach (string side in new[] { "Top", "Bottom" })
            {
                TweenScale bar = Obj<TweenScale>("Black" + side, root);
                bar.enabled = false;
                bars.Add(bar);
                TweenPosition gradation = Obj<TweenPosition>("Gradation" + side, root);
                gradation.enabled = false;
                gradations.Add(gradation);
            }

            root.AddComponent<global::Opening>()
                .Set("duration", 1f)
                .Set("trigger", trigger)
                .Set("picture", picture)
                .Set("label", label)
                .Set("skipButton", skipButton)
                .Set("sprite", sprites)
                .Set("blackScale", bars)
                .Set("gradationTween", gradations)
                .Set("serifs", serifs);
        }
    }
}
