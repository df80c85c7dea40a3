/*
 * Runs one stage's puzzles. Init looks up the letter keys, the box and the memo and shows them
 * all. IFade hides the bottom toolbar while the base fade, the banners and the opening text run.
 * The public Tap and Tenkey handlers, which nothing in this class calls, then advance the puzzle.
 * The letter keypad records presses in per-letter flags plus a counter, and TapOk checks that
 * state before starting IStageClear. Progress that must outlive a single call, such as whether the
 * painting was moved or the water has run, is kept in Session booleans as well as in the class's
 * own fields.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameManager22 : BaseGameManager
{
 
    #region 変数定義域

    /********************************/
    /* Inspector上からアタッチする
     * 変数定義域
    /********************************/

    [SerializeField]
    GameObject tutorial_start;
    /// <summary>
    /// Letter keys of the box keypad, looked up by name in Init. Each Tenkey method hides its own
    /// key, and a wrong TapOk shows all nine again.
    /// </summary>
    GameObject buttonT;
    GameObject buttonZ;
    GameObject buttonN;
    GameObject buttonR;
    GameObject buttonS;
    GameObject buttonO;
    GameObject buttonE;
    GameObject buttonH;
    GameObject buttonF;
    /// <summary>
    /// Tween on the left entrance painting; it is played forward only by the first
    /// TapEntranceArtLeft.
    /// </summary>
    TweenPosition artLeft;
    /// <summary>
    /// Scene objects for the box and the memo, deactivated by TapBox and TapMemo once their items
    /// are taken.
    /// </summary>
    GameObject boxItem;
    GameObject memoItem;

    /// <summary>
    /// Number of letter keys pressed since the last reset; TapOk needs exactly 4.
    /// </summary>
    int alphaCount;
    int screwCount;
    /// <summary>
    /// Tracks whether the water is on in this class; TapWater toggles it, and the memo swap
    /// requires it to be true.
    /// </summary>
    bool waterFlg;

    /// <summary>
    /// One flag per letter key, set when that key is pressed and all cleared together after a wrong
    /// TapOk.
    /// </summary>
    bool aTFlg;
    bool aZFlg;
    bool aNFlg;
    bool aRFlg;
    bool aSFlg;
    bool aOFlg;
    bool aEFlg;
    bool aHFlg;
    bool aFFlg;
    #endregion

    //--------------------------------------------------------

    #region Monobehaviourメソッド
    [ContextMenu("Cache")]
    new void Cache()
    {
        // Listed in the Inspector context menu as Cache; it hides the base member and only
        // forwards to it.
        base.Cache();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override IEnumerator Init()
    {
        GetStageGroup.SetLocation("工場");
        GetStageGroup.ActiveStage("洗面所");
        //
        buttonT = UpScreenGroup.GetUpObject("Off01");
        buttonZ = UpScreenGroup.GetUpObject("Off02");
        buttonN = UpScreenGroup.GetUpObject("Off03");
        buttonR = UpScreenGroup.GetUpObject("Off04");
        buttonS = UpScreenGroup.GetUpObject("Off05");
        buttonO = UpScreenGroup.GetUpObject("Off06");
        buttonE = UpScreenGroup.GetUpObject("Off07");
        buttonH = UpScreenGroup.GetUpObject("Off08");
        buttonF = UpScreenGroup.GetUpObject("Off09");
        artLeft = StageGroup.GetStageObject("玄関_絵画左").GetComponent<TweenPosition>();
        boxItem = UpScreenGroup.GetUpObject("EntranceCarpetRightBoxItem");
        memoItem = UpScreenGroup.GetUpObject("ArtBackMemoItemSt22");

        // All nine keys and both item objects start visible, so the keypad begins full and the box
        // and memo are still in place.
        buttonT.SetActive(true);
        buttonZ.SetActive(true);
        buttonN.SetActive(true);
        buttonR.SetActive(true);
        buttonS.SetActive(true);
        buttonO.SetActive(true);
        buttonE.SetActive(true);
        buttonH.SetActive(true);
        buttonF.SetActive(true);
        boxItem.SetActive(true);
        memoItem.SetActive(true);
        yield return null;
    }

    /// <summary>
    /// Fade演出
    /// </summary>
    protected override IEnumerator IFade()
    {
        /********************************
         * 必要であれば記入
        ********************************/
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        // IsObjColl stays true, and the bottom toolbar stays hidden, until IEventStrat has
        // finished the opening text.
        GetStageGroup.IsObjColl = true;

        /********************************
         * フェードを解除するコルーチン
         * 絶対に消さない事
        ********************************/
        yield return StartCoroutine(base.IFade());

        #region バナー設定

        // Banner calls are skipped when no AdManager instance exists.
        if (AdManager.Instance != null)
        {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
        }
        if (AdManager.Instance != null)
            AdManager.Instance.IconHide();

        #endregion

        // The opening text starts only after the fade and banner setup have completed.
        yield return StartCoroutine(IEventStrat());
    }

    /// <summary>
    /// 画面表示時のイベント
    /// </summary>
    IEnumerator IEventStrat()
    {
        // Waits for the whole opening text before giving the toolbar back and resetting IsObjColl.
        yield return StartCoroutine(GetStageTextSend("ステージ開始イベント", 0.02f, true, true, null, null));
        /********************************
         * 必要であれば記入
        ********************************/
        GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = false;
        yield return null;
    }
    #endregion

    //--------------------------------------------------------

    #region ステージ進行に関わるメソッド

    /// <summary>
    /// ステージクリア時のイベント
    /// </summary>
    IEnumerator IStageClear()
    {
        /********************************
         * ステージクリア時に見せるテキストを
         * 引数に入れて使う
        ********************************/
        yield return StartCoroutine(GetStageTextSend("ステージクリア", 0.02f, true, true, null, null));

        // After the clear text, the toolbar and both close buttons are turned off before the clear
        // event starts.
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);

        GetTextWindow.IsCloseButtonActive = false;
        GetUpScreen.IsCloseButton = false;

        // クリアイベント
        GetStageClear.EventStart(null);
    }
    #endregion

    //--------------------------------------------------------

    #region テキスト設定セクション

    /// <summary>
    /// テキスト設定
    /// </summary>
    protected override void SetText()
    {
    }
    #endregion

    //--------------------------------------------------------

    #region イベントメソッド

    /// <summary>
    /// ステージ移動完了後のイベント
    /// </summary>
    public override void OnStageMoveed()
    {
        base.OnStageMoveed();
    }

    /// <summary>
    /// アイテムがアップされた時の
    /// イベント
    /// </summary>
    /// <param name="itembox"></param>
    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);
        // Each listed item name has its own stage text; other items get only the base behaviour.
        if (itembox.ItemName == "item_st22_box1")
        {
            // コメントを返すコルーチンを起動する
            AddToStartStageTextSend("箱");
        }
        if (itembox.ItemName == "item_st22_memo_1")
        {
            // コメントを返すコルーチンを起動する
            AddToStartStageTextSend("メモ");
        }
        if (itembox.ItemName == "item_st22_memo_2")
        {
            // コメントを返すコルーチンを起動する
            AddToStartStageTextSend("水＋メモ");
        }
    }

    public void TapEntranceCarpetRight()
    {
        GetUpScreen.OnUpScreen("EntranceCarpetOpenRightSt22", true);
        AddToStartCommonTextSend("オブジェクトアップ時");

    }

    public void TapBox()
    {
        // Adds the box item, closes any open view of the same name before reopening it, then hides
        // the scene box object.
        GetItem.OnItemGet("item_st22_box1","ItemBoxSt22",true);
        GetUpScreen.SelectUpScreenClose("ItemBoxSt22");
        GetUpScreen.OnUpScreen("ItemBoxSt22", true);
        AddToStartStageTextSend("箱");
        boxItem.SetActive(false);
    }

    public void TapUpBox()
    {
        // Opens the letter keypad for the box, closing an already open copy first.
        GetUpScreen.SelectUpScreenClose("BoxAlphaTenkeySt22");
        GetUpScreen.OnUpScreen("BoxAlphaTenkeySt22", true);
        AddToStartCommonTextSend("問題");
    }

    public void TenkeyT()
    {
        // Pressing a letter sets its flag, hides its key and counts one press; T is one of the
        // four letters TapOk requires.
        aTFlg = true;
        buttonT.SetActive(false);
        alphaCount++;
        AudioController.Play("TenkeyInput");
    }

    public void TenkeyZ()
    {
        // Z is not one of the letters TapOk checks, so pressing it only raises the count past 4
        // and makes the answer fail.
        aZFlg = true;
        buttonZ.SetActive(false);
        alphaCount++;
        AudioController.Play("TenkeyInput");
    }
    public void TenkeyN()
    {
        aNFlg = true;
        buttonN.SetActive(false);
        alphaCount++;
        AudioController.Play("TenkeyInput");
    }
    public void TenkeyR()
    {
        aRFlg = true;
        buttonR.SetActive(false);
        alphaCount++;
        AudioController.Play("TenkeyInput");
    }
    public void TenkeyS()
    {
        aSFlg = true;
        buttonS.SetActive(false);
        alphaCount++;
        AudioController.Play("TenkeyInput");
    }
    public void TenkeyO()
    {
        aOFlg = true;
        buttonO.SetActive(false);
        alphaCount++;
        AudioController.Play("TenkeyInput");
    }
    public void TenkeyE()
    {
        aEFlg = true;
        buttonE.SetActive(false);
        alphaCount++;
        AudioController.Play("TenkeyInput");
    }
    public void TenkeyH()
    {
        aHFlg = true;
        buttonH.SetActive(false);
        alphaCount++;
        AudioController.Play("TenkeyInput");
    }
    public void TenkeyF()
    {
        aFFlg = true;
        buttonF.SetActive(false);
        alphaCount++;
        AudioController.Play("TenkeyInput");
    }
    public void TapOk()
    {
        AudioController.Play("TenkeyInput");

        // Succeeds only when exactly four presses were made and they were N, O, T and E, in any
        // order. N, O, T, E gives count 4 and all four flags; adding Z gives count 5 and fails; N,
        // O, T alone gives count 3 and fails.
        if (alphaCount == 4 && aNFlg && aOFlg && aTFlg && aEFlg)
        {
            // Consumes the box item, shows the opened box and starts the clear sequence without
            // waiting for it.
            GetItem.ItemUsed("item_st22_box1");
            GetUpScreen.OnUpScreen("ItemBoxOpenSt22", true);
            AudioController.Play("BoxOpen");
            StartCoroutine(IStageClear());
        }
        else
        {
            // Any other input clears every flag, shows all keys again and resets the counter, so
            // the next attempt starts empty.
            aTFlg = false;
            aZFlg = false;
            aNFlg = false;
            aRFlg = false;
            aSFlg = false;
            aOFlg = false;
            aEFlg = false;
            aHFlg = false;
            aFFlg = false;
            buttonT.SetActive(true);
            buttonZ.SetActive(true);
            buttonN.SetActive(true);
            buttonR.SetActive(true);
            buttonS.SetActive(true);
            buttonO.SetActive(true);
            buttonE.SetActive(true);
            buttonH.SetActive(true);
            buttonF.SetActive(true);
            alphaCount = 0;
        }
    }

    public void TapEntranceArtLeft()
    {
        // The first tap slides the painting aside and records this in the session; every later tap
        // opens the table view instead.
        if (Session.GetBoolean("絵画外した", false))
        {
            GetUpScreen.OnUpScreen("ArtTableSt22", true);
        }
        else
        {
            artLeft.PlayForward();
            Session.SetBoolean("絵画外した", true);
        }
    }

    public void TapUpArt()
    {
        GetUpScreen.SelectUpScreenClose("ArtBackSt22");
        GetUpScreen.OnUpScreen("ArtBackSt22", true);
        AddToStartCommonTextSend("オブジェクトアップ時");
    }

    public void TapMemo()
    {
        // Same pattern as TapBox: add the memo item, reopen its view, play its text, hide the
        // scene memo.
        GetItem.OnItemGet("item_st22_memo_1", "ItemMemoTableSt22", true);
        GetUpScreen.SelectUpScreenClose("ItemMemoTableSt22");
        GetUpScreen.OnUpScreen("ItemMemoTableSt22", true);
        AddToStartStageTextSend("メモ");
        memoItem.SetActive(false);
    }

    public void TapWater()
    {
        // The memo is swapped only when waterFlg is true, the session says water has run, and the
        // session flag named after the first memo is set. Example: tap once to turn the water on,
        // then tap again while holding the memo to get the second memo; waterFlg stays true.
        if (waterFlg && Session.GetBoolean("水出てる",false) && Session.GetBoolean("item_st22_memo_1", false))
        {
            GetItem.ItemUsed("item_st22_memo_1");
            GetItem.OnItemGet("item_st22_memo_2", "ItemMemoBackSt22", true);
            GetUpScreen.SelectUpScreenClose("ItemMemoBackSt22");
            GetUpScreen.OnUpScreen("ItemMemoBackSt22", true);
            AudioController.Play("WetWater");
            AddToStartStageTextSend("水＋メモ");
        }
        else
        {
            // Otherwise each tap toggles the water through the base handler. The session flag is
            // only set to true here, so turning the water off leaves it set.
            if (!waterFlg)
            {
                base.TapWater();
                waterFlg = true;
                Session.SetBoolean("水出てる", true);
            }
            else
            {
                base.TapWater();
                waterFlg = false;
            }
        }
    }
    #endregion


}
