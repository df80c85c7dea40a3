/*
 * Runs a stage whose goal is getting the memory. Init places the player in the stage, and IFade
 * hides the bottom toolbar, sets IsObjColl, fades in, adjusts the ads and then shows the tutorial
 * instead of starting the opening event. TutorialTap swaps the tutorial start panel for its page,
 * and TutorialFinish starts IEventStrat, which plays the opening text and only then restores the
 * toolbar and clears IsObjColl. The session flag set by MachineTap decides whether crapTap reveals
 * the memory, and getCrapMemory runs the clear sequence.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 02/14 メモリーをゲットでクリア
/// </summary>

public class GameManager01 : BaseGameManager
{
    /// <summary>
    /// Panel shown at the end of IFade and hidden again by TutorialTap.
    /// </summary>
    [SerializeField] 
    GameObject tutorial_start;
    /// <summary>
    /// Panel that TutorialTap activates in place of tutorial_start.
    /// </summary>
    [SerializeField]
    GameObject tutorial_page;

    /// <summary>
    /// チュートリアルフラグ
    /// </summary>
	bool tutorialFlg = false;

    /// <summary>
    /// デバッグ用Cache
    /// </summary>
    [ContextMenu("Cache")]
    void Cache()
    {
        base.Cache();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override IEnumerator Init()
    {
        //マップ設定
        GetStageGroup.SetLocation("工場");
        //ステージ設定
        GetStageGroup.ActiveStage("地下研究室");
        yield return null;
    }

    //フェードイン
    protected override IEnumerator IFade()
    {
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);    //トゥールバー非表示
        // Set before the fade so no stage object reacts to taps while the screen fades in and the
        // tutorial is showing; IEventStrat clears it again.
        GetStageGroup.IsObjColl = true;                         //当たり判定OFF
        // Because the base fade is awaited, the ad calls and the tutorial panel only run after the
        // fade coroutine has finished.
        yield return StartCoroutine(base.IFade());                  //Fade
        
        //広告
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }
        
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.IconHide();             //アイコン広告
        }

        //チュートリアル
        tutorial_start.SetActive(true);
    }

    /// <summary>
    /// ステージ開始イベント
    /// </summary>
    IEnumerator IEventStrat()
    {
        // Waits for the whole opening text before handing the toolbar and stage taps back to the
        // player.
        yield return StartCoroutine(GetStageTextSend("ステージ開始イベント", 0.02f, true, true, null, null));
        GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);      //トゥールバー表示
        GetStageGroup.IsObjColl = false;                            //当たり判定ON        
        yield return null;
    }

    /// <summary>
    /// ステージクリア
    /// </summary>
    IEnumerator IStageClear()
    {
        yield return StartCoroutine(GetStageTextSend("ステージクリア", 0.02f, true, true, null, null));
        GetTextWindow.IsCloseButtonActive = false;      //「閉じる」ボタン表示不可
        GetUpScreen.IsCloseButton = false;              //「閉じる」ボタン情報表示不可

        //ステージクリア
        GetStageClear.EventStart(null);
    }

    //チュートリアルタップ
    #region TutorialTap()
    public void TutorialTap()
    {
        tutorial_start.SetActive(false);
        tutorial_page.SetActive(true);
    }
    #endregion

    //チュートリアル終了
    #region TutorialFinish()
    public override void TutorialFinish()
    {
        // IFade in this stage never starts IEventStrat, so the toolbar and stage taps stay
        // disabled until this override runs.
        StartCoroutine(IEventStrat());
    }
    #endregion

    /// <summary>
    /// インスペクタ設定
    /// </summary>
    protected override void SetText() { }	//到達目標

	/// <summary>
	/// テキスト送り後呼ばれる関数
	/// </summary>
	public override void OnStageMoveed()
	{
		base.OnStageMoveed();
	}

    /// <summary>
    /// コールドスリープ開始をタップ
    /// </summary>
    #region MachineTap()
    public void MachineTap()      
	{
        GetUpScreen.OnUpScreen("Cold_Sleep", true);
        AddToStartStageTextSend("コールドスリープ", 0.02f, false, true, null, null);

        // Read by crapTap, so the memory in the box is revealed only after this close-up has been
        // viewed once.
        Session.SetBoolean("アップ見た", true);
    }
    #endregion

    /// <summary>
    /// メモリーボックスをタップ
    /// </summary>
    #region crapTap()
    public void crapTap()
    {
        MemoryCrap();
        AddToStartStageTextSend("メモリー箱空", 0.02f, false, true, null, null);

        // Before MachineTap has run this flag is false, and only the empty-box text is queued.
        if (Session.GetBoolean("アップ見た", false))
        {
            GetUpScreen.UpObjectActive("MemoryCrap_alfa");
            AddToStartStageTextSend("メモリー箱", 0.02f, false, true, null, null);
        }
    } 
    #endregion

    /// <summary>
    /// メモリーをゲット
    /// </summary>
    #region getCrapMemory()
    public void getCrapMemory()
    {
        GetUpScreen.SelectUpScreenClose("Memory_Up");
        GetUpScreen.OnUpScreen("Memory_Up", true);

        // Started without waiting, so the PlayerPrefs write below happens at once, before the
        // clear text has played.
        StartCoroutine(IStageClear());

        // The collection key is written only when it is absent, so getting the memory again leaves
        // an existing value unchanged.
        if (!PlayerPrefs.HasKey("コレクション_01"))
        {
            PlayerPrefs.SetInt("コレクション_01", 1);
        }
    } 
    #endregion

    /// <summary>
    /// ドアをタップ
    /// </summary>
    #region TapDoor()
    public void TapDoor()
    {
        AddToStartStageTextSend("ドア", 0.02f, false, true, null, null);
    } 
    #endregion
}
