/*
 * Runs a stage built around a book, a bedroom drawer and a three-digit keypad box. Init looks up
 * scene and pop-up objects by name and sets their starting visibility, and IFade holds back input
 * while the base fade and the opening text run. Tap handlers, wired to scene objects, hand out
 * items, open pop-up screens and record progress in Session flags that later handlers read, so
 * combining the memo pieces depends on earlier taps. Entering the right code on the keypad starts
 * IStageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager20 : BaseGameManager
{
    [SerializeField]
    GameObject tutorial_start;

    /// <summary>
    /// Resolved by name in Init and kept for the tap handlers.
    /// </summary>
    GameObject bookObj;
    GameObject page2Left;
    GameObject page2Right;
    GameObject shelfRight;
    GameObject shelfMemo;
    /// <summary>
    /// Nine key objects named Off01 to Off09. A key tap hides its own object for a moment, and
    /// ButtonReset shows all nine again.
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

    GameObject pageUp;
    GameObject pageUp2;

    GameObject books;
    GameObject telescope;

    bool bookTap;
    /// <summary>
    /// Count of digits entered so far, from 0 to 3. It indexes nums and stops growing at 3, and
    /// only a wrong code in TapOkKey sets it back to 0.
    /// </summary>
    int nCount;
    /// <summary>
    /// True while the right page with the memo is showing and the memo has not been taken. While it
    /// is set, TapUpBook ignores taps, so the page-turn sequence cannot restart over the open
    /// spread.
    /// </summary>
    bool memoFlg;

    /// <summary>
    /// Digits typed in the current attempt, one string each. Slots from an earlier attempt may
    /// still hold old values, but TapOkKey reads them only when nCount is 3, and by then this
    /// attempt has rewritten all three.
    /// </summary>
    string[] nums = new string[3];

    /// <summary>
    /// Exposes the base Cache as an inspector context-menu item. Because of `new`, this hides the
    /// base member rather than overriding it.
    /// </summary>
    [ContextMenu("Cache")]
    new void Cache()
    {
        base.Cache();
    }
    protected override IEnumerator Init()
    {
        GetStageGroup.SetLocation("工場_玄関");
        GetStageGroup.ActiveStage("玄関");

        // The book in the room comes from StageGroup, and every other object comes from
        // UpScreenGroup pop-ups.
        bookObj = StageGroup.GetStageObject("St20本");

        page2Left = UpScreenGroup.GetUpObject("ItemBookPage2LeftSt20");
        page2Right = UpScreenGroup.GetUpObject("ItemBookPage2RightSt20");
        shelfRight = UpScreenGroup.GetUpObject("寝室_棚_右引き出しOpen");
        shelfMemo = UpScreenGroup.GetUpObject("寝室_棚_右引き出しInMemo");
        button1 = UpScreenGroup.GetUpObject("Off01");
        button2 = UpScreenGroup.GetUpObject("Off02");
        button3 = UpScreenGroup.GetUpObject("Off03");
        button4 = UpScreenGroup.GetUpObject("Off04");
        button5 = UpScreenGroup.GetUpObject("Off05");
        button6 = UpScreenGroup.GetUpObject("Off06");
        button7 = UpScreenGroup.GetUpObject("Off07");
        button8 = UpScreenGroup.GetUpObject("Off08");
        button9 = UpScreenGroup.GetUpObject("Off09");

        pageUp = UpScreenGroup.GetUpObject("ItemBookPage2St20");
        pageUp2 = UpScreenGroup.GetUpObject("ItemBookPage2St20After");

        telescope = UpScreenGroup.GetUpObject("コレクション望遠鏡");

        books = UpScreenGroup.GetUpObject("寝室_棚_右引き出しInBooks");

        // Starting state: the book, the drawer memo, the books layer and all keys are visible. The
        // page halves, both page-turn frames, the opened drawer and the telescope are hidden.
        bookObj.SetActive(true);

        page2Left.SetActive(false);
        page2Right.SetActive(false);
        shelfRight.SetActive(false);
        shelfMemo.SetActive(true);
        button1.SetActive(true);
        button2.SetActive(true);
        button3.SetActive(true);
        button4.SetActive(true);
        button5.SetActive(true);
        button6.SetActive(true);
        button7.SetActive(true);
        button8.SetActive(true);
        button9.SetActive(true);

        pageUp.SetActive(false);
        pageUp2.SetActive(false);

        books.SetActive(true);
        telescope.SetActive(false);

        yield return null;
    }

    protected override IEnumerator IFade()
    {
        // The bottom toolbar is off and IsObjColl is true for the fade and opening text, and
        // IEventStrat reverses both once the text has finished.
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = true;

        yield return StartCoroutine(base.IFade());

        // Ad banner and icon calls are skipped when no AdManager instance exists.
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }

        if (Singleton<AdManager>.Instance != null) Singleton<AdManager>.Instance.IconHide();

        yield return StartCoroutine(IEventStrat());
    }

    IEnumerator IEventStrat()
    {
        // ステージスタート時のイベント
        yield return StartCoroutine(GetStageTextSend("ステージ開始イベント"));

        GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = false;

        yield return null;
    }

    /// <summary>
    /// Waits for the clear text, then removes the toolbar and both close buttons before handing
    /// control to GetStageClear.
    /// </summary>
    IEnumerator IStageClear()
    {
        yield return StartCoroutine(GetStageTextSend("ステージクリア"));

        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetTextWindow.IsCloseButtonActive = false;
        GetUpScreen.IsCloseButton = false;

        GetStageClear.EventStart();
    }
    protected override void SetText()
    {

    }

    public override void OnStageMoveed()
    {
        base.OnStageMoveed();
    }

    /// <summary>
    /// Opening an inventory item's pop-up replays the same text as picking it up, and both memo
    /// pieces share one text key.
    /// </summary>
    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);

        if (itembox.ItemName == "item_st20_book1")
        {
            AddToStartStageTextSend("本");
        }

        if (itembox.ItemName == "item_st20_memo1")
        {
            AddToStartStageTextSend("紙片");
        }

        if (itembox.ItemName == "item_st20_memo2")
        {
            AddToStartStageTextSend("紙片");
        }

        if (itembox.ItemName == "item_st20_memo3")
        {
            AddToStartStageTextSend("完成したメモ");
        }


    }

    /// <summary>
    /// Closes the item pop-up before opening it so it shows afresh. The page halves stay hidden
    /// until TapUpBook turns the page.
    /// </summary>
    public void TapLivingBook()
    {
        GetItem.OnItemGet("item_st20_book1", "ItemBookSt20", true);
        GetUpScreen.SelectUpScreenClose("ItemBookSt20");
        GetUpScreen.OnUpScreen("ItemBookSt20");

        bookObj.SetActive(false);
        page2Left.SetActive(false);
        page2Right.SetActive(false);

        AddToStartStageTextSend("本");
    }

    /// <summary>
    /// Starts a page turn chained through Invoke in 0.1 s steps: PageUp shows the first frame,
    /// PageUp2 the second and Page2 the open spread, about 0.3 s in all. Invoke looks up these
    /// methods by name, so renaming one silently breaks the chain.
    /// </summary>
    public void TapUpBook()
    {
        if (!memoFlg)
        {
            page2Left.SetActive(false);
            page2Right.SetActive(false);

            Invoke("PageUp", 0.1f);
        }
    }

    public void PageUp()
    {
        AudioController.Play("TurnPaper");
        pageUp.SetActive(true);
        Invoke("PageUp2", 0.1f);
    }

    public void PageUp2()
    {
        pageUp.SetActive(false);
        pageUp2.SetActive(true);

        Invoke("Page2", 0.1f);
    }

    /// <summary>
    /// After the memo has been taken, only the left page shows. Before that, the right page with
    /// the memo also shows, and memoFlg blocks further turns until TapBookInMemo.
    /// </summary>
    public void Page2()
    {

        pageUp2.SetActive(false);

        if (Session.GetBoolean("メモ取った", false))
        {
            page2Left.SetActive(true);
            page2Right.SetActive(false);
        }
        else
        {
            page2Left.SetActive(true);
            page2Right.SetActive(true);

            memoFlg = true;
        }
    }

    public void TapBookInMemo()
    {
        GetItem.OnItemGet("item_st20_memo1", "ItemMemoSt20", true);
        GetUpScreen.SelectUpScreenClose("ItemMemoSt20");
        GetUpScreen.OnUpScreen("ItemMemoSt20");

        page2Right.SetActive(false);

        // This Session flag makes Page2 leave out the right page from now on. Clearing memoFlg
        // lets the book be turned again.
        Session.SetBoolean("メモ取った", true);

        memoFlg = false;

        AddToStartStageTextSend("紙片");
    }

    public void TapBedRoomShelf()
    {
        GetUpScreen.OnUpScreen("SleepRoomShelfSt20");
    }

    /// <summary>
    /// The books layer comes back every time the drawer opens.
    /// </summary>
    public void TapUpShelfRight()
    {
        shelfRight.SetActive(true);

        books.SetActive(true);


        // The telescope collectible shows only while PlayerPrefs lacks the key that TapTelescope
        // writes, so once collected it stays hidden beyond this session's flags.
        if (PlayerPrefs.HasKey("コレクション_02") == false)
        {
            telescope.SetActive(true);
        }
    }

    public void TapUpBooks()
    {
        books.SetActive(false);
    }

    public void TapUpShelfMemo()
    {
        GetItem.OnItemGet("item_st20_memo2", "ItemMemoRightSt20", true);
        GetUpScreen.SelectUpScreenClose("ItemMemoRightSt20");
        GetUpScreen.OnUpScreen("ItemMemoRightSt20");

        // TapItemMemo checks that this object is hidden to tell that the drawer piece was picked
        // up.
        shelfMemo.SetActive(false);
    }

    public void TapTelescope()
    {
        // Writes the PlayerPrefs key that TapUpShelfRight checks before showing the telescope.
        PlayerPrefs.SetInt("コレクション_02", 1);
        AudioController.Play("ItemGet");

        GetUpScreen.SelectUpScreenClose("CollectionTelescope");
        GetUpScreen.OnUpScreen("CollectionTelescope");

        telescope.SetActive(false);

        AudioController.Play("ItemGet");

        AddToStartCommonTextSend("コレクションしおり");
    }

    public void TapItemMemo()
    {

        // Combines the pieces into item_st20_memo3 when either piece is in Session, the book memo
        // flag is set and the drawer memo is hidden. For example, taking the book memo and then
        // the drawer memo makes all three parts true, both pieces are used up and the combined
        // memo opens.
        if ((Session.GetBoolean("item_st20_memo1", false) || Session.GetBoolean("item_st20_memo2", false)) && Session.GetBoolean("メモ取った", false) && !shelfMemo.activeSelf)
        {
            GetItem.ItemUsed(new string[] { "item_st20_memo1" });
            GetItem.ItemUsed(new string[] { "item_st20_memo2" });
            GetItem.OnItemGet("item_st20_memo3", "ItemMemoDoubleSt20", true);
            GetUpScreen.SelectUpScreenClose("ItemMemoDoubleSt20");
            GetUpScreen.OnUpScreen("ItemMemoDoubleSt20");

            AddToStartStageTextSend("完成したメモ");
        }


    }

    public void TapLabMachine()
    {
        GetUpScreen.OnUpScreen("LabWiringBoard_St20_Open");
    }

    public void TapEntranceBox()
    {
        GetUpScreen.OnUpScreen("BoxSt20");
    }
    public void TapUpBox()
    {
        GetUpScreen.OnUpScreen("BoxTenkeySt20");
    }

    /// <summary>
    /// Each key handler writes its digit at nums[nCount] and hides its key while fewer than three
    /// digits are in. A fourth tap still plays the sound but records nothing, and 0.3 s later
    /// ButtonReset shows every key again.
    /// </summary>
    public void Tap1Key()
    {
        if (nCount < 3)
        {
            nums[nCount] = "1";
            button1.SetActive(false);
            nCount++;
        }
        AudioController.Play("TenkeyInput");
        Invoke("ButtonReset", 0.3f);
    }

    public void Tap2Key()
    {
        if (nCount < 3)
        {
            nums[nCount] = "2";
            button2.SetActive(false);
            nCount++;
        }
        AudioController.Play("TenkeyInput");
        Invoke("ButtonReset", 0.3f);
    }

    public void Tap3Key()
    {
        if (nCount < 3)
        {
            nums[nCount] = "3";
            button3.SetActive(false);
            nCount++;
        }
        AudioController.Play("TenkeyInput");
        Invoke("ButtonReset", 0.3f);
    }

    public void Tap4Key()
    {
        if (nCount < 3)
        {
            nums[nCount] = "4";
            button4.SetActive(false);
            nCount++;
        }
        AudioController.Play("TenkeyInput");
        Invoke("ButtonReset", 0.3f);
    }

    public void Tap5Key()
    {
        if (nCount < 3)
        {
            nums[nCount] = "5";
            button5.SetActive(false);
            nCount++;
        }
        AudioController.Play("TenkeyInput");
        Invoke("ButtonReset", 0.3f);
    }

    public void Tap6Key()
    {
        if (nCount < 3)
        {
            nums[nCount] = "6";
            button6.SetActive(false);
            nCount++;
        }
        AudioController.Play("TenkeyInput");
        Invoke("ButtonReset", 0.3f);
    }

    public void Tap7Key()
    {
        if (nCount < 3)
        {
            nums[nCount] = "7";
            button7.SetActive(false);
            nCount++;
        }
        AudioController.Play("TenkeyInput");
        Invoke("ButtonReset", 0.3f);
    }

    public void Tap8Key()
    {
        if (nCount < 3)
        {
            nums[nCount] = "8";
            button8.SetActive(false);
            nCount++;
        }
        AudioController.Play("TenkeyInput");
        Invoke("ButtonReset", 0.3f);
    }

    public void Tap9Key()
    {
        if (nCount < 3)
        {
            nums[nCount] = "9";
            button9.SetActive(false);
            nCount++;
        }
        AudioController.Play("TenkeyInput");
        Invoke("ButtonReset", 0.3f);
    }

    public void TapOkKey()
    {
        AudioController.Play("TenkeyInput");
        // Succeeds only for exactly three digits 8, 6, 8 in order. Entering 8-6-8 opens the box
        // and starts IStageClear. Entering 8-6, or 6-8-8, resets nCount to 0, so the next digit
        // overwrites nums[0].
        if (nCount == 3 && nums[0] == "8" && nums[1] == "6" && nums[2] == "8")
        {
            GetUpScreen.OnUpScreen("BoxOpenSt20");
            AudioController.Play("BoxOpen");

            StartCoroutine(IStageClear());
        }
        else
        {
            nCount = 0;
            AddToStartCommonTextSend("テンキー入力間違い");
        }
    }

    /// <summary>
    /// Shows all nine keys whichever one was pressed. When quick taps queue several of these calls,
    /// each one simply shows them all again.
    /// </summary>
    public void ButtonReset()
    {

        button1.SetActive(true);
        button2.SetActive(true);
        button3.SetActive(true);
        button4.SetActive(true);
        button5.SetActive(true);
        button6.SetActive(true);
        button7.SetActive(true);
        button8.SetActive(true);
        button9.SetActive(true);
    }
}
