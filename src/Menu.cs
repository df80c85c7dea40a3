/*
 * Runs the escape menu: opening and closing it, its ad slots and the hint web view. Init must run
 * first, since it caches the alpha, width and height tweens that OnMenu plays forward and
 * MenuClose plays in reverse. Each direction registers its finish callback on all three tweens,
 * and the reverse callback restores the forward one. OnMenu saves whether the upper screen and the
 * text window were active, and closing clears StageGroup.IsObjColl only when neither was. Every ad
 * call is skipped when the AdManager singleton is absent.
 */
using UnityEngine;

/// <summary>
/// エスケープメニュー管理スクリプト
/// </summary>
public class Menu : MonoBehaviour
{
    #region SerializeField

    /// <summary>
    /// メニューオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject menuobj;
	
	/// <summary>
	/// クローズコールオブジェクト
	/// </summary>
	[SerializeField]
    private GameObject menubgcoll;
    
	/// <summary>
	/// クローズボタンオブジェクト
	/// </summary>
	[SerializeField]
    private GameObject closebutton;

    /// <summary>
    /// ステージ数表示
    /// </summary>
    [SerializeField]
    private UILabel stage_label;
    
	/// <summary>
    /// エスケープヒントウィンドウ
    /// </summary>
	[SerializeField]
	private HintWebView hint;
    
	/// <summary>
    /// チュートリアルスクリプト
    /// </summary>
    [SerializeField]
    private Tutorial tutorial;

    /// <summary>
    /// お知らせオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject notification;

    #endregion

    #region Variable

    /// <summary>
    /// ステージ番号
    /// </summary>
    private int stage_number;

    /// <summary>
    /// メニュー展開アニメーション
    /// </summary>
    private TweenAlpha menu_tween;

    /// <summary>
    /// メニュー展開アニメーション
    /// </summary>
    private TweenWidth menu_tween_width;

    /// <summary>
    /// メニュー展開アニメーション
    /// </summary>
    private TweenHeight menu_tween_height;

    /// <summary>
    /// 上のフレームワークワールド確認
    /// </summary>
    private bool is_upscreen;

    /// <summary>
    /// テキストウィンドウ出現中
    /// </summary>
    private bool is_textwindow;

    #endregion
	
    #region Property

    /// <summary>
    /// ベースメニュー表示に変更
    /// </summary>
    public bool IsMenu
	{
		get
		{
			return menuobj.activeSelf;
		}
		set
		{
			// The close-call object is shown and hidden together with the menu.
			menuobj.SetActive(value);
            menubgcoll.SetActive(value);
		}
	}

    /// <summary>
    /// 閉じるアイコンの有り無し
    /// </summary>
    public bool IsCloseButton
    {
        get
        {
            return closebutton.activeSelf;
        }
        set
        {
            closebutton.SetActive(value);
        }
    }

    /// <summary>
    /// お知らせの有無
    /// </summary>
    public bool IsNotification
    {
        get
        {
            return notification.activeSelf;
        }
        set
        {
            notification.SetActive(value);
        }
    }

    #endregion

	#region Function Base
	
    /// <summary>
    /// Init this instance.
    /// </summary>
    public void Init()
    {
        if (IsMenu)
        {
            IsMenu = false;
        }
		
		// Caches the three tweens from the menu object; OnMenu and MenuClose use them, so Init
		// must run before either.
		menu_tween = this.menuobj.GetComponent<TweenAlpha>();
        menu_tween_width = this.menuobj.GetComponent<TweenWidth>();
        menu_tween_height = this.menuobj.GetComponent<TweenHeight>();
		
        // Example: scene id 2 gives stage 3, while an id below 0 leaves the label's existing text.
        stage_number = SceneManager.NowSceneID + 1;

        if (stage_number >= 1)
        {
            stage_label.text = stage_number.ToString();
        }
		
		// The hint receives the stage number even when it is below 1.
		if (hint != null)
		{
			//ヒント初期化
			hint.Init(stage_number);
		}

        // The notification is shown only when the stored value is 1; a missing key counts as 0.
        IsNotification = PlayerPrefs.GetInt("コレクション追加", 0) == 1;
    }
	
    /// <summary>
    /// Raises the menu event.
    /// </summary>
    public void OnMenu()
    {
        AudioController.Play("MoveAndItemChoise");
		menubgcoll.SetActive(true);
        IsMenu = true;
        // Each tween calls MenuTweenStartFinish when its forward play ends, which shows the close
        // button and the rectangle ad.
        menu_tween.SetOnFinished(MenuTweenStartFinish);
        menu_tween_width.SetOnFinished(MenuTweenStartFinish);
        menu_tween_height.SetOnFinished(MenuTweenStartFinish);
		menu_tween.PlayForward();
		menu_tween_width.PlayForward();
        menu_tween_height.PlayForward();
		
		// Banner and icon ads stay hidden while the menu is open and come back in
		// MenuTweenReverseFinish.
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerHide();
			Singleton<AdManager>.Instance.IconHide();
		}
		if (Singleton<StageGroup>.Instance != null)
		{
			Singleton<StageGroup>.Instance.IsObjColl = true;
		}
        if (Singleton<UpScreenGroup>.Instance != null)
        {
            // These snapshots, taken at opening, decide at close whether object collision is
            // handed back; when a singleton is missing, the previous value is kept.
            is_upscreen = Singleton<UpScreenGroup>.Instance.IsUpScreen;
        }
        if (Singleton<TextWindow>.Instance != null)
        {
            is_textwindow = Singleton<TextWindow>.Instance.IsActive;
        }
        
		//消しとかないとメニュー開けない
		CommonWebView.Hide();
    }

    /// <summary>
    /// Raises the menu close event.
    /// </summary>
    public void OnMenuClose()
    {
        // Passing true plays the tap sound; closing through this button also shows an interstitial
        // ad.
        MenuClose(true);

        if (Singleton<AdManager>.Instance != null)
        {
			Singleton<AdManager>.Instance.InterstitialShow();
        }
	}

    /// <summary>
    /// Raises the hint close event.
    /// </summary>
    public void OnHintClose()
    {
        HintClose();
    }

    /// <summary>
    /// メニュー外側タッチ時
    /// </summary>
	public void MenuClose(bool isclose = false)
    {
        // Only explicit closes play the sound; the default false serves the outside-touch path.
        if(isclose) AudioController.Play("MoveAndItemChoise");

        if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.RectangleHide();
		}

		// The close button is hidden as soon as closing begins and stays hidden through the
		// reverse tween.
		IsCloseButton = false;
        menu_tween.SetOnFinished(MenuTweenReverseFinish);
        menu_tween_width.SetOnFinished(MenuTweenReverseFinish);
        menu_tween_height.SetOnFinished(MenuTweenReverseFinish);
		menu_tween.PlayReverse();
		menu_tween_width.PlayReverse();
        menu_tween_height.PlayReverse();

        // IsObjColl is cleared here at once and again when the reverse tween finishes, in both
        // cases only if neither the upper screen nor the text window was active at opening.
        if (Singleton<StageGroup>.Instance != null && !is_upscreen && !is_textwindow)
		{
			Singleton<StageGroup>.Instance.IsObjColl = false;
		}
    }
	
    /// <summary>
    /// メニューツイーン再生が終わったら、閉じるアイコンへ（通常）
    /// </summary>
    private void MenuTweenStartFinish()
    {
		if (Singleton<AdManager>.Instance != null)
		{
			// The rectangle ad appears only after the opening animation ends and is hidden again
			// by MenuClose and OnHint.
			Singleton<AdManager>.Instance.RectangleShow("メニュー内レクタングル");
		}
		
		IsCloseButton = true;
	}
	
    /// <summary>
    /// メニューツイーン再生が終わったら、閉じるアイコンへ(逆再生)
    /// </summary>
    private void MenuTweenReverseFinish()
    {
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
			Singleton<AdManager>.Instance.IconShow("アイテムアイコン");
		}
		if (Singleton<StageGroup>.Instance != null && !is_upscreen && !is_textwindow)
		{
			Singleton<StageGroup>.Instance.IsObjColl = false;
		}
        // The web view hidden by OnMenu is shown again only when the current upper screen name
        // contains EscapeIcon.
        if (Singleton<UpScreenGroup>.Instance != null && Singleton<UpScreenGroup>.Instance.NowUpScreenName.Contains("EscapeIcon"))
        {
            CommonWebView.Show();
        }
        IsMenu = false;
        // Restores the opening callback on all three tweens after the reverse callback has run.
        menu_tween.SetOnFinished(MenuTweenStartFinish);
        menu_tween_width.SetOnFinished(MenuTweenStartFinish);
        menu_tween_height.SetOnFinished(MenuTweenStartFinish);
	}

    /// <summary>
    /// Raises the tutorial event.
    /// </summary>
    public void OnTutorial()
	{
        tutorial.IsPageActive = true;
    }

    /// <summary>
    /// Raises the title event.
    /// </summary>
    public void OnTitle()
	{
        AudioController.Play("MoveAndItemChoise");
        FadeManager.SetColor(Color.white);
        // The fade colour is set to white before Darkly runs with Title over 0.25.
        StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Title", 0.25f));
    }
	
    /// <summary>
    /// Raises the stage select event.
    /// </summary>
    public void OnStageSelect()
	{
        AudioController.Play("MoveAndItemChoise");
        if (Singleton<AdManager>.Instance != null)
		{
			// Icon ads are hidden before StageClear handles the stage select.
			Singleton<AdManager>.Instance.IconHide();
		}
		Singleton<StageClear>.Instance.OnStageSelect();
    }
	
    /// <summary>
    /// Raises the report event.
    /// </summary>
    public void OnReport()
	{
		Singleton<StageClear>.Instance.OnReport();
    }
	
    /// <summary>
    /// Raises the more app event.
    /// </summary>
    public void OnMoreApp()
	{
        if (Singleton<AdManager>.Instance != null)
        {
        	Singleton<AdManager>.Instance.MoreAppShow();
        }
    }
	
    /// <summary>
    /// Raises the line stamp event.
    /// </summary>
    public void OnLineStamp()
	{
		Singleton<StageClear>.Instance.OnLineStamp();
    }

    /// <summary>
    /// Raises the hint event.
    /// </summary>
    public void OnHint()
	{
        AudioController.Play("MoveAndItemChoise");
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.RectangleHide();
		}
	    hint.IsVisibility = true;
	}
	
    /// <summary>
    /// ヒント関係を閉じる
    /// </summary>
    private bool HintClose()
	{
        // Returns true only when a visible hint was closed, which also plays the sound and shows
        // the rectangle ad again; otherwise nothing happens.
        if (hint.IsVisibility)
        {
            AudioController.Play("MoveAndItemChoise");
            hint.IsVisibility = false;
			if (Singleton<AdManager>.Instance != null)
			{
				Singleton<AdManager>.Instance.RectangleShow("メニュー内レクタングル");
			}
            return true;
        }
        return false;
    }

    #endregion
}
