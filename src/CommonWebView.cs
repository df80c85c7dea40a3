/*
 * Shows a web view of the introduction page only while onimage is set, creating the view on the
 * first such Show. Hide just makes it invisible and keeps the object and its loaded page for the
 * next Show.
 */
using UnityEngine;

/// <summary>
/// エスケープアイコンのWEBビュー（他アプリの紹介ページ）
/// onimage が立っている間だけ表示できる。メニューを開く時は隠し、閉じたら出し直す。
/// </summary>
public static class CommonWebView
{
    #region Variable

    /// <summary>
    /// 紹介ページを開いている
    /// </summary>
    public static bool onimage;

    /// <summary>
    /// 紹介ページのWEBビュー（最初に表示する時に作る）
    /// </summary>
    private static WebViewObject webviewobj;

    #endregion

    #region Property

    /// <summary>
    /// 紹介ページのURL
    /// </summary>
    private static string URL
    {
        get
        {
            return PublicMethod.StringBuild(ServerExamination.BaseURL.Replace("kenkyujo", "ap_bana"), "escape_webview/escape_icon.php", "?os=android");
        }
    }

    #endregion

    #region Function Base

    /// <summary>
    /// 表示（紹介ページを開いている時だけ）
    /// </summary>
    public static void Show()
    {
        if (!onimage)
        {
            return;
        }
        // The URL is loaded only when the view is first created, so later Show calls reuse
        // whatever page it already holds.
        if (webviewobj == null)
        {
            webviewobj = new GameObject("CommonWebView").AddComponent<WebViewObject>();
            webviewobj.Init(msg =>
            {
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            });
            webviewobj.LoadURL(URL);
        }
        webviewobj.SetVisibility(true);
    }

    /// <summary>
    /// 非表示
    /// </summary>
    public static void Hide()
    {
        if (webviewobj != null)
        {
            webviewobj.SetVisibility(false);
        }
    }

    /// <summary>
    /// 紹介しているアプリのストアページを開く（アプリの外へ出る）
    /// </summary>
    public static void OnOpenURL()
    {
        AdManager.IsExclusion = true;
        // The package name comes from the PlayerPrefs key actadPackage, with a built-in default
        // when that key is unset.
        Application.OpenURL(PublicMethod.StringBuild("market://details?id=", PlayerPrefs.GetString("actadPackage", "com.app.supp.aaaaaa")));
    }

    #endregion
}
