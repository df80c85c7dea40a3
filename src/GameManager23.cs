/*
 * Runs a later stage built on the same base manager. Init looks up the keypad keys, book pages,
 * star, light and fence objects and sets each one's starting visibility, and IFade and IEventStrat
 * run the fade, the banners and the opening text. The public handlers then move the player through
 * a chain of items. The book is flipped by a short Invoke chain that can reveal a star and, on the
 * fourth flip, a collection diary. The star is fitted to the room light to get a bulb, and the
 * bulb lights the fence. The phone keypad tracks presses in per-key flags and a counter, and TapOk
 * checks them before starting IStageClear. Progress across calls lives in Session booleans, and
 * the diary collection lives in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class GameManager23 : BaseGameManager
{
    #region 変数定義域

    /********************************/
    /* Inspector上からアタッチする
     * 変数定義域
    /********************************/

    [SerializeField]
    GameObject tutorial_start;


    /// <summary>
    /// Phone keypad keys; each press hides one key, and TenkeyReSet shows all of them again half a
    /// second later.
    /// </summary>
    GameObject button1;
    GameObject button2;
    GameObject button3;
    GameObject button4;
    GameObject button5;
    GameObject button6;
    GameObject button7;
    GameObject button8;
    GameObject button9;
    GameObject buttonKome;
    GameObject button0;
    GameObject buttonSharp;
    /// <summary>
    /// Two page-turn frames, shown in turn by PageUp and PageUp2 during each flip.
    /// </summary>
    GameObject bookPage;
    GameObject bookPageAfter;
    /// <summary>
    /// Star lying in the open book; Page2 shows it until the star has been taken.
    /// </summary>
    GameObject itemStar;
    /// <summary>
    /// Star fitted to the room light, hidden until TapUpLight uses the star item.
    /// </summary>
    GameObject lightStar;
    /// <summary>
    /// Fence objects: TapUpFenceLeft hides the closed left fence, and the dark and lit versions are
    /// swapped when the bulb is fitted.
    /// </summary>
    GameObject nCorFenceleft;
    GameObject fenceShadow;
    GameObject fenceLight;
    /// <summary>
    /// The book in the scene and the room light, each hidden once its item has been taken.
    /// </summary>
    GameObject bookItem;
    GameObject bookRoomLight;
    /// <summary>
    /// Collection diary page, shown on the fourth flip while the collection key is absent from
    /// PlayerPrefs.
    /// </summary>
    GameObject devDiary7;


    /// <summary>
    /// Number of keypad presses since the last reset; TapOk needs exactly 3.
    /// </summary>
    int numberCount;
    /// <summary>
    /// Completed page flips. This class never resets it, so the diary can appear only on the flip
    /// that brings it to exactly 4.
    /// </summary>
    int bookCount;
    bool waterFlg;

    bool n1Flg;
    bool n2Flg;
    bool n3Flg;
    bool n4Flg;
    bool n5Flg;
    /// <summary>
    /// Second press of 5: Tenkey5 sets n5Flg on the first press and this flag on any later press.
    /// </summary>
    bool n5_2Flg;
    bool n6Flg;
    bool n7Flg;
    bool n8Flg;
    bool n9Flg;
    bool nKomeFlg;
    bool n0Flg;
    bool nSharpFlg;
    /// <summary>
    /// True while the star or the diary is waiting in the book; TapUpBook does nothing while either
    /// one is true.
    /// </summary>
    bool starFlg;
    bool diaryFlg;

    #endregion

    //--------------------------------------------------------

    #region Monobehaviourメソッド
    [ContextMenu("Cache")]
    new void Cache()
    {
        base.Cache();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    protected override IEnumerator Init()
    {
        GetStageGroup.SetLocation("工場_玄関");
        GetStageGroup.ActiveStage("玄関");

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
        bookPage = UpScreenGroup.GetUpObject("ItemBookPage2St23");
        bookPageAfter = UpScreenGroup.GetUpObject("ItemBookPage2St23After");
        itemStar = UpScreenGroup.GetUpObject("ItemBookPage2RightItemStarSt23");
        lightStar = UpScreenGroup.GetUpObject("LightOff_St23StarIn");
        nCorFenceleft = UpScreenGroup.GetUpObject("FenceNCor_Left");
        fenceShadow = UpScreenGroup.GetUpObject("FenceNCor_LeftOpen");
        fenceLight = UpScreenGroup.GetUpObject("FenceNCor_LeftOpenLightUp");
        bookItem = StageGroup.GetStageObject("St23本");
        bookRoomLight = StageGroup.GetStageObject("St13以降ライト");
        devDiary7 = UpScreenGroup.GetUpObject("CollectionDevDiary7");


        // Keys start visible. The page frames, the book star and the fitted star start hidden, the
        // fence is closed and dark, and the book and room light are present in the scene.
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
        bookPage.SetActive(false);
        bookPageAfter.SetActive(false);
        itemStar.SetActive(false);
        lightStar.SetActive(false);
        nCorFenceleft.SetActive(true);
        fenceShadow.SetActive(true);
        fenceLight.SetActive(false);
        bookItem.SetActive(true);
        bookRoomLight.SetActive(true);
        devDiary7.SetActive(false);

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

        yield return StartCoroutine(IEventStrat());

    }

    /// <summary>
    /// 画面表示時のイベント
    /// </summary>
    IEnumerator IEventStrat()
    {
        // Waits for the full opening text before handing the toolbar back and resetting IsObjColl.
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
        if (itembox.ItemName == "item_st23_star2")
        {
            // コメントを返すコルーチンを起動する
            AddToStartStageTextSend("星");
        }
        if (itembox.ItemName == "item_st23_light1")
        {
            // コメントを返すコルーチンを起動する
            AddToStartStageTextSend("電球");
        }
    }


      #region ステージ２３進行に関わるメソッド
    public void TapEntranceBook()
    {
        // The book is registered as item_st22_book, the same name that TapBookInStar and
        // TapBookInDevDiary later consume.
        GetItem.OnItemGet("item_st22_book", "ItemBookSt23", true);
        GetUpScreen.SelectUpScreenClose("ItemBookSt23");
        GetUpScreen.OnUpScreen("ItemBookSt23", true);
        bookItem.SetActive(false);
    }

    public void TapUpBook()
    {
        // A flip starts only when neither the star nor the diary is waiting; the star is hidden
        // before the page frames play.
        if (!starFlg && !diaryFlg)
        {
            itemStar.SetActive(false);
            // PageUp, PageUp2 and Page2 run in sequence through Invoke, 0.1 seconds apart, so a
            // full flip takes about 0.3 seconds.
            Invoke("PageUp", 0.1f);
        }
    }

    public void PageUp()
    {
        AudioController.Play("TurnPaper");
        bookPage.SetActive(true);
        Invoke("PageUp2", 0.1f);
    }

    public void PageUp2()
    {
        bookPage.SetActive(false);
        bookPageAfter.SetActive(true);
        Invoke("Page2", 0.1f);
    }

    public void Page2()
    {
        bookPageAfter.SetActive(false);
        // Counts this completed flip.
        bookCount++;

        // Once the star has been taken, the page stays empty. Otherwise the star shows and starFlg
        // blocks further flips until TapBookInStar clears it. Trace: flip 1 shows the star, and
        // taking it allows flips 2 to 4 with an empty page.
        if (Session.GetBoolean("星取った", false))
        {
            itemStar.SetActive(false);
        }
        else
        {
            itemStar.SetActive(true);
            starFlg = true;
        }
        // The diary appears only when this flip makes the count exactly 4 and no collection key is
        // stored; later flips go past 4 and never show it.
        if (bookCount == 4 && !PlayerPrefs.HasKey("コレクション_12"))
        {
            devDiary7.SetActive(true);
            diaryFlg = true;
        }
    }

    public void TapBookInStar()
    {
        // When the collection key is already stored, taking the star also consumes the book;
        // otherwise the book stays until the diary is taken.
        if(PlayerPrefs.HasKey("コレクション_12"))
        {
            GetItem.ItemUsed("item_st22_book");
        }
        GetItem.OnItemGet("item_st23_star2", "ItemStarSt23", true);
        GetUpScreen.SelectUpScreenClose("ItemStarSt23");
        GetUpScreen.OnUpScreen("ItemStarSt23", true);
        itemStar.SetActive(false);
        starFlg = false;
        // Recorded in the session so Page2 stops showing the star.
        Session.SetBoolean("星取った", true);

        // コメントを返すコルーチンを起動する
        AddToStartStageTextSend("星");
    }

    public void TapBookInDevDiary()
    {
        // Storing the key in PlayerPrefs keeps the diary collected beyond this session; Page2 and
        // TapBookInStar both check it.
        PlayerPrefs.SetInt("コレクション_12", 1);
        GetUpScreen.SelectUpScreenClose("CollectionDiary1");
        GetUpScreen.OnUpScreen("CollectionDiary1", true);
        devDiary7.SetActive(false);
        // Consumes the book once the diary has been taken.
        GetItem.ItemUsed("item_st22_book");
        diaryFlg = false;

        // コメントを返すコルーチンを起動する
        AddToStartCommonTextSend("コレクション");
    }

    public void TapBookRoomLight()
    {
        GetUpScreen.OnUpScreen("LightOff_TableSt23", true);
        AddToStartStageTextSend("ライト");
    }

    public void TapUpLight()
    {
        // The first tap turns the light round to its back and records that. Later taps fit the
        // star if the session flag named after the star item is set.
        if (Session.GetBoolean("裏側見てる",false))
        {
            if (Session.GetBoolean("item_st23_star2", false))
            {
                GetItem.ItemUsed("item_st23_star2");
                lightStar.SetActive(true);
                Session.SetBoolean("スターセット",true);
            }
        }
        else
        {
            GetUpScreen.SelectUpScreenClose("LightOff_BackSt23");
            GetUpScreen.OnUpScreen("LightOff_BackSt23", true);
            Session.SetBoolean("裏側見てる", true);
        }
        // Checked in the same call, so the tap that fits the star also hands over the bulb and
        // hides the scene light. It runs again on any later tap while the flag stays set.
        if ( Session.GetBoolean("スターセット",false))
        {
            GetItem.OnItemGet("item_st23_light1", "ItemLightOff_St23", true);
            GetUpScreen.SelectUpScreenClose("ItemLightOff_St23");
            GetUpScreen.OnUpScreen("ItemLightOff_St23", true);
            AddToStartStageTextSend("電球");
            bookRoomLight.SetActive(false);
        }
    }

    public void TapNCorFenceLeft()
    {
        GetUpScreen.OnUpScreen("FenceNCor_Left_St23", true);
    }

    public void TapUpFenceLeft()
    {
        nCorFenceleft.SetActive(false);
    }

    public void TapUpFenceBack()
    {
        // Fitting the bulb needs the session flag named after the bulb item; it consumes the bulb
        // and swaps the dark fence for the lit one.
        if (Session.GetBoolean("item_st23_light1", false))
        {
            GetItem.ItemUsed("item_st23_light1");
            fenceShadow.SetActive(false);
            fenceLight.SetActive(true);
            AddToStartStageTextSend("ライトセット");
        }
    }

    public void TapPhoneTenkey()
    {
        GetUpScreen.OnUpScreen("PhoneTenkeySt23", true);
        AddToStartCommonTextSend("問題");
    }
    public void Tenkey1()
    {
        // Each key sets its flag, hides itself, counts one press and schedules TenkeyReSet in 0.5
        // seconds, so keys flash rather than stay hidden.
        n1Flg = true;
        button1.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.5f);
    }

    public void Tenkey2()
    {
        n2Flg = true;
        button2.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.5f);
    }

    public void Tenkey3()
    {
        n3Flg = true;
        button3.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.5f);
    }
    public void Tenkey4()
    {
        n4Flg = true;
        button4.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.5f);
    }
    public void Tenkey5()
    {
        // 5 is the only key with two flags: the first press sets n5Flg, and every later press sets
        // n5_2Flg.
        if(!n5Flg)
        {
            n5Flg = true;
            button5.SetActive(false);
            numberCount++;
            AudioController.Play("TenkeyInput");
            Invoke("TenkeyReSet", 0.5f);
        }
        else
        {
            n5_2Flg = true;
            button5.SetActive(false);
            numberCount++;
            AudioController.Play("TenkeyInput");
            Invoke("TenkeyReSet", 0.5f);
        }
    }
    public void Tenkey6()
    {
        n6Flg = true;
        button6.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.5f);
    }
    public void Tenkey7()
    {
        n7Flg = true;
        button7.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.5f);
    }
    public void Tenkey8()
    {
        n8Flg = true;
        button8.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.5f);
    }
    public void Tenkey9()
    {
        n9Flg = true;
        button9.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.5f);
    }
    public void TenkeyKome()
    {
        nKomeFlg = true;
        buttonKome.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.5f);
    }
    public void Tenkey0()
    {
        n0Flg = true;
        button0.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.5f);
    }
    public void TenkeySharp()
    {
        nSharpFlg = true;
        buttonSharp.SetActive(false);
        numberCount++;
        AudioController.Play("TenkeyInput");
        Invoke("TenkeyReSet", 0.5f);
    }
    public void TapOk()
    {
        AudioController.Play("TenkeyInput");
        // Passes only on exactly three presses that include 5 twice and 9, in any order. 5, 9, 5
        // gives count 3 with all three flags; 5, 5, 5 also gives count 3 but n9Flg is false; 5, 5,
        // 9, 1 gives count 4 and fails.
        if (numberCount == 3 && n5Flg&&n5_2Flg&&n9Flg)
        {
            StartCoroutine(IStageClear());
        }
        else
        {
            // A wrong entry shows an error text and clears every flag and the counter. Keys are
            // not shown again here, because TenkeyReSet already restores them after each press.
            AddToStartCommonTextSend("テンキー入力間違い");
            n1Flg = false;
            n2Flg = false;
            n3Flg = false;
            n4Flg = false;
            n5Flg = false;
            n5_2Flg = false;
            n6Flg = false;
            n7Flg = false;
            n8Flg = false;
            n9Flg = false;
            nKomeFlg = false;
            n0Flg = false;
            nSharpFlg = false;
            numberCount = 0;
        }
    }
    public void TenkeyReSet()
    {
        // Makes every key visible again; scheduled by Invoke after each key press.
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

    public void TapWater()
    {
        // Only forwards to the base water handler.
        base.TapWater();
    }

    #endregion

    #endregion
}
