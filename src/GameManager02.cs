/*
 * Runs a stage solved through a chain of items: tearing the wall exposes a coin, the coin opens
 * the meter lid, the lid hides a key, and the key opens the door to clear the stage. Init looks up
 * the wall, the coin and key close-up objects and the lid, then makes the coin and key visible.
 * IFade plays the opening event right after the fade. Progress is kept in session flags that each
 * handler sets and later handlers check, except meterOpen, which lives only in this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 02/14 鍵があきっぱなし＆１回で鍵が開く
/// </summary>

public class GameManager02 : BaseGameManager
{
    [SerializeField]
    GameObject tutorial_start;
    /// <summary>
    /// Wall component whose wallOn and wallOff objects are swapped when the wall is torn.
    /// </summary>
    Wall wall;
    GameObject coin;
    GameObject key;
    GameObject meter;
    /// <summary>
    /// Set by TapMeterBox; once it is true, TapMeter shows the open box instead of the closed one.
    /// </summary>
    bool meterOpen;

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

        //オブジェクトGET
        wall = StageGroup.GetStageObject("壁").GetComponent<Wall>();
        coin = UpScreenGroup.GetUpObject("WallCoin");
        key = UpScreenGroup.GetUpObject("MeterBoxKey");
        meter = StageGroup.GetStageObject("メーター蓋");

        //オブジェクトのActive
        coin.SetActive(true);
        key.SetActive(true);
        
        yield return null;
    }

    //フェードイン
    protected override IEnumerator IFade()
    {
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);    //トゥールバー非表示
        GetStageGroup.IsObjColl = true;                         //当たり判定OFF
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

        // No tutorial is shown here, so the opening event starts as soon as the fade and the ad
        // calls finish.
        yield return StartCoroutine(IEventStrat());             //ステージ開始イベント
    }

    /// <summary>
    /// ステージ開始イベント
    /// </summary>
    IEnumerator IEventStrat()
    {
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
    /// アイテムをゲット時の処理
    /// </summary>
    public override void ItemUpScreen(ItemBox itembox)
    {
        // The base handling runs first. Extra text is then queued only for this stage's coin and
        // key items, and any other item gets none.
        base.ItemUpScreen(itembox);

        //設定したアイテムに対してのみ入る
        if (itembox.ItemName == "item_st02_coin")
        {
            AddToStartStageTextSend("コイン", 0.02f, false, true, null, null);
        }
        else if (itembox.ItemName == "item_st02_key")
        {
            AddToStartStageTextSend("鍵", 0.02f, false, true, null, null);
        }
    }

    /// <summary>
    /// 壁をタップ
    /// </summary>
    #region WallTap()
    public void WallTap()
    {
        GetUpScreen.OnUpScreen("WallBefore", true);
        AddToStartStageTextSend("壁", 0.02f, false, true, null, null);
    } 
    #endregion

    /// <summary>
    /// 壁（アップ）をタップ
    /// </summary>
    #region TapUpWall()
    public void TapUpWall()
    {
        if (!Session.GetBoolean("破いた", false))
        {
            // The tearing sound plays only on the first tear, because the flag is set at the end
            // of this method.
            AudioController.Play("WallPaperTear");
        }

        GetUpScreen.SelectUpScreenClose("WallAfter");
        GetUpScreen.OnUpScreen("WallAfter", true);

        // Switches the stage wall from its intact object to its torn one.
        wall.wallOn.SetActive(false);
        wall.wallOff.SetActive(true); 

        Session.SetBoolean("破いた", true);
    } 
    #endregion

    /// <summary>
    /// コインをゲット
    /// </summary>
    #region TapCoin()
    public void TapCoin()
    {
        GetItem.OnItemGet("item_st02_coin", "ItemCoin", true);

        GetUpScreen.SelectUpScreenClose("WallAfter");
        GetUpScreen.OnUpScreen("ItemCoin", true);

        coin.SetActive(false);

        AddToStartStageTextSend("コイン", 0.02f, false, true, null, null);

        // Checked by TapMeter to pick its text and by TapMeterBox before the lid can be opened.
        Session.SetBoolean("コインゲット", true);
    } 
    #endregion

    /// <summary>
    /// メーターをタップ
    /// </summary>
    #region TapMeter()
    public void TapMeter()
    {
        if (!meterOpen)
        {
            GetUpScreen.OnUpScreen("MeterBox", true);
            if (Session.GetBoolean("コインゲット", false))
            {
                AddToStartStageTextSend("メーターアップ時(コイン所持)", 0.02f, false, true, null, null);
            }
            else
            {
                AddToStartStageTextSend("メーターアップ時(コイン未所持)", 0.02f, false, true, null, null);
            }
        }
        else
        {
            GetUpScreen.OnUpScreen("MeterBoxOpen", true);
        }
    } 
    #endregion

    /// <summary>
    /// メーターボックスをタップ
    /// </summary>
    #region TapMeterBox()
    public void TapMeterBox()
    {
        // Both the pickup flag and a session flag under the coin's item name must be true;
        // otherwise tapping the box does nothing.
        if (Session.GetBoolean("コインゲット", false) && Session.GetBoolean("item_st02_coin", false))
        {
            GetUpScreen.SelectUpScreenClose("MeterBoxOpen");
            GetUpScreen.OnUpScreen("MeterBoxOpen", true);

            GetItem.ItemUsed("item_st02_coin");
            AddToStartStageTextSend("メーター蓋をコインで開けた時", 0.02f, false, true, null, null);

            // Hides the lid and records the open state, so later meter taps go straight to
            // MeterBoxOpen.
            meter.SetActive(false);
            meterOpen = true;
        }
    } 
    #endregion

    /// <summary>
    /// 鍵をゲット
    /// </summary>
    #region TapKey()
    public void TapKey()
    {
        GetItem.OnItemGet("item_st02_key", "ItemKey", true);
        GetUpScreen.SelectUpScreenClose("MeterBoxOpen");
        GetUpScreen.OnUpScreen("ItemKey", true);
        key.SetActive(false);
        AddToStartStageTextSend("鍵", 0.02f, false, true, null, null);
        Session.SetBoolean("鍵ゲット", true);
    } 
    #endregion

    /// <summary>
    /// ドアをタップ
    /// </summary>
    #region TapDoor()
    public void TapDoor()
    {
        // Without both key flags the door only shows its text. With them, the key is consumed, the
        // unlock sound plays and the clear sequence starts.
        if (Session.GetBoolean("鍵ゲット", false) && Session.GetBoolean("item_st02_key", false))
        {
            GetItem.ItemUsed("item_st02_key");
            AudioController.Play("KeyOpen");
            StartCoroutine(IStageClear());
        }
        else
        {
            AddToStartStageTextSend("ドア", 0.02f, false, true, null, null);
        }
    } 
    #endregion
}
