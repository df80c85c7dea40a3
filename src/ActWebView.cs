/*
 * Wraps a WebViewObject that shows the cross-promotion page from the server. Only the first Init
 * call adds the web view, and every Init call reloads the page and reapplies the margins and the
 * visibility. The visible property stores its flag whether or not the web view exists yet, so a
 * value set before Init is applied when Init ends.
 */
using UnityEngine;

/// <summary>
/// タイトルのアクト広告（他アプリへの誘導ページ）のWEBビュー
/// Init でページを読み込み、visible で表示を切り替える
/// </summary>
public class ActWebView : MonoBehaviour
{
    #region SerializeField

    /// <summary>
    /// 画面の端からの余白
    /// </summary>
    [SerializeField]
    private AdSetting.WebView.Margin margin = new AdSetting.WebView.Margin(40, 200, 40, 200);

    #endregion

    #region Variable

    private WebViewObject webviewobj;

    private bool isvisible;

    #endregion

    #region Property

    /// <summary>
    /// 表示状態
    /// </summary>
    public bool visible
    {
        get { return isvisible; }
        set
        {
            isvisible = value;
            if (webviewobj != null)
            {
                webviewobj.SetVisibility(isvisible);
            }
        }
    }

    #endregion

    #region Function Base

    /// <summary>
    /// WEBビューを作ってページを読み込む（表示はしない）
    /// </summary>
    public void Init()
    {
        // This guard keeps repeated Init calls from adding a second WebViewObject; later calls
        // only reload the URL and reapply the settings.
        if (webviewobj == null)
        {
            webviewobj = gameObject.AddComponent<WebViewObject>();
            webviewobj.Init(msg =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            });
        }

        string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "webview/actad/actad.php",
            "?os=android", "&package=", PlayerPrefs.GetString("actadPackage", string.Empty));
        webviewobj.LoadURL(url);
        webviewobj.SetMargins(margin.Left, margin.Top, margin.Right, margin.Bottom);
        webviewobj.SetVisibility(isvisible);
    }

    #endregion
}
