/*
 * Runs a meter puzzle: after picking up the ruler, the player must drive the needle through a set
 * sequence with the left and right buttons to fill a gauge in quarter steps and clear the stage.
 * TapMeter resets the needle, its position, the step flags and the gauge before opening the
 * close-up. Each button tap disables both buttons and plays a needle animation chosen from
 * needlePos and the flags. The animation-end callback registered in Init re-enables the buttons
 * and lets GaugeMana turn the flags into a fill amount. Without the ruler the needle still moves,
 * but no flag is ever set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 02/14 メーターが振りきれない
/// </summary>

public class GameManager03 : BaseGameManager
{
    [SerializeField]
    GameObject tutorial_start;

    GameObject ruler;
    GameObject needle;
    Animator needleAnima;
    Collider2D buttonLeft;
    Collider2D buttonRight;
    /// <summary>
    /// Needle position, one of 0, 4, 2, 1 or 3. The right button steps through them in that order
    /// and the left button steps back the other way.
    /// </summary>
    int needlePos;

    /// <summary>
    /// Step flags set in order by the button handlers. GaugeMana maps the highest one reached to
    /// 0.25, 0.5, 0.75 or 1 of the gauge, and fouthFlg also ends the stage.
    /// </summary>
    bool firstFlg;
    bool secondFlg;
    bool thirdFlg;
    bool fouthFlg;

    UI2DSprite gauge;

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
        ruler = UpScreenGroup.GetUpObject("書籍_アイテム_定規");
        needle = UpScreenGroup.GetUpObject("MeterBoxNeedleSt3");
        needleAnima = UpScreenGroup.GetUpObject("MeterBoxNeedleSt3").GetComponent<Animator>();
        // Registers NeedleAnimaEnd with the needle's AddEventDelegate component; after a move that
        // plays an animation, that callback is the only place the buttons are enabled again.
        needleAnima.GetComponent<AddEventDelegate>().AddEvent(NeedleAnimaEnd);
        gauge = UpScreenGroup.GetUpObject("MeterBoxGauge").GetComponent<UI2DSprite>();
        buttonLeft = UpScreenGroup.GetUpObject("MeterBoxLeftKeySt3").GetComponent<Collider2D>();
        buttonRight = UpScreenGroup.GetUpObject("MeterBoxRightKeySt3").GetComponent<Collider2D>();
        
        //オブジェクトのActive
        ruler.SetActive(true);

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
        base.ItemUpScreen(itembox);

        //設定したアイテムに対してのみ入る
        if (itembox.ItemName == "item_st3_ruler")
        {
            AddToStartStageTextSend("定規", 0.02f, false, true, null, null);
        }
    }

    /// <summary>
    /// ゴミ箱(引出し)タップ
    /// </summary>
    #region TapTrashBox()
    public void TapTrashBox()
    {
        GetUpScreen.OnUpScreen("BookRoomTrashBox_St3", true);
        AddToStartStageTextSend("ゴミ箱_引き出し", 0.02f, false, true, null, null);
    } 
    #endregion

    /// <summary>
    /// 定規をゲット
    /// </summary>
    #region TapRuler()
    public void TapRuler()
    {
        // Setting the ruler flag here switches both button handlers over to the branches that
        // track step flags.
        GetItem.OnItemGet("item_st3_ruler", "ItemRuler", true);
        GetUpScreen.SelectUpScreenClose("BookRoomTrashBox_St3");
        GetUpScreen.OnUpScreen("ItemRuler", true);
        ruler.SetActive(false);
        AddToStartStageTextSend("定規", 0.02f, false, true, null, null);
        Session.SetBoolean("定規ゲット", true);
    } 
    #endregion

    /// <summary>
    /// デスク(ブックシェルフ付き)タップ
    /// </summary>
    #region TapDeskShelf()
    public void TapDeskShelf()
    {
        GetUpScreen.OnUpScreen("BookRoomDeskShelf_St3", true);
        AddToStartStageTextSend("ゴミ箱_引き出し", 0.02f, false, true, null, null);
    } 
    #endregion

    /// <summary>
    /// メーターをタップ
    /// </summary>
    #region TapMeter()
    public void TapMeter()
    {
        //初期化
        needle.transform.rotation = Quaternion.Euler(new Vector3(0, 0, -30f));
        // Every opening of the meter restarts the puzzle, so a partly entered sequence is lost
        // when the close-up is opened again.
        needlePos = 0;
        firstFlg = false;
        secondFlg = false;
        thirdFlg = false;
        fouthFlg = false;
        gauge.fillAmount = 0;

        GetUpScreen.OnUpScreen("MeterBoxOpenSt3", true);
        AddToStartStageTextSend("メーター", 0.02f, false, true, null, null);
    } 
    #endregion

    /// <summary>
    /// アップ画面で針を動かす
    /// </summary>
    #region TapMeterRightButton()
    public void TapMeterRightButton()
    {
        // With the ruler, a full solve from a fresh TapMeter is right, right, right, left, right,
        // right, left, left, left, which moves through positions 4, 2, 1 (first), 2 (second), 1, 3
        // (third), 1, 2 and 4 (fourth).
        if (Session.GetBoolean("定規ゲット", false))
        {
            // Disabling both colliders blocks further taps until NeedleAnimaEnd runs at the end of
            // the animation.
            buttonRight.enabled = false;
            buttonLeft.enabled = false;
            switch (needlePos)
            {
                case 0:
                    needleAnima.Play("4");
                    needlePos = 4;
                    break;
                case 4:
                    needleAnima.Play("2");
                    needlePos = 2;
                    break;
                case 2:
                    // With firstFlg and thirdFlg both set, this move breaks the sequence.
                    // Otherwise the needle goes to 1 and sets firstFlg, which also happens on the
                    // second visit to 2 after the left move has set secondFlg.
                    if (!firstFlg || !thirdFlg)
                    {
                        needleAnima.Play("1");
                        needlePos = 1;
                        firstFlg = true;
                    }
                    else
                    {
                        needleAnima.Play("待機");
                        needlePos = 0;

                        //初期化
                        firstFlg = false;
                        secondFlg = false;
                        thirdFlg = false;
                        gauge.fillAmount = 0;
                    }
                    break;
                case 1:
                    // Moving to 3 counts only after the first and second steps. Reaching 1 with
                    // thirdFlg already set, or without secondFlg, drops the needle back to 0 and
                    // clears the progress.
                    if (secondFlg && !thirdFlg)
                    {
                        needleAnima.Play("3");
                        needlePos = 3;
                        thirdFlg = true;
                    }
                    else if(thirdFlg)
                    {
                        needleAnima.Play("待機");
                        needlePos = 0;

                        //初期化
                        firstFlg = false;
                        secondFlg = false;
                        thirdFlg = false;
                        gauge.fillAmount = 0;
                    }
                    else
                    {
                        needleAnima.Play("待機");
                        needlePos = 0;
                        firstFlg = false;
                        gauge.fillAmount = 0;
                    }
                    break;
                // At position 3 there is no further right move, so no animation plays and the
                // buttons are re-enabled here directly.
                default:
                    buttonRight.enabled = true;
                    buttonLeft.enabled = true;
                    break;
            }
        }
        else
        {
            // Without the ruler the needle cycles 0, 4, 2, 1, 3 and back. No flag changes, so the
            // gauge, emptied by TapMeter, stays empty.
            buttonRight.enabled = false;
            buttonLeft.enabled = false;
            switch (needlePos)
            {
                case 0:
                    needleAnima.Play("4");
                    needlePos = 4;
                    break;
                case 4:
                    needleAnima.Play("2");
                    needlePos = 2;
                    break;
                case 2:
                    needleAnima.Play("1");
                    needlePos = 1;
                    break;
                case 1:
                    needleAnima.Play("3");
                    needlePos = 3;
                    break;
                default:
                    buttonRight.enabled = true;
                    buttonLeft.enabled = true;
                    break;
            }
        }
    } 
    #endregion

    /// <summary>
    /// アップ画面で針を動かす
    /// </summary>
    #region TapMeterLeftButton()
    public void TapMeterLeftButton()
    {
        if (Session.GetBoolean("定規ゲット", false))
        {
            buttonRight.enabled = false;
            buttonLeft.enabled = false;
            switch (needlePos)
            {
                // Moving left from 4 returns the needle to 0 and empties the gauge.
                case 4:
                    needleAnima.Play("待機");
                    needlePos = 0;

                    //初期化
                    gauge.fillAmount = 0;
                    break;
                case 2:
                    // Moving from 2 to 4 with thirdFlg set is the last step: it sets fouthFlg, and
                    // its animation end fills the gauge and clears the stage.
                    if (thirdFlg)
                    {
                        fouthFlg = true;
                        needleAnima.Play("1_2");
                        needlePos = 4;
                    }
                    else
                    {
                        needleAnima.Play("待機");
                        needlePos = 0;

                        //初期化
                        firstFlg = false;
                        secondFlg = false;
                        gauge.fillAmount = 0;
                    }
                    break;
                case 1:
                    // The first left move from 1 sets secondFlg. Once thirdFlg is set, the same
                    // move is allowed without changing any flag, which is the way back from 3
                    // toward the final step.
                    if (firstFlg && !secondFlg)
                    {
                        needleAnima.Play("1_1");
                        needlePos = 2;
                        secondFlg = true;
                    }
                    else if(thirdFlg)
                    {
                        needleAnima.Play("1_1");
                        needlePos = 2;
                    }
                    else
                    {
                        needleAnima.Play("待機");
                        needlePos = 0;

                        //初期化
                        firstFlg = false;
                        secondFlg = false;
                        gauge.fillAmount = 0;
                    }
                    break;
                case 3:
                    needleAnima.Play("1_3");
                    needlePos = 1;
                    break;
                // At 0 there is no left move, so nothing animates and the buttons are re-enabled
                // here.
                default:
                    buttonRight.enabled = true;
                    buttonLeft.enabled = true;
                    break;
            }
        }
        else
        {
            buttonRight.enabled = false;
            buttonLeft.enabled = false;
            switch (needlePos)
            {
                case 4:
                    needleAnima.Play("待機");
                    needlePos = 0;
                    break;
                case 2:
                    needleAnima.Play("1_2");
                    needlePos = 4;
                    break;
                case 1:
                    needleAnima.Play("1_1");
                    needlePos = 2;
                    break;
                case 3:
                    needleAnima.Play("1_3");
                    needlePos = 1;
                    break;
                default:
                    buttonRight.enabled = true;
                    buttonLeft.enabled = true;
                    break;
            }
        }
    } 
    #endregion

    /// <summary>
    /// ゲージのマナ
    /// </summary>
    #region GaugeMana()
    public void GaugeMana()
    {
        // The checks run in order and each later one overwrites the fill, so the highest step
        // reached wins; with firstFlg and secondFlg set, the gauge ends at 0.5.
        if (firstFlg && !fouthFlg)
        {
            gauge.fillAmount = 0.25f;
        }
        
        if (secondFlg && !fouthFlg)
        {
            gauge.fillAmount = 0.5f;
        }
        
        if(thirdFlg && !fouthFlg)
        {
            gauge.fillAmount = 0.75f;
        }
        
        // Fills the gauge and starts the clear sequence. NeedleAnimaEnd leaves the buttons
        // disabled from this point on.
        if(fouthFlg)
        {
            gauge.fillAmount = 1f;
            StartCoroutine(IStageClear());
        }
    } 
    #endregion

    /// <summary>
    /// メーターの針が動き出した後の処理
    /// </summary>
    #region NeedleAnimaEnd()
    public void NeedleAnimaEnd()
    {
        // Once fouthFlg is set, the buttons are not re-enabled, which ends input to the puzzle.
        if (!fouthFlg)
        {
            buttonRight.enabled = true;
            buttonLeft.enabled = true;
        }
        GaugeMana();
    } 
    #endregion

    /// <summary>
    /// テンキータップ
    /// </summary>
    #region TapTenkey()
    public void TapTenkey()
    {
        // Opens the wiring board close-up and shows a text from the common set rather than one of
        // this stage's texts.
        GetUpScreen.OnUpScreen("LabWiringBoard_St1", true);
        AddToStartCommonTextSend("使えない", 0.02f, false, true, null, null);
    } 
    #endregion
}
