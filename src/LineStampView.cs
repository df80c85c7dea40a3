using System.Linq;
using UnityEngine;

public class LineStampView : MonoBehaviour
{
    [SerializeField]
    WebViewOffset offset;

    [SerializeField]
    bool automatic;

    [System.Serializable]
    struct WebViewOffset
    {
        public int width;
        public int height;
    }

    private bool iswebview;
    private WebViewObject webviewobj;
    public bool IsWebView
    {
        get
        {
            return iswebview;
        }

        set
        {
            if (iswebview == value) return;
            iswebview = value;
            if (webviewobj != null) webviewobj.SetVisibility(iswebview);
        }
    }

    AdSetting.WebView.Margin margin;
    tk2dCameraAnchor anchor;

    void Awake()
    {
        anchor = gameObject.GetComponent<tk2dCameraAnchor>();
        if (anchor == null)
        {
            anchor = gameObject.AddComponent<tk2dCameraAnchor>();
        }
        foreach (Transform child in base.transform.Cast<Transform>().OrderBy<Transform, string>(t => t.name))
        {
            SpriteRenderer sprite = child.GetComponent<SpriteRenderer>();
            if (sprite != null && child.name.Contains("Base"))
            {
                this.sprite = sprite;
                break;
            }
        }
    }

    SpriteRenderer sprite;

    void Start()
    {
        Init();
    }

    void MarginCalculation()
    {
        Camera cam = Singleton<AdManager>.Instance.AdCamera;
        anchor.AnchorCamera = cam;
        anchor.AnchorOffsetPixels = Vector2.right * offset.width + Vector2.up * offset.height;
        anchor.AnchorPoint = tk2dBaseSprite.Anchor.MiddleCenter;
        anchor.ForceUpdateTransform();

        Bounds webview = this.sprite.bounds;

        Vector3 max = cam.WorldToScreenPoint(webview.max);
        Vector3 min = cam.WorldToScreenPoint(webview.min);

        int left = Mathf.CeilToInt(min.x);
        int top = Screen.height - Mathf.CeilToInt(max.y);
        int right = Screen.width - Mathf.CeilToInt(max.x);
        int bottom = Mathf.CeilToInt(min.y);

        margin = new AdSetting.WebView.Margin(left, top, right, bottom);
    }

    string storeurl;

    void Init()
    {
        MarginCalculation();

        string mode = string.Empty;
#if UNITY_EDITOR
        mode = "appli";
#else
        mode = "appli";
#endif
        string webURL = string.Empty;
        webURL = PublicMethod.StringBuild(ServerExamination.BaseURL, "webview/linestamp/linestamp.php");
        webURL = PublicMethod.StringBuild(webURL, "?aid=", "YOUR_APP_ID", "&os=", "android", "&hash=", PlayerPrefs.GetString("hash", "none"), "&viewtype=webview", "&mode=", mode);

        if (webviewobj == null)
        {
            webviewobj = gameObject.AddComponent<WebViewObject>();

            webviewobj.Init(
                msg => {
                    storeurl = msg.Replace("unity:", string.Empty);
                    Debug.Log("storeurl--->" + storeurl);
                    OnOpenURL();
                });
        }
        webviewobj.LoadURL(webURL);
        webviewobj.SetMargins(margin.Left, margin.Top, margin.Right, margin.Bottom);
        if (automatic) Show();
    }

    void OnOpenURL()
    {
        ActTransmission.PostData post = new ActTransmission.PostData("linestore", 1);
        StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, post));
        if (Singleton<AdManager>.Instance != null)
            AdManager.IsExclusion = true;
        Application.OpenURL(storeurl);
    }

    public void Show()
    {
        IsWebView = true;
    }

    public void Hide()
    {
        IsWebView = false;
    }

    public static bool onimage
    {
        get;
        set;
    }
}
