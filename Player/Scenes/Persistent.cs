// The objects every scene expects and that live across scene loads: the fade, the loading indicator, the ads, the
// settings loader and the camera. Made once, at the first scene, and kept with DontDestroyOnLoad.
using System.Linq;
using UnityEngine;
using static Player.Build;

namespace Player.Scenes
{
    public static class Persistent
    {
        public static void Ensure()
        {
            if (Engine.Roots().Any(g => g.name == "FadeManager")) return;

            GameObject camera = Obj("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            Object.DontDestroyOnLoad(camera);

            FadeManager fade = Obj<FadeManager>("FadeManager");
            UILabel label = Obj<UILabel>("NowLoading", fade.gameObject, false);
            label.text = "Now Loading";
            fade.Set("fade", Obj<UI2DSprite>("Fade", fade.gameObject, false)).Set("nowloadinglabel", label.gameObject);
            Object.DontDestroyOnLoad(fade.gameObject);

            LoadingAnimation loading = Obj<LoadingAnimation>("LoadingAnimation");
            loading.Set("objs", new[] { Obj<AnimatedAlpha>("Loading1", loading.gameObject, false), Obj<AnimatedAlpha>("Loading2", loading.gameObject, false) });

            AdManager ads = Obj<AdManager>("AdManager");
            ads.Set("adcamera", Obj<Camera>("AdCamera", ads.gameObject));
            foreach (string slot in new[] { "上段バナー", "下段バナー", "メニュー内レクタングル", "クリア時レクタングル" })
            {
                GameObject go = Obj(slot, ads.gameObject);
                go.AddComponent<ZucksAdRelativeBanner>();
                go.AddComponent<AdWebViewBanner>();
            }
            Obj<AdWebViewIcon>("アイテムアイコン", ads.gameObject);
            Obj<ZucksAdInterstitial>("インタースティシャル", ads.gameObject);
            Object.DontDestroyOnLoad(ads.gameObject);

            Object.DontDestroyOnLoad(Obj<LoadXml>("LoadXml").gameObject);
        }
    }
}
