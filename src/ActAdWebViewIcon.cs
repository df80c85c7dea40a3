/*
 * Shows a server icon page in a new GameObject named webViewObjectIcon, placed over the on-screen
 * rectangle of the scene object ActiconBase. Start calls WebIconDisp, which measures that object's
 * renderer bounds through Camera.main. It then appends query parameters to the URL, loads the page
 * and sets the margins. The lookup by name stops a second view being made while one exists. The
 * visibility methods use the stored reference, and iconDestory removes the view by name.
 */
using UnityEngine;

/// <summary>
/// 下部固定Webビュー表示機能の実装
/// </summary>
public class ActAdWebViewIcon : MonoBehaviour
{
    /// <summary>
    /// 現在使用しているAPPが「Android」であれば[1]、iOSであれば[2]に設定します。	
    /// </summary>
    private enum OS
    {
        /// <summary>
        /// iOS follows as 2; the number is sent as the os parameter.
        /// </summary>
        Android = 1,    // Android
        iOS,            // iOS
    };
    

    [SerializeField]
    private OS os;

    public int AID;
    public bool automaticDisplay;
    public string UrlAdWebViewIcon;
    
    private WebViewObject webViewObjectIcon;

    private GameObject Adobject;

    void Awake()
    {
    }


    /// <summary>
    /// 開始時にWEBView表示
    /// </summary>
    void Start()
    {
        WebIconDisp();
    }

    public void WebIconDisp() {
        
        Adobject = GameObject.Find("ActiconBase");

        // The width is the screen-space width of the bounds times the saved DpiRatio: edges at x
        // 100 and 400 with ratio 1.5 give 450. A missing DpiRatio key reads as 0, which makes the
        // width 0.
        int width = (int)((Camera.main.WorldToScreenPoint(new Vector3(Adobject.GetComponent<Renderer>().bounds.max.x, 0, 0)).x 
            - Camera.main.WorldToScreenPoint(new Vector3(Adobject.GetComponent<Renderer>().bounds.min.x, 0, 0)).x)
            * PlayerPrefs.GetFloat("DpiRatio"));


        //--- WebViewObjectが存在しない場合
        if ( GameObject.Find ("webViewObjectIcon") == null ) {
            Debug.Log("AdWebViewIcon==DispStart");
            // WebViewObjectのインスタンス作成
            string url = UrlAdWebViewIcon + "?bkcolor=000000" + "&os=" + (int)os + "&aid=" + AID + "&device=" + PlayerPrefs.GetString("Device") + "&iconsize=" + width;
            Debug.Log("UrlAdWebViewIcon==" + url);
            webViewObjectIcon = (new GameObject("webViewObjectIcon")).AddComponent<WebViewObject>();

            webViewObjectIcon.Init((msg) =>
            {
                // 数が増えていけばここに条件分岐出来る
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            });

            webViewObjectIcon.LoadURLWithData( url );


            webViewObjectIcon.SetMargins((int)Camera.main.WorldToScreenPoint(new Vector3(Adobject.GetComponent<Renderer>().bounds.min.x, 0 , 0)).x,
                Screen.height - (int)Camera.main.WorldToScreenPoint(new Vector3( 0 , Adobject.GetComponent<Renderer>().bounds.max.y, 0)).y,
                Screen.width - (int)Camera.main.WorldToScreenPoint(new Vector3(Adobject.GetComponent<Renderer>().bounds.max.x, 0, 0)).x,
                (int)Camera.main.WorldToScreenPoint(new Vector3(0, Adobject.GetComponent<Renderer>().bounds.min.y, 0)).y);

            if ( automaticDisplay ) webViewObjectIcon.SetVisibility (true);
        }

    }

    /// <summary>
    /// Needs this instance to have created the view; if one already existed under that name, the
    /// field stays null.
    /// </summary>
    public void VisibilityOff(){
        webViewObjectIcon.SetVisibility (false);
    }

    public void VisibilityOn(){
        webViewObjectIcon.SetVisibility (true);
    }

    public void iconDestory(){
        Destroy (GameObject.Find ("webViewObjectIcon"));
    }

}
