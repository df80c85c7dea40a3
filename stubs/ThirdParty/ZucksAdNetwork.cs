// Stand-in for the Zucks Ad Network SDK (ZucksAdNetworkBanner, ZucksAdNetworkInterstitial, BannerPosition): holds the
// settings it is given and prints a line when an ad would show or hide.
using UnityEngine;

public enum BannerPosition
{
    TOP,
    BOTTOM,
    CENTER_VERTICAL,
    CENTER_HORIZONTAL,
}

public class ZucksAdNetworkBanner : MonoBehaviour
{
    public string MediaId;
    public float Width;
    public float Height;
    public BannerPosition[] Position;

    private bool shown;

    public void ShowRelative()
    {
        if (shown) return;
        shown = true;
        Engine.Print("ad: banner " + gameObject.name + " shown");
    }

    public void Hide()
    {
        if (!shown) return;
        shown = false;
        Engine.Print("ad: banner " + gameObject.name + " hidden");
    }
}

public class ZucksAdNetworkInterstitial : MonoBehaviour
{
    public string MediaId;

    public void ShowInterstitial(string mediaId, object callback)
    {
        Engine.Print("ad: interstitial shown");
    }

    public void HideInterstitial()
    {
    }
}
