/*
 * Shows a server-hosted icon in a WebViewObject added to this GameObject. Init sizes the icon from
 * the margin settings and picks one of two pages by mode. Only when no web view exists yet does it
 * create one, load the page, set the margins and optionally show it; later calls leave the page
 * and margins as they are. Show and Hide call the web view directly, so Init must have run first
 * or they throw on the null field.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class AdWebViewIcon : MonoBehaviour
{
    private bool iswebview;
    private WebViewObject webviewobj;

    private bool isinit;
    /// <summary>
    /// WEBビューの状態
    /// </summary>
    public bool IsWebView {
        get { return iswebview; }
        set {
            this.iswebview = value;
            DebugEx.AdLog("AdWebViewIcon------>" + this.gameObject.name + ((iswebview) ? "/On" : "/Off"));
            if ( webviewobj != null ) {
                DebugEx.AdLogWarning( "AdWebViewIcon--->Init Err!!" );
                webviewobj.SetVisibility( iswebview );
            }
        }
    }
    
    public void Init( AdSetting.WebView.Icon param ) {

        AdSetting.WebView.Margin margin = param.margin;
        string url = string.Empty;

        // Takes the shorter side of the margin area, scales it by DpiRatio and rounds up: width
        // 100, height 80 and ratio 2 give ceil(160) = 160.
        int size = Mathf.CeilToInt( Mathf.Min( margin.Width, margin.Height ) * DeviceInfo.DpiRatio ); 

        DebugEx.AdLog("size--->" + size);
        if ( param.mode == AdSetting.WebView.IconList.Mode.SUBMIT ) {
            // SUBMIT mode replaces one segment of the base URL, uses a different page and sends no
            // type parameter.
            url = ServerExamination.BaseURL.Replace("kenkyujo","ap_bana") + "escape_webview/escape_icon.php"
                + "?os=android"
                + "&aid=YOUR_AID"
                + "&iconsize=" + size
                + "&bkcolor=FFFFFF";
        } else {
            url = ServerExamination.BaseURL + "webview/icon.php"
                + "?os=android"
                + "&aid=YOUR_AID"
                + "&type=" + param.TypeToString
                + "&iconsize=" + size
                + "&bkcolor=FFFFFF";
        }

        if( webviewobj == null ) {
            // WebViewObjectのインスタンス作成
            webviewobj = this.gameObject.AddComponent<WebViewObject>();
            webviewobj.Init((msg) =>
            {
                // 数が増えていけばここに条件分岐出来る
                DebugEx.AdLog( string.Format("CallFromJS[{0}]", msg) );
            });
            DebugEx.AdLog("AdWebViewIcon-->Init URL：" + url);
            DebugEx.AdLog( "AdWebViewIcon-->Init " + margin.ToString() );

            webviewobj.LoadURL( url );
            webviewobj.SetMargins( margin.Left, margin.Top, margin.Right, margin.Bottom );
            
            // 自動表示なら表示
            if( param.automaticDisplay ) Show();
        }

    }

    /// <summary>
    /// WEBビューを表示
    /// </summary>
    public void Show() {
        DebugEx.AdLog("AdWebViewIcon--->Show");
        webviewobj.SetVisibility(true);
    }

    /// <summary>
    /// WEBビューを隠す
    /// </summary>
    public void Hide() {
        DebugEx.AdLog("AdWebViewIcon--->Hide");
        webviewobj.SetVisibility(false);
    }

    /// <summary>
    /// Despite its name, VisibilityOff shows the web view, and VisibilityOn below hides it.
    /// </summary>
    [System.Obsolete("非推奨の表示メソッドです。Showを使って下さい。")]
    public void VisibilityOff() {
        Show();
    }

    [System.Obsolete("非推奨の非表示メソッドです。Hideを使って下さい。")]
    public void VisibilityOn() {
        Hide();
    }
}
