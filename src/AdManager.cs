/*
 * Drives ad slots that are direct children of this object, each addressed by its child name. Every
 * public show or hide call goes through SetShown. SetShown records the slot in shown (name → kind)
 * and picks its renderer: the web-view banner, a Zucks banner, a web-view icon, or otherwise an
 * AdNetwork command string. Init configures each child from its name and runs once, from whichever
 * of Start, SetShown or InterstitialShow comes first. Showing is refused while IsAd is false, but
 * hiding still runs, so slots shown earlier can be taken down after ads are turned off.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 広告管理（シーンをまたいで残る）
/// 子オブジェクトが広告枠：オブジェクト名が枠の名前（上段バナー、メニュー内レクタングル、アイテムアイコン…）、
/// コンポーネントが広告の種類。どの広告を出すかは PlayerPrefs の *mode（LoadXml が書く）で選ぶ：
/// "webview" は自社のWEBビュー広告、それ以外はネットワーク（Zucks）の広告。
/// 広告オフ（adenable が adon でない）なら何も出さない。
/// </summary>
public class AdManager : Singleton<AdManager>
{
    #region SerializeField

    /// <summary>
    /// 広告の位置合わせ用カメラ
    /// </summary>
    [SerializeField]
    private Camera adcamera;

    #endregion

    #region Variable

    /// <summary>
    /// 表示中の枠（名前 → 種類 banner / rectangle / icon）
    /// </summary>
    private readonly Dictionary<string, string> shown = new Dictionary<string, string>();

    /// <summary>
    /// 最後に表示したレクタングル（RectangleShow() で出し直す）
    /// </summary>
    private string lastrectangle = string.Empty;

    /// <summary>
    /// This flag is set on the first Init, so the child slots are configured exactly once.
    /// </summary>
    private bool isinit;

    #endregion

    #region Property

    /// <summary>
    /// 広告を出すか
    /// </summary>
    public static bool IsAd
    {
        // Any other stored value turns ads off, and so does a missing key, which reads as an empty
        // string.
        get { return PlayerPrefs.GetString("adenable") == "adon"; }
    }

    /// <summary>
    /// アプリの外へ出る時に立てる：戻った時の全画面広告を一度だけ出さない
    /// </summary>
    public static bool IsExclusion { get; set; }

    /// <summary>
    /// 広告の位置合わせ用カメラ
    /// </summary>
    public Camera AdCamera
    {
        get { return adcamera; }
    }

    #endregion

    #region Function UnityEngine

    private void Start()
    {
        Init();
    }

    #endregion

    #region Function Base

    public void BannerShow(string name)
    {
        SetShown("banner", name, true);
    }

    /// <summary>
    /// バナーを隠す（名前が空なら全部）
    /// </summary>
    public void BannerHide(string name = "")
    {
        Hide("banner", name);
    }

    public void IconShow(string name)
    {
        SetShown("icon", name, true);
    }

    /// <summary>
    /// アイコンを隠す（名前が無ければ全部）
    /// </summary>
    public void IconHide(params string[] names)
    {
        // With no names, this hides every shown icon, because an empty name means all slots of
        // that kind; the loop below then runs zero times.
        if (names.Length == 0)
        {
            Hide("icon", string.Empty);
        }
        foreach (string name in names)
        {
            Hide("icon", name);
        }
    }

    /// <summary>
    /// レクタングルを出す（名前が空なら最後に出したもの）
    /// </summary>
    public void RectangleShow(string name = "")
    {
        // An empty name reuses lastrectangle. For example, RectangleShow("A"), then
        // RectangleHide(), then RectangleShow() shows A again. If no rectangle was ever named,
        // nothing is shown.
        if (!string.IsNullOrEmpty(name))
        {
            lastrectangle = name;
        }
        if (!string.IsNullOrEmpty(lastrectangle))
        {
            SetShown("rectangle", lastrectangle, true);
        }
    }

    public void RectangleHide()
    {
        Hide("rectangle", string.Empty);
    }

    /// <summary>
    /// インタースティシャル（全画面広告）
    /// </summary>
    public void InterstitialShow()
    {
        if (!IsAd)
        {
            return;
        }
        Init();
        ZucksAdInterstitial zucks = GetComponentInChildren<ZucksAdInterstitial>();
        string mode = PlayerPrefs.GetString("interstitialmode");
        // The "unityads" mode takes precedence over a Zucks interstitial child. Without that mode,
        // the Zucks child is used, and AdNetwork is the last fallback.
        if (mode == "unityads")
        {
            UnityAdsUtility.UnityAdsShow();
        }
        else if (zucks != null)
        {
            zucks.Show();
        }
        else
        {
            AdNetwork.Show("interstitial");
        }
    }

    /// <summary>
    /// アプリに戻った時の全画面広告（IsExclusion が立っていたら一度だけ出さない）
    /// </summary>
    public void FullScreenAdShow()
    {
        // The flag is consumed here, so an exclusion skips only the next call and the call after
        // it shows the ad.
        if (IsExclusion)
        {
            IsExclusion = false;
            return;
        }
        InterstitialShow();
    }

    /// <summary>
    /// 他のアプリ一覧（ウォール広告）
    /// </summary>
    public void MoreAppShow()
    {
        if (IsAd)
        {
            AdNetwork.Show(PublicMethod.StringBuild("wall ", PlayerPrefs.GetString("wallmode")));
        }
    }

    /// <summary>
    /// おすすめ広告（ステージセレクト）
    /// </summary>
    public void GoodAdShow()
    {
        if (IsAd)
        {
            AdNetwork.Show("goodad");
        }
    }

    /// <summary>
    /// 子の広告枠を設定から初期化する
    /// </summary>
    private void Init()
    {
        if (isinit)
        {
            return;
        }
        isinit = true;
        UnityAdsUtility.Init();

        // The slot's name sets its layout. A name containing "レクタングル" makes it a rectangle, and
        // "上段" puts it at the top; otherwise it goes at the bottom.
        foreach (Transform slot in transform)
        {
            bool rectangle = slot.name.Contains("レクタングル");
            bool top = slot.name.Contains("上段");

            AdWebViewBanner web = slot.GetComponent<AdWebViewBanner>();
            if (web != null)
            {
                AdSetting.WebView.BannerList param = new AdSetting.WebView.BannerList();
                param.type = slot.name;
                param.gravity = top ? AdSetting.WebView.Gravity.TOP : AdSetting.WebView.Gravity.BOTTOM;
                if (rectangle)
                {
                    param.margin = new AdSetting.WebView.Margin(20, 300, 20, 300);
                    web.RectangleInit(param);
                }
                else
                {
                    web.BannerInit(param);
                }
            }

            ZucksAdRelativeBanner zucks = slot.GetComponent<ZucksAdRelativeBanner>();
            if (zucks != null)
            {
                AdSetting.ZucksInfo.BannerInfo info = new AdSetting.ZucksInfo.BannerInfo();
                info.android = slot.name;
                // Rectangle wins over top: a name containing both is centred and sized 300x250.
                info.Point = rectangle ? AdSetting.ZucksInfo.BannerInfo.PointType.CENTER
                    : top ? AdSetting.ZucksInfo.BannerInfo.PointType.TOP : AdSetting.ZucksInfo.BannerInfo.PointType.BOTTOM_CENTER;
                info.Size = rectangle ? AdSetting.ZucksInfo.BannerInfo.SizeType.SIZE_300x250 : AdSetting.ZucksInfo.BannerInfo.SizeType.SIZE_320x50;
                zucks.Init(info);
            }

            AdWebViewIcon icon = slot.GetComponent<AdWebViewIcon>();
            if (icon != null)
            {
                AdSetting.WebView.Icon param = new AdSetting.WebView.Icon();
                param.type = slot.name;
                // The margin follows the screen size. On a 1080x1920 screen the arguments become
                // 1000, 80, 16 and 1776.
                param.margin = new AdSetting.WebView.Margin(Screen.width - 80, 80, 16, Screen.height - 144);
                icon.Init(param);
            }

            ZucksAdInterstitial interstitial = slot.GetComponent<ZucksAdInterstitial>();
            if (interstitial != null)
            {
                AdSetting.ZucksInfo.InterInfo info = new AdSetting.ZucksInfo.InterInfo();
                info.android.メディアID = slot.name;
                interstitial.Init(info);
            }
        }
    }

    /// <summary>
    /// 種類 kind の枠 name を隠す（name が空ならその種類を全部）
    /// </summary>
    private void Hide(string kind, string name)
    {
        // This loop iterates over a copy because SetShown removes entries from shown inside it,
        // and changing a Dictionary while enumerating it throws.
        foreach (KeyValuePair<string, string> slot in new List<KeyValuePair<string, string>>(shown))
        {
            if (slot.Value == kind && (string.IsNullOrEmpty(name) || slot.Key == name))
            {
                SetShown(kind, slot.Key, false);
            }
        }
    }

    /// <summary>
    /// 枠 name を表示/非表示にする。枠の広告コンポーネントが出し、無ければ他のネットワーク（AdNetwork）が出す
    /// </summary>
    private void SetShown(string kind, string name, bool visible)
    {
        if (visible && !IsAd)
        {
            return;
        }
        // This returns early on no-op changes, such as showing a name already shown or hiding one
        // not shown. Shown is keyed by name alone, so a name already shown under one kind is not
        // shown again under another.
        if (shown.ContainsKey(name) == visible)
        {
            return;
        }
        Init();

        if (visible)
        {
            shown[name] = kind;
        }
        else
        {
            shown.Remove(name);
        }

        // The mode key is the kind followed by "mode" (bannermode, rectanglemode), except that
        // icons read iconadmode.
        string mode = PlayerPrefs.GetString(kind == "icon" ? "iconadmode" : kind + "mode");
        Transform slot = transform.Find(name);
        AdWebViewBanner web = slot != null ? slot.GetComponent<AdWebViewBanner>() : null;
        ZucksAdRelativeBanner zucks = slot != null ? slot.GetComponent<ZucksAdRelativeBanner>() : null;
        AdWebViewIcon icon = slot != null ? slot.GetComponent<AdWebViewIcon>() : null;

        // The web view is used when the mode says "webview" or when there is no Zucks banner to
        // fall back on. A missing slot, or one with none of the three components, falls through to
        // AdNetwork with "kind name"; for example, kind banner and name X give "banner X".
        if (web != null && (mode == "webview" || zucks == null))
        {
            if (visible) web.Show(); else web.Hide();
        }
        else if (zucks != null)
        {
            if (visible) zucks.Show(); else zucks.Hide();
        }
        else if (icon != null)
        {
            if (visible) icon.Show(); else icon.Hide();
        }
        else
        {
            string ad = PublicMethod.StringBuild(kind, " ", name);
            if (visible) AdNetwork.Show(ad); else AdNetwork.Hide(ad);
        }
    }

    #endregion
}
