/*
 * Init stores the android entry's media ID from the settings in MediaId, and Show passes it to the
 * base class's ShowInterstitial, so Init must run before Show. Destroying this object hides the
 * interstitial.
 */
using UnityEngine;

public class ZucksAdInterstitial : ZucksAdNetworkInterstitial
{
    /// <summary>
    /// 初期化
    /// </summary>
    public void Init( AdSetting.ZucksInfo.InterInfo data ) {
        string id = string.Empty;

        id = data.android.メディアID;
        this.MediaId = id;

        DebugEx.AdLog("Zucks------->" + this.gameObject.name + "/Init/" + this.MediaId);
    }

    /// <summary>
    /// 表示
    /// </summary>
    public void Show() {
        DebugEx.AdLog("Zucks------->" + this.gameObject.name + "/Show");
        this.ShowInterstitial( MediaId, null );
    }

    void OnDestroy() {
        HideInterstitial();
    }
}
