/*
 * Shows a server banner page in a new GameObject named webViewObjectbana, placed over the screen
 * rectangle of the scene object ActbanaBase. Start calls WebIconDisp, which builds the URL from
 * the inspector fields and PlayerPrefs. It creates the view only when none of that name exists,
 * loads the page, sets the margins, and shows the view if automaticDisplay is set.
 */
using UnityEngine;

public class ActAdWebViewbana : MonoBehaviour
{
    /// <summary>
    /// 現在使用しているAPPが「Android」であれば[1]、iOSであれば[2]に設定します。	
    /// </summary>
    private enum OS
    {
        Android = 1,    // Android
        iOS,            // iOS
    };
    
    [SerializeField]
    private OS os;

    public int AID;
    public bool automaticDisplay;
    public string UrlAdWebViewbana;
    
    private WebViewObject webViewObjectbana;

    private GameObject Adobject;

    void Awake()
    {
    }
    
    void Start()
    {
        WebIconDisp();
    }

    public void WebIconDisp() {
        
        Adobject = GameObject.Find("ActbanaBase");

        int width = (int)((Camera.main.WorldToScreenPoint(new Vector3(Adobject.GetComponent<Renderer>().bounds.max.x, 0, 0)).x 
            - Camera.main.WorldToScreenPoint(new Vector3(Adobject.GetComponent<Renderer>().bounds.min.x, 0, 0)).x)
            * PlayerPrefs.GetFloat("DpiRatio"));


        //--- WebViewObjectが存在しない場合
        if ( GameObject.Find ("webViewObjectbana") == null ) {
            // The measured pixel width goes out as iconsize, along with os as its number, AID, and
            // Device from PlayerPrefs.
            Debug.Log("AdWebViewbana==DispStart");
            // WebViewObjectのインスタンス作成
            string url = UrlAdWebViewbana + "?bkcolor=000000" + "&os=" + (int)os + "&aid=" + AID + "&device=" + PlayerPrefs.GetString("Device") + "&iconsize=" + width;
            Debug.Log("UrlAdWebViewbana==" + url);
            webViewObjectbana = (new GameObject("webViewObjectbana")).AddComponent<WebViewObject>();

            webViewObjectbana.Init((msg) =>
            {
                // 数が増えていけばここに条件分岐出来る
                Debug.Log(string.Format("CallFromJS[{0}]", msg));
            });

            webViewObjectbana.LoadURLWithData( url );


            // Screen y grows upward while the top margin counts down from the top edge. On a
            // 1080x1920 screen with bounds at x 100 to 400 and y 200 to 500, the margins are left
            // 100, top 1420, right 680 and bottom 200.
            webViewObjectbana.SetMargins((int)Camera.main.WorldToScreenPoint(new Vector3(Adobject.GetComponent<Renderer>().bounds.min.x, 0 , 0)).x,
                Screen.height - (int)Camera.main.WorldToScreenPoint(new Vector3( 0 , Adobject.GetComponent<Renderer>().bounds.max.y, 0)).y,
                Screen.width - (int)Camera.main.WorldToScreenPoint(new Vector3(Adobject.GetComponent<Renderer>().bounds.max.x, 0, 0)).x,
                (int)Camera.main.WorldToScreenPoint(new Vector3(0, Adobject.GetComponent<Renderer>().bounds.min.y, 0)).y);

            if ( automaticDisplay ) webViewObjectbana.SetVisibility (true);
        }

    }

    public void VisibilityOff(){
        webViewObjectbana.SetVisibility (false);
    }

    public void VisibilityOn(){
        webViewObjectbana.SetVisibility (true);
    }

    public void iconDestory(){
        Destroy (GameObject.Find ("webViewObjectbana"));
    }

}
