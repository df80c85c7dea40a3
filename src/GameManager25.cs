/*
 * Runs stage 25. Init looks up the scene objects by name, sets whether each starts shown or
 * hidden, and shows the true-end memo when all twelve collection entries are marked collected.
 * IFade hides the bottom toolbar during the fade and the opening text. The main route runs from
 * the entrance memo through the drawer box code, the power button, the remote, the TV and the
 * carpet key to the exit door; Session flags 電池はめた, テレビ確認 and the key item gate each step. A side
 * route runs from the true-end memo through five lever taps to the watering can, which sets
 * トゥルーエンドへ so TapGoal loads Ending02 instead of Ending01.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameManager25 : BaseGameManager
{
    //開始するとき強制で登場させたいテキスト

    #region プレファブからセットするオブジェクト

    [SerializeField]
    private GameObject tutorial_start;

    #endregion プレファブからセットするオブジェクト

    #region ステージオブジェクト関数対象

    /// <summary>
    /// These objects are looked up by name in Init and stay null until it has run, so the handlers
    /// that toggle them depend on Init finishing first.
    /// </summary>
    private GameObject doubleMemo;
    private GameObject doubleMemo2;
    private GameObject doubleMemoObj;
    private GameObject shelfInBooks;
    private GameObject shelfRightDoor;
    private GameObject shelfOpen;
    private GameObject tvUpSide;
    private GameObject tvUpSine;
    private GameObject button1;
    private GameObject button2;
    private GameObject button3;
    private GameObject button4;
    private GameObject button5;
    private GameObject button6;
    private GameObject button7;
    private GameObject button8;
    private GameObject button9;
    private GameObject buttonKome;
    private GameObject button0;
    private GameObject buttonSharp;
    private GameObject itemRemocon;
    private GameObject itemPower;
    private GameObject memoObj1;
    private GameObject memoObj2;
    private GameObject itemKeyObj;
    private GameObject trueEndMemo;
    private GameObject wateringCan;
    private GameObject carpetKeyTop;
    private GameObject carpetKeyUnder;
    private GameObject carpetKeyOpenTop;
    private GameObject carpetKeyOpenUnder;

    #endregion ステージオブジェクト関数対象

    /// <summary>
    /// Counts lever taps made after the true-end memo was taken; the shatter fires only when it
    /// equals exactly 5, so later taps never fire it again.
    /// </summary>
    private int leverCount = 0;
    /// <summary>
    /// Key presses since the last wrong entry; TapOk needs exactly 3.
    /// </summary>
    private int numberCount = 0;

    /// <summary>
    /// Each flag is set when its key is pressed and cleared by a wrong entry in TapOk; TapOk reads
    /// only n2Flg, n0Flg and n3Flg, so order is not checked, e.g. 3, 0, 2 opens the box as well as
    /// 2, 0, 3.
    /// </summary>
    private bool n1Flg = false;
    private bool n2Flg = false;
    private bool n3Flg = false;
    private bool n4Flg = false;
    private bool n5Flg = false;
    private bool n6Flg = false;
    private bool n7Flg = false;
    private bool n8Flg = false;
    private bool n9Flg = false;
    private bool nKomeFlg = false;
    private bool n0Flg = false;
    /// <summary>
    /// Set by a second 0 in the same entry; that press also raises numberCount, so 2, 0, 0, 3 fails
    /// with a count of 4.
    /// </summary>
    private bool n0_2Flg = false;
    private bool nSharpFlg = false;
    /// <summary>
    /// False while memoObj1 is the visible page, true while memoObj2 is.
    /// </summary>
    private bool memoNum = false;

    /// <summary>
    /// keyGetFlg stops TapUpUCorLeft from showing the key again after TapGoalKey; openFlg makes
    /// TapUCorCarpetLeft go straight to the opened carpet screen once it has been opened.
    /// </summary>
    private bool keyGetFlg = false;
    private bool openFlg = false;

    private bool isAllCollected;

    #region 初期化処理

    /// <summary>
    /// ContextMenu lets this be run from the component's menu in the Unity editor; it only forwards
    /// to the base Cache.
    /// </summary>
    [ContextMenu("Cache")]
    private void Cache()
    {
        base.Cache();
    }

    protected override IEnumerator Init()
    {
		isAllCollected = CheckCollection();

        //開始位置の設定とステージの有効化
        GetStageGroup.SetLocation("工場_玄関");
        GetStageGroup.ActiveStage("玄関");

        #region ステージオブジェクトキャッシュ

        // Lookups use exact object names, so these strings must match the names of the scene
        // objects.
        doubleMemo = UpScreenGroup.GetUpObject("EntranceRightWallInMemoSt25");

        doubleMemo2 = UpScreenGroup.GetUpObject("EntranceRightWallInMemo2St25");

        doubleMemoObj = StageGroup.GetStageObject("St25Memo");

        shelfInBooks = UpScreenGroup.GetUpObject("寝室_棚_右引き出しInBooks");

        shelfRightDoor = UpScreenGroup.GetUpObject("寝室_棚_右引き出しOpen");

        shelfOpen = UpScreenGroup.GetUpObject("寝室_棚_右引き出しOpenInOpen");

        tvUpSide = StageGroup.GetStageObject("テレビゴール画面");

        tvUpSine = StageGroup.GetStageObject("テレビゴールマーク");

        button1 = UpScreenGroup.GetUpObject("Off01");

        button2 = UpScreenGroup.GetUpObject("Off02");

        button3 = UpScreenGroup.GetUpObject("Off03");

        button4 = UpScreenGroup.GetUpObject("Off04");

        button5 = UpScreenGroup.GetUpObject("Off05");

        button6 = UpScreenGroup.GetUpObject("Off06");

        button7 = UpScreenGroup.GetUpObject("Off07");

        button8 = UpScreenGroup.GetUpObject("Off08");

        button9 = UpScreenGroup.GetUpObject("Off09");

        buttonKome = UpScreenGroup.GetUpObject("Off米");

        button0 = UpScreenGroup.GetUpObject("Off0");

        buttonSharp = UpScreenGroup.GetUpObject("Off#");

        itemRemocon = UpScreenGroup.GetUpObject("BookRoomDeskShelfRemocon");

        itemPower = UpScreenGroup.GetUpObject("ItemBRemoconPowerSt25");

        memoObj1 = UpScreenGroup.GetUpObject("ItemMemoSt25");

        memoObj2 = UpScreenGroup.GetUpObject("ItemMemo2sSt25");

        itemKeyObj = UpScreenGroup.GetUpObject("CorridorCarpetGoalKey");

        trueEndMemo = UpScreenGroup.GetUpObject("CorridorCarpetHappyEndMemo");

        wateringCan = StageGroup.GetStageObject("ジョウロ");

        carpetKeyTop = UpScreenGroup.GetUpObject("CorridorCarpetKey3");

        carpetKeyUnder = UpScreenGroup.GetUpObject("CorridorCarpetKey4");

        carpetKeyOpenTop = UpScreenGroup.GetUpObject("CorridorCarpetKey1");

        carpetKeyOpenUnder = UpScreenGroup.GetUpObject("CorridorCarpetKey2");

        #endregion ステージオブジェクトキャッシュ

        #region ステージオブジェクトの初期化

        // Start state: the second memo page, the key, the opened drawer views, the TV goal screen
        // and the opened carpet pieces are hidden; the rest are shown.
        doubleMemo.SetActive(true);
        doubleMemo2.SetActive(true);
        doubleMemoObj.SetActive(true);

        shelfInBooks.SetActive(true);
        shelfRightDoor.SetActive(false);
        shelfOpen.SetActive(false);

        tvUpSide.SetActive(false);
        tvUpSine.SetActive(false);

        button1.SetActive(true);
        button2.SetActive(true);
        button3.SetActive(true);
        button4.SetActive(true);
        button5.SetActive(true);
        button6.SetActive(true);
        button7.SetActive(true);
        button8.SetActive(true);
        button9.SetActive(true);
        buttonKome.SetActive(true);
        button0.SetActive(true);
        buttonSharp.SetActive(true);

        itemRemocon.SetActive(true);
        itemPower.SetActive(true);

        memoObj1.SetActive(true);

        memoObj2.SetActive(false);

        itemKeyObj.SetActive(false);

        wateringCan.SetActive(true);

        carpetKeyTop.SetActive(true);
        carpetKeyUnder.SetActive(true);

        carpetKeyOpenTop.SetActive(false);
        carpetKeyOpenUnder.SetActive(false);

        #endregion ステージオブジェクトの初期化

        #region トゥルーエンド確認

        // Must run after the caching above, since it may activate trueEndMemo.
        TrueEndCheck();

        #endregion トゥルーエンド確認

        yield return null;
    }

    /// <summary>
    /// The bottom toolbar stays hidden and IsObjColl stays true through the fade and the opening
    /// text; IEventStrat restores both only after that text has been sent.
    /// </summary>
    protected override IEnumerator IFade()
    {
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = true;
        yield return StartCoroutine(base.IFade());

        // Banners are requested only when an AdManager instance exists.
        if (AdManager.Instance != null)
        {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");
        }
		
		if (AdManager.Instance != null) AdManager.Instance.IconHide();

        yield return StartCoroutine(IEventStrat());
    }
	
	private IEnumerator IEventStrat()
	{
        // Waits for the opening text to finish before giving back the toolbar and clearing
        // IsObjColl.
        yield return StartCoroutine(GetStageTextSend("ステージ開始イベント", 0.02f));
        GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = false;

        yield return null;
	}
	
	private IEnumerator IStageClear()
	{
        #region クリア演出
        // The clear text plays first; the toolbar and both close buttons are then turned off
        // before the clear event starts, so they are not available during it.
        yield return StartCoroutine(GetStageTextSend("ステージクリア", 0.02f));

        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetTextWindow.IsCloseButtonActive = false;
        GetUpScreen.IsCloseButton = false;

        GetStageClear.EventStart();
        #endregion クリア演出
	}


    #endregion 初期化処理

    #region テキスト

    /// <summary>
    /// SetTextのお話の設定
    /// </summary>
    protected override void SetText()
    {
        // No story text is set here: step is always 0 and the switch has only a default branch.
        int step = 0;

        switch (step)
        {
            default:
                break;
        }
    }

    #endregion テキスト

    #region イベント

    public override void OnStageMoveed()
    {
        base.OnStageMoveed();
    }

    #region 汎用メソッド

    /// <summary>
    /// After the base handling, queues the stage text that belongs to the shown item; names with no
    /// match add nothing. The texts are the same ones the pickup handlers below queue, e.g.
    /// リモコン（引き出しから） for item_st8_remote_controller.
    /// </summary>
    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);

        //追加テキスト
        if (itembox.ItemName == "item_st8_remote_controller") { AddToStartStageTextSend("リモコン（引き出しから）", 0.02f); }

        //追加テキスト
        if (itembox.ItemName == "item_st25_remote_controller") { AddToStartStageTextSend("リモコン（パワーボタンつけた）"); }

        //追加テキスト
        if (itembox.ItemName == "item_st25_btn_memo1") { AddToStartStageTextSend("メモどちらとも"); }

        //追加テキスト
        if (itembox.ItemName == "item_st25_btn_Power_supply") { AddToStartStageTextSend("四角ボタン"); }

        //追加テキスト
        if (itembox.ItemName == "item_st25_btn_key") { AddToStartStageTextSend("玄関の鍵"); }
    }

    #endregion 汎用メソッド

    #region 玄関

    /// <summary>
    /// 玄関の右壁のペイントタップ
    /// </summary>
    public void TapPaintBackWallLeft() { GetUpScreen.OnUpScreen("EntranceRightWallDoorSt25"); }

    #region 上画面
    //3点リーダー
    /// <summary>
    /// 3点りーダーこっちのメモ
    /// </summary>
    public void TapUpMemo()
    {
        // Gives the memo and shows its screen, then hides all three entrance memo objects, since
        // the one item covers both memos.
        GetItem.OnItemGet("item_st25_btn_memo1", "ItemMemoSt25");
        GetUpScreen.SelectUpScreenClose("ItemMemoSt25");
        GetUpScreen.OnUpScreen("ItemMemoSt25");

        //玄関メモ非表示
        doubleMemo.SetActive(false);
        doubleMemo2.SetActive(false);
        doubleMemoObj.SetActive(false);

        //追加テキスト
        AddToStartStageTextSend("メモどちらとも");
    }

    /// <summary>
    /// メモタップ（表示切替）
    /// </summary>
    public void TapMemoChange()
    {
        // Flips between the two memo pages on each tap.
        if (!memoNum)
        {
            memoObj1.SetActive(false);
            memoObj2.SetActive(true);
            memoNum = true;
        }
        else
        {
            memoObj1.SetActive(true);
            memoObj2.SetActive(false);
            memoNum = false;
        }
    }

    #endregion 上画面

    #endregion 玄関

    #region 寝室

    /// <summary>
    /// 寝室の棚のタップ
    /// </summary>
    public void SleepRoomShelf() { GetUpScreen.OnUpScreen("SleepRoomShelfSt25"); }

    #region 上画面

    /// <summary>
    /// 寝室の棚右下段引き出しタップ（本表示）
    /// </summary>
    public void TapShelfRightDoor() { shelfRightDoor.SetActive(true); }

    /// <summary>
    /// 寝室の棚右下段引き出し本タップ（本非表示）
    /// </summary>
    public void TapShelfBooks() { shelfInBooks.SetActive(false); }

    /// <summary>
    /// 寝室の棚右下段引き出しの穴タップ（表示切替）
    /// </summary>
    public void TapHole()
    {
        shelfRightDoor.SetActive(false);
        shelfOpen.SetActive(true);
    }

    /// <summary>
    /// 寝室の棚右下段引き出し引き出しの箱タップ（上表示）
    /// </summary>
    public void TapBox()
    {
        GetUpScreen.OnUpScreen("ItemBoxCloseSt25");

        //追加テキスト
        AddToStartStageTextSend("箱");
    }

    #endregion 上画面

    #region 箱

    /// <summary>
    /// 箱タップ（上表示）
    /// </summary>
    public void TapUpBox() { GetUpScreen.OnUpScreen("BoxTenkeySt25"); }

    /// <summary>
    /// テンキー１
    /// </summary>
    public void Tenkey1()
    {
        // Each key records its flag, hides its button as press feedback, counts the press and
        // schedules TenkeyReSet after 0.3 seconds; the other keys follow the same steps. Invoke
        // finds TenkeyReSet by its name string, so renaming that method breaks every key without a
        // compile error.
        n1Flg = true;
        button1.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.3f);
    }

    /// <summary>
    /// テンキー２
    /// </summary>
    public void Tenkey2()
    {
        n2Flg = true;
        button2.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.3f);
    }

    /// <summary>
    /// テンキー３
    /// </summary>
    public void Tenkey3()
    {
        n3Flg = true;
        button3.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.3f);
    }

    /// <summary>
    /// テンキー４
    /// </summary>
    public void Tenkey4()
    {
        n4Flg = true;
        button4.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.3f);
    }

    /// <summary>
    /// テンキー５
    /// </summary>
    public void Tenkey5()
    {
        n5Flg = true;
        button5.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.3f);
    }

    /// <summary>
    /// テンキー６
    /// </summary>
    public void Tenkey6()
    {
        n6Flg = true;
        button6.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.3f);
    }

    /// <summary>
    /// テンキー７
    /// </summary>
    public void Tenkey7()
    {
        n7Flg = true;
        button7.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.3f);
    }

    /// <summary>
    /// テンキー８
    /// </summary>
    public void Tenkey8()
    {
        n8Flg = true;
        button8.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.3f);
    }

    /// <summary>
    /// テンキー９
    /// </summary>
    public void Tenkey9()
    {
        n9Flg = true;
        button9.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.3f);
    }

    /// <summary>
    /// 米テンキークリア
    /// </summary>
    public void TenkeyKome()
    {
        nKomeFlg = true;
        buttonKome.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.3f);
    }

    /// <summary>
    /// テンキー０
    /// </summary>
    public void Tenkey0()
    {
        // The first 0 sets n0Flg and any later 0 sets n0_2Flg; both count as a press.
        if (n0Flg == false)
        {
            n0Flg = true;
            button0.SetActive(false);
            numberCount++;
            AudioController.Play("TenkeyInput");
            Invoke("TenkeyReSet", 0.3f);
        }
        else
        {
            n0_2Flg = true;
            button0.SetActive(false);
            numberCount++;
            AudioController.Play("TenkeyInput");
            Invoke("TenkeyReSet", 0.3f);
        }
    }

    /// <summary>
    /// #テンキー
    /// </summary>
    public void TenkeySharp()
    {
        nSharpFlg = true;
        buttonSharp.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.3f);
    }

    /// <summary>
    /// テンキー決定ボタン
    /// </summary>
    public void TapOk()
    {
        AudioController.Play("TenkeyInput");
        // Opens the box only for exactly three presses that include 2, 0 and 3; any other entry
        // clears the flags and count and shows the wrong-entry text. Success resets nothing, so
        // further presses keep counting from 3.
        if (numberCount == 3 && n2Flg == true && n0Flg == true && n3Flg == true)
        {
            GetUpScreen.SelectUpScreenClose("ItemBoxOpenSt25");
            GetUpScreen.OnUpScreen("ItemBoxOpenSt25");
            AudioController.Play("BoxOpen");
        }
        else
        {
            n1Flg = false;
            n2Flg = false;
            n3Flg = false;
            n4Flg = false;
            n5Flg = false;
            n6Flg = false;
            n7Flg = false;
            n8Flg = false;
            n9Flg = false;
            nKomeFlg = false;
            n0Flg = false;
            nSharpFlg = false;
            numberCount = 0;
            AddToStartCommonTextSend("テンキー入力間違い");
        }
    }

    /// <summary>
    /// テンキーぼたん再表示
    /// </summary>
    public void TenkeyReSet()
    {
        // Shows every keypad button again; each press schedules its own call, so rapid presses
        // each bring the buttons back 0.3 seconds later.
        button1.SetActive(true);
        button2.SetActive(true);
        button3.SetActive(true);
        button4.SetActive(true);
        button5.SetActive(true);
        button6.SetActive(true);
        button7.SetActive(true);
        button8.SetActive(true);
        button9.SetActive(true);
        buttonKome.SetActive(true);
        button0.SetActive(true);
        buttonSharp.SetActive(true);

        buttonKome.SetActive(true);
        button0.SetActive(true);
        buttonSharp.SetActive(true);
    }


    #endregion 箱

    #endregion 寝室

    #region ボタン

    /// <summary>
    /// 四角のボタンをゲット
    /// </summary>
    public void TapPowerButton()
    {
        // Pickups here and below follow one order: give the item, show its screen, hide the scene
        // object so it cannot be tapped again, then queue its text.
        GetItem.OnItemGet("item_st25_btn_Power_supply", "ItemRemoConPowSt25");
        GetUpScreen.SelectUpScreenClose("ItemRemoConPowSt25");
        GetUpScreen.OnUpScreen("ItemRemoConPowSt25");
        itemPower.SetActive(false);

        //追加テキスト
        AddToStartStageTextSend("四角ボタン");
    }

    #endregion ボタン

    #region リモコン

    /// <summary>
    /// 机の引き出しのタップ
    /// </summary>
    public void TapBookRoomDeskShelf() { GetUpScreen.OnUpScreen("BookRoomDeskShelf_St25"); }

    /// <summary>
    /// リモコンゲット
    /// </summary>
    public void TapRemocon()
    {
        GetItem.OnItemGet("item_st8_remote_controller", "ItemRemoconBeforeSt25");
        GetUpScreen.SelectUpScreenClose("ItemRemoconBeforeSt25");
        GetUpScreen.OnUpScreen("ItemRemoconBeforeSt25");
        itemRemocon.SetActive(false);

        //追加テキスト
        AddToStartStageTextSend("リモコン（引き出しから）");
    }

    /// <summary>
    /// 四角のボタンをリモコンにつける
    /// </summary>
    public void TapPowerButtonPlusRemocon()
    {
        // Combining works from either side: this handler needs the plain remote already held,
        // TapRemoconPlusPowerButton needs the power button. Both use up the two parts, give the
        // combined remote and set 電池はめた, which TapTvUpSide checks.
        if (Session.GetBoolean("item_st8_remote_controller", false))
        {
            GetItem.ItemUsed("item_st25_btn_Power_supply");
            GetItem.ItemUsed("item_st8_remote_controller");
            GetItem.OnItemGet("item_st25_remote_controller", "ItemRemoConSt25");
            GetUpScreen.SelectUpScreenClose("ItemRemoConSt25");
            GetUpScreen.OnUpScreen("ItemRemoConSt25");
            Session.SetBoolean("電池はめた", true);

            //追加テキスト
            AddToStartStageTextSend("リモコン（パワーボタンつけた）");
        }
    }

    /// <summary>
    /// リモコンに四角のボタンをつける
    /// </summary>
    public void TapRemoconPlusPowerButton()
    {
        // Mirror of TapPowerButtonPlusRemocon with the power button as the condition.
        if (Session.GetBoolean("item_st25_btn_Power_supply", false))
        {
            GetItem.ItemUsed("item_st25_btn_Power_supply");
            GetItem.ItemUsed("item_st8_remote_controller");
            GetItem.OnItemGet("item_st25_remote_controller", "ItemRemoConSt25");
            GetUpScreen.SelectUpScreenClose("ItemRemoConSt25");
            GetUpScreen.OnUpScreen("ItemRemoConSt25");
            Session.SetBoolean("電池はめた", true);

            //追加テキスト
            AddToStartStageTextSend("リモコン（パワーボタンつけた）");
        }
    }

    /// <summary>
    /// テレビのリモコン上画面のタップ
    /// </summary>
    public void TapTvUpSide()
    {
        // Needs both 電池はめた and the combined remote; on success the remote is used up, the TV goal
        // screen appears, the carpet key pieces switch to their opened versions, and テレビ確認 lets
        // TapUpUCorLeft open the carpet.
        if (Session.GetBoolean("電池はめた", false) && Session.GetBoolean("item_st25_remote_controller", false))
        {
            GetItem.ItemUsed("item_st25_remote_controller");

            tvUpSide.SetActive(true);
            tvUpSine.SetActive(true);

            //追加テキスト
            AddToStartStageTextSend("テレビタップ");

            carpetKeyTop.SetActive(false);
            carpetKeyUnder.SetActive(false);

            carpetKeyOpenTop.SetActive(true);
            carpetKeyOpenUnder.SetActive(true);

            Session.SetBoolean("テレビ確認", true);
        }
    }
    #endregion リモコン

    #region 廊下

    /// <summary>
    /// 廊下か階段か迷っているカーペット
    /// </summary>
    public void TapUCorCarpetLeft()
    {
        if (openFlg == false)
        {
            GetUpScreen.OnUpScreen("CorridorCarpet_St25");
        }
        else
        {
            GetUpScreen.OnUpScreen("CorridorCarpetOpen_St25");
        }
    }

    #region 上画面

    /// <summary>
    /// 上画面の左上右下カーペット
    /// </summary>
    public void TapUpUCorLeft()
    {
        // The carpet opens only after the TV step; the key is shown only while keyGetFlg is false,
        // so reopening after the pickup shows no key.
        if (Session.GetBoolean("テレビ確認", false))
        {
            GetUpScreen.SelectUpScreenClose("CorridorCarpetOpen_St25");
            GetUpScreen.OnUpScreen("CorridorCarpetOpen_St25");
            openFlg = true;

            if (keyGetFlg == false)
            {
                itemKeyObj.SetActive(true);
            }
        }
        else
        {
            AddToStartCommonTextSend("開かない");
        }
    }

    /// <summary>
    /// 玄関の鍵ゲット
    /// </summary>
    public void TapGoalKey()
    {
        GetItem.OnItemGet("item_st25_btn_key", "ItemGoalKeySt25");
        GetUpScreen.OnUpScreen("ItemGoalKeySt25");
        itemKeyObj.SetActive(false);
        keyGetFlg = true;

        //追加テキスト
        AddToStartStageTextSend("玄関の鍵");
    }

    /// <summary>
    /// 鍵ゲット後に玄関の鍵タップでクリア
    /// </summary>
    public void TapGoal()
    {
        // The exit needs the key. The clear is saved as ステージ25_クリア = 1, the same form
        // SceneLabel.Init builds from ステージ, the number and _クリア, before the ending is chosen by
        // トゥルーエンドへ.
        if (Session.GetBoolean("item_st25_btn_key", false))
        {
            AudioController.Play("KeyOpen");
            PlayerPrefs.SetInt("ステージ25_クリア", 1);

            if (Session.GetBoolean("トゥルーエンドへ", false))
            {
                Singleton<FadeManager>.Instance.LoadLevel("Ending02");
            }
            else
            {
                Singleton<FadeManager>.Instance.LoadLevel("Ending01");
            }
        }
        else
        {
            AddToStartCommonTextSend("外への出口ドア");
        }
    }

    /// <summary>
    /// トゥルーエンドメモゲット
    /// </summary>
    public void TapTrueEndMemo()
    {
        // Sets トゥルーエンドのメモゲット, which TapBookRoomLever requires before it counts any tap.
        GetItem.OnItemGet("item_st25_btn_memo_happyend", "ItemTrueEndMemo");
        GetUpScreen.OnUpScreen("ItemTrueEndMemo");
        trueEndMemo.SetActive(false);
        Session.SetBoolean("トゥルーエンドのメモゲット", true);

        //追加テキスト
        AddToStartStageTextSend("レバーメモ");
    }

    #endregion 上画面

    #endregion 廊下

    #region タイトル裏

    /// <summary>
    /// レバータップ
    /// </summary>
    public void TapBookRoomLever()
    {
        // Taps before the memo is taken do nothing and are not counted; after it, each tap runs
        // the base lever step, e.g. taps 1 to 4 only move the lever and tap 5 also calls
        // BookRoomShatterSt25.
        if (Session.GetBoolean("トゥルーエンドのメモゲット", false))
        {
 			TapBookRoomLeverSt25();
            leverCount++;

            if (leverCount == 5)
            {
                BookRoomShatterSt25();
            }
        }
    }
    public void LeverTweenEnd()
    {
        TweenEndLeverSt25();
    }
    #region 本棚

    /// <summary>
    /// 割れた時の演出
    /// </summary>
    public void ShatterTweenEnd()
    {
        // Plays the watering can's TweenPosition forward; its collider is turned on only in
        // WateringCanTweenEnd.
        wateringCan.GetComponent<TweenPosition>().PlayForward();
    }

    /// <summary>
    /// ジョウロの演出
    /// </summary>
    public void WateringCanTweenEnd()
    {
        wateringCan.GetComponent<Collider2D>().enabled = true;
    }

    /// <summary>
    /// ジョウロタップ
    /// </summary>
    public void TapWateringCan()
    {
        // Sets トゥルーエンドへ, which makes TapGoal load Ending02.
        GetItem.OnItemGet("item_st25_btn_Watering_can", "ItemWateringCan");
        GetUpScreen.OnUpScreen("ItemWateringCan");
        wateringCan.SetActive(false);
        Session.SetBoolean("トゥルーエンドへ", true);

        //追加テキスト
        AddToStartStageTextSend("ジョウロ");
    }

    #endregion 本棚

    #endregion タイトル裏

    #region 共通

    /// <summary>
    /// Counts collection entries 1 to 12 whose PlayerPrefs value equals COLLECT_CLEAR.GET, with
    /// missing keys read as 0, and shows trueEndMemo only when all twelve match. Keys are コレクション_
    /// plus two digits, e.g. i = 0 gives 01 and i = 11 gives (12 / 10) % 10 = 1 and 12 % 10 = 2, so
    /// 12.
    /// </summary>
    private void TrueEndCheck()
    {
        int collectionSum = 0;

        for(int i = 0; i < 12; i++)
        {
            // その回数が10の位の数を求める
			int ten = ((i + 1) / 10) % 10;

            // 1の位の数を求める
			int one = ((i + 1) / 1) % 10;

            if (PlayerPrefs.GetInt("コレクション_" + ten + one, 0) == (int)COLLECT_CLEAR.GET) 
            {
                collectionSum++;
            }
        }


        if (collectionSum == 12)
        {
            trueEndMemo.SetActive(true);
        }
    }

    /// <summary>
    /// Declared with new, so it hides the base method rather than overriding it; a call through a
    /// BaseGameManager reference still runs the base version.
    /// </summary>
    public new void TapWater()
    {
        base.TapWater();
    }
    #endregion 共通
    #endregion
}
