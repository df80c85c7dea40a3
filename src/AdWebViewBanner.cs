/*
 * Shows a server-hosted banner or rectangle in a WebViewObject added to this GameObject.
 * BannerInit and RectangleInit each create and initialise that web view only on the first call and
 * reuse it afterwards. Each loads a page URL built from the settings' type, then sets the screen
 * margins. BannerInit derives the margins from the gravity, while RectangleInit uses the margins
 * from the settings unchanged. All visibility changes pass through IsWebView, which stores the
 * flag and forwards it only once the web view exists, so Show before any Init just records it.
 */
using UnityEngine;
using UnityEngine.Events;

public class AdWebViewBanner : MonoBehaviour
{
    private WebViewObject webviewobj;

    private bool iswebview;
    /// <summary>
    /// WEBビューの状態
    /// </summary>
    public bool IsWebView {
        get { return iswebview; }
        set {
            this.iswebview = value;
            DebugEx.AdLog("WebView------>" + this.gameObject.name + ((iswebview) ? "/On" : "/Off"));
            if ( webviewobj != null ) {
                webviewobj.SetVisibility( iswebview );
            }
        }
    }

    public void BannerInit( AdSetting.WebView.BannerList param ) {

        AdSetting.WebView.Margin margin = param.margin;
        string url = string.Empty;

        if( webviewobj == null ) {
            // WebViewObjectのインスタンス作成
            webviewobj = this.gameObject.AddComponent<WebViewObject>();
            webviewobj.Init((msg) =>
            {
                // 数が増えていけばここに条件分岐出来る
                DebugEx.AdLog( string.Format("CallFromJS[{0}]", msg) );
            });
        }

        // The footer page is the default; only TOP gravity swaps in the header page.
        url = ServerExamination.BaseURL + "webview/banner/footer.php"
            + "?os=android"
            + "&aid=YOUR_AID"
            + "&type=" + param.TypeToString;

        // Each case overwrites only some edges and keeps the rest from the settings. With
        // Screen.height 1920 and WebDpiRatio 3, TOP sets Bottom to 1920 - 150 = 1770. CENTER sets
        // Top to 1920 - ceil(960 + 75) = 885 and Bottom to ceil(960 - 75) = 885. Any other gravity
        // sets Top to 1770. Each case leaves a 150-pixel band, and Screen.height / 2 is integer
        // division, so a height of 1921 still gives 960.
        switch( param.gravity ) {
            case AdSetting.WebView.Gravity.TOP:
            {
                    url = ServerExamination.BaseURL + "webview/banner/header.php"
                        + "?os=android"
                        + "&aid=YOUR_AID"
                        + "&type=" + param.TypeToString;

                    // トップに配置。表示サイズは既定値
                    margin.Bottom = Screen.height - Mathf.CeilToInt( (50) * DeviceInfo.WebDpiRatio );
            }
            break;

            case AdSetting.WebView.Gravity.CENTER:
            {
                margin.Top = Screen.height - Mathf.CeilToInt( (Screen.height / 2) + (25f * DeviceInfo.WebDpiRatio) );
                margin.Bottom = Mathf.CeilToInt( (Screen.height / 2) - (25f * DeviceInfo.WebDpiRatio) );
            }
            break;

            default:
            {
                // ボトムに配置、表示サイズはtopのマジックナンバーを維持
                margin.Top = Screen.height - Mathf.CeilToInt( (50f * DeviceInfo.WebDpiRatio) );
            }
            break;
        }
    
        // 割り切ってマジックナンバー採用
        margin.Left = Mathf.CeilToInt( ( Screen.width / 2 ) - ( 160f * DeviceInfo.WebDpiRatio ) );
        margin.Right = Screen.width - Mathf.CeilToInt( (Screen.width / 2) + (160f * DeviceInfo.WebDpiRatio) );

        webviewobj.LoadURLWithData( url );
        DebugEx.AdLog( "WebViewURL->" + url );


        string stdmessage = PublicMethod.StringBuild("AdWebViewBanner-->RectangleInit ", margin.ToString());
        DebugEx.AdLog(stdmessage);

        webviewobj.SetMargins( margin.Left, margin.Top, margin.Right, margin.Bottom );

        // 自動表示なら表示
        if( param.automaticDisplay ) IsWebView = true;
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public void RectangleInit( AdSetting.WebView.BannerList param ) {

        string url = string.Empty;

        // The rectangle page takes no position from gravity; its placement comes only from the
        // settings margins.
        url = ServerExamination.BaseURL + "webview/banner/rectangle.php" 
              + "?os=android"
              + "&aid=YOUR_AID"
               + "&type=" + param.TypeToString;
        
        if( webviewobj == null ) {
            // WebViewObjectのインスタンス作成
            webviewobj = this.gameObject.AddComponent<WebViewObject>();
            webviewobj.Init((msg) =>
            {
                // 数が増えていけばここに条件分岐出来る
                DebugEx.AdLog( string.Format("CallFromJS[{0}]", msg) );
            });
        }

        webviewobj.LoadURLWithData( url );
        
        AdSetting.WebView.Margin margin = param.margin;

        string stdmessage = PublicMethod.StringBuild("AdWebViewBanner-->RectangleInit ", margin.ToString());
        DebugEx.AdLog(stdmessage);

        webviewobj.SetMargins( margin.Left, margin.Top, margin.Right, margin.Bottom );

        // 自動表示なら表示
        if( param.automaticDisplay ) Show();
    }

    /// <summary>
    /// WEBビューを表示
    /// </summary>
    public void Show() {
        IsWebView = true;
    }

    /// <summary>
    /// WEBビューを隠す
    /// </summary>
    public void Hide() {
        IsWebView = false;
    }
}
