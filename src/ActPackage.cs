/*
 * Decides whether to promote another app and shows or hides its web view. Awake hides the frame,
 * reads a rate and a package name from PlayerPrefs, and adds an InstallCheckPlugin. EnableDisplay
 * uses all three and, on a yes, initialises the ActWebView, so Display should follow only a true
 * result. Display and Close switch the web view and the frame together. ViewStat is a plain stored
 * flag.
 */
using UnityEngine;


/// <summary>
/// ActAdパッケージ制御
/// </summary>
public class ActPackage : MonoBehaviour
{
    /// <summary>
    /// 表示制御用オブジェクトへのリンク
    /// </summary>
    public GameObject frame;
    /// <summary>
    /// WebView表示制御用クラスへのリンク
    /// </summary>
    public ActWebView actwebview;

    private bool view_stat;
    /// <summary>
    /// 表示状態の取得/設定
    /// </summary>
    public bool ViewStat {
        get { return view_stat; }
        set { view_stat = value; }
    }

    /// <summary>
    /// 起動時に呼ばれる
    /// </summary>
    void Awake ()
    {
        // The frame starts hidden so nothing shows before Display is called.
        if ( frame.activeSelf ) frame.SetActive (false);

        //--- Web広告PERの取得
        rate = PlayerPrefs.GetInt ("actadRate", 0);

        //--- 誘導パッケージ名の取得
        package_name = PlayerPrefs.GetString ("actadPackage", string.Empty);

        //--- 指定のパッケージがインストールされているかを判定するプラグイン組込み
        ic = this.gameObject.AddComponent<InstallCheckPlugin>();
    }

    private bool autoshow;
    private int rate;
    private string package_name;
    private InstallCheckPlugin ic;
    void Start () {
	}

    /// <summary>
    /// Web広告表示が可能かどうか判定する
    /// </summary>
    /// <returns></returns>
    public bool EnableDisplay ()
    {
        //--- アドがオフの時は、絶対に OFF
        if ( !AdManager.IsAd ) return false;

        //--- 該当パッケージが既にインストールされているんかどうかを調べる
        if ( ic.isInstalled(package_name) ) {
            Debug.LogWarning ("ActAd: already installed : package=" + package_name);
            return false;                       //--- もうインストール済みなら、表示しない
        }

        //--- 確率で判定する
        if ( Random.Range(0, 10) < rate ) {
            // Random.Range(0, 10) yields an integer from 0 to 9, so a rate of 0 never reaches
            // here. A rate of 5 passes on draws 0 to 4, 5 in 10, and a rate of 10 or more always
            // passes.
            actwebview.Init ();
            Debug.Log ("ActAd: Display OK");
            return true;
        } else {
            Debug.Log ("ActAd: dont Displayed");
            return false;
        }
    }

    /// <summary>
    /// WebView表示をする
    /// </summary>
    public void Display ()
    {
        Debug.Log ("ActAd:  Display start!!!!!!!");
        if ( actwebview != null ) {
            actwebview.visible = true;
        }
        frame.SetActive (true);
    }

    /// <summary>
    /// WebView表示を消す
    /// </summary>
    public void Close ()
    {
        Debug.Log ("ActAd:  Close start!!!!!!!");
        if ( actwebview != null ) {
            actwebview.visible = false;
        }
        frame.SetActive (false);
    }
}
