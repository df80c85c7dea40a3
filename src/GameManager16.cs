/*
 * Runs one stage of the game: Init looks up the stage and up-screen objects by name and sets their
 * starting visibility, and IFade runs the opening text before letting the player act. The tap
 * handlers form one chain of items: the sealed letter opens after three taps, the opened letter
 * gives a memo, and the memo pages cycle through four views. A six-press pink and white code on
 * the rocket head opens it and gives a key. Using that key on the lever starts the stage-clear
 * sequence, so the handlers depend on Init having filled the cached fields first.
 */
using UnityEngine;

public class GameManager16 : BaseGameManager
{
    [SerializeField]
    private GameObject tutorial_start;
    /// <summary>
    /// Taps made on the sealed-letter up-screen; it runs 0, 1, 2 and then stays at 2.
    /// </summary>
    private int letterCount;
    /// <summary>
    /// Presses stored in rocketHeadButtons, from 0 to 6; ButtonCheck sets it back to 0 only after a
    /// wrong code.
    /// </summary>
    private int buttonCount;
    /// <summary>
    /// Memo page state from 0 to 4, where 0 means no page is shown and 4 wraps back to 0.
    /// </summary>
    private int memoCount;
    private GameObject letterObj,
    letterCord1,
    letterCord2,
    letterCord3,
    memo1,
    memo2,
    memo3,
    memo4,
    pink,
    white,
    film,
    pinkKey,
    devDiary6;
    /// <summary>
    /// Set by ButtonCheck once the correct code is entered; TapRocketHead reads it to choose the
    /// closed or the open rocket-top screen.
    /// </summary>
    private bool rocketOpenFlg;
    /// <summary>
    /// One slot per press in order, each holding "桃" from the pink button or "白" from the white
    /// button.
    /// </summary>
    private string[] rocketHeadButtons = new string[6];
    [ContextMenu("Cache")]
    private void Cache()
    {
        base.Cache();
    }

    /// <summary>
    /// Every field used by the tap handlers is assigned here by object name, so no handler can run
    /// safely before this coroutine.
    /// </summary>
    protected override System.Collections.IEnumerator Init()
    {
        GetStageGroup.SetLocation("工場_寝室");
        GetStageGroup.ActiveStage("寝室");
        letterObj = StageGroup.GetStageObject("St16封筒");
        letterCord1 = UpScreenGroup.GetUpObject("ItemLetterCord1");
        letterCord2 = UpScreenGroup.GetUpObject("ItemLetterCord2");
        letterCord3 = UpScreenGroup.GetUpObject("ItemLetterCord3");
        memo1 = UpScreenGroup.GetUpObject("ItemMemo1OpenSt16");
        memo2 = UpScreenGroup.GetUpObject("ItemMemo2OpenSt16");
        memo3 = UpScreenGroup.GetUpObject("ItemMemo3OpenSt16");
        memo4 = UpScreenGroup.GetUpObject("ItemMemo4OpenSt16");
        pink = UpScreenGroup.GetUpObject("ItemRocketTopPinkButton");
        white = UpScreenGroup.GetUpObject("ItemRocketTopWhiteButton");
        film = StageGroup.GetStageObject("アイテムSt17フィルム");
        pinkKey = UpScreenGroup.GetUpObject("ItemRocketTopPinkInKey");
        devDiary6 = UpScreenGroup.GetUpObject("DevDiary6");

        // Starting state: sealed letter on the stage with the first cord image, all memo pages
        // hidden, both code buttons and the key visible, and the film hidden until the lever is
        // used.
        letterObj.SetActive(true);
        letterCord1.SetActive(true);
        letterCord2.SetActive(false);
        letterCord3.SetActive(false);
        memo1.SetActive(false);
        memo2.SetActive(false);
        memo3.SetActive(false);
        memo4.SetActive(false);
        pink.SetActive(true);
        white.SetActive(true);
        film.SetActive(false);
        pinkKey.SetActive(true);
        devDiary6.SetActive(false);

        yield return null;
    }

    protected override System.Collections.IEnumerator IFade()
    {
        // The bottom toolbar is hidden and IsObjColl is set for the fade and the opening text;
        // IEventStrat reverses both once that text finishes.
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = true;

        yield return StartCoroutine(base.IFade());
        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.BannerShow("上段バナー");
            Singleton<AdManager>.Instance.BannerShow("下段バナー");
        }

        if (Singleton<AdManager>.Instance != null)
        {
            Singleton<AdManager>.Instance.IconHide();
        }

        yield return StartCoroutine(IEventStrat());
    }

    /// <summary>
    /// Waits for the opening stage text to finish before restoring the toolbar and clearing
    /// IsObjColl.
    /// </summary>
    private System.Collections.IEnumerator IEventStrat()
    {
        yield return StartCoroutine(GetStageTextSend("ステージ開始イベント"));

        GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = false;

        yield return null;
    }

    /// <summary>
    /// Waits for the clear text, then turns off the toolbar and both close buttons before
    /// GetStageClear.EventStart runs.
    /// </summary>
    System.Collections.IEnumerator IStageClear()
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
    /// When a held item's up-screen is opened, queues the same stage text given when that item was
    /// first obtained, for the letter, the memo and the key only.
    /// </summary>
    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);
        if (itembox.ItemName == "item_st16_letter2")
        {
            AddToStartStageTextSend("封筒");
        }
        if (itembox.ItemName == "item_st16_memo1")
        {
            AddToStartStageTextSend("メモ");
        }
        if (itembox.ItemName == "item_st16_key")
        {
            AddToStartStageTextSend("鍵");
        }
    }

    public void TapLetter()
    {
        // Each award here opens the item's screen with SelectUpScreenClose followed by OnUpScreen
        // on the same name, the same pair used by the other award handlers.
        GetItem.OnItemGet("item_st16_letter2", "ItemLetterSt16");
        GetUpScreen.SelectUpScreenClose("ItemLetterSt16");
        GetUpScreen.OnUpScreen("ItemLetterSt16");
        AddToStartStageTextSend("封筒");

        letterObj.SetActive(false);
    }

    /// <summary>
    /// Swaps cord images 1 to 2, then 2 to 3; on the third tap letterCount is 2, so the sealed
    /// letter is used up and replaced by item_st16_letter1 with its opened screen. Case 2 does not
    /// increment, so the count stays at 2.
    /// </summary>
    public void TapUpLetter()
    {
        switch (letterCount)
        {
            case 0:
                letterCord1.SetActive(false);
                letterCord2.SetActive(true);
                letterCount++;
                break;
            case 1:
                letterCord2.SetActive(false);
                letterCord3.SetActive(true);
                letterCount++;
                break;
            case 2:
                GetItem.ItemUsed("item_st16_letter2");
                GetItem.OnItemGet("item_st16_letter1", "ItemLetterOpenSt16");
                GetUpScreen.SelectUpScreenClose("ItemLetterOpenSt16");
                GetUpScreen.OnUpScreen("ItemLetterOpenSt16");
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Consumes the opened letter and gives item_st16_memo1, opening its screen and queueing the
    /// memo text.
    /// </summary>
    public void TapUpLetterOpen()
    {
        GetItem.ItemUsed("item_st16_letter1");
        GetItem.OnItemGet("item_st16_memo1", "ItemMemoSt16");
        GetUpScreen.SelectUpScreenClose("ItemMemoSt16");
        GetUpScreen.OnUpScreen("ItemMemoSt16");
        AddToStartStageTextSend("メモ");
    }

    /// <summary>
    /// Each tap moves one step and plays the page sound: memoCount 0 shows page 1, 1 shows page 2,
    /// 2 shows page 3, 3 shows page 4, and 4 hides page 4 and resets to 0. The next tap then starts
    /// again at page 1.
    /// </summary>
    public void TapMemo()
    {

        switch (memoCount)
        {
            case 0:
                memo1.SetActive(true);
                memoCount++;
                AudioController.Play("TurnPaper");
                break;
            case 1:
                memo1.SetActive(false);
                memo2.SetActive(true);
                memoCount++;
                AudioController.Play("TurnPaper");
                break;
            case 2:
                memo2.SetActive(false);
                memo3.SetActive(true);
                // The collectible appears on the third page only while the PlayerPrefs key is
                // absent; TapDevDiary6 writes that key, so it does not appear again after
                // collection.
                if(!PlayerPrefs.HasKey("コレクション_11")){
                    devDiary6.SetActive(true);
                }
                memoCount++;
                AudioController.Play("TurnPaper");
                break;
            case 3:
                memo3.SetActive(false);
                memo4.SetActive(true);
                // Hidden when turning to page 4, so the collectible is only tappable on page 3.
                devDiary6.SetActive(false);
                memoCount++;
                AudioController.Play("TurnPaper");
                break;
            case 4:
                memo4.SetActive(false);
                memoCount = 0;
                AudioController.Play("TurnPaper");
                break;
            default:
                break;
        }
    }

    public void TapDevDiary6()
    {
        // PlayerPrefs keeps this value across sessions, which stops TapMemo from showing the
        // collectible again.
        PlayerPrefs.SetInt("コレクション_11", 1);

        GetUpScreen.SelectUpScreenClose("CollectionDiary1");
        GetUpScreen.OnUpScreen("CollectionDiary1");
        devDiary6.SetActive(false);
        AudioController.Play("ItemGet");
        AddToStartCommonTextSend("コレクション");
    }

    /// <summary>
    /// Before the code is solved, opens the closed rocket top with its hint text; afterwards, opens
    /// the open view without text.
    /// </summary>
    public void TapRocketHead()
    {
        if (!rocketOpenFlg)
        {
            GetUpScreen.OnUpScreen("ItemRocketTopSt16");
            AddToStartStageTextSend("ロケット");
        }
        else
        {
            GetUpScreen.OnUpScreen("ItemRocketTopOpenSt16");
        }

    }
    public void TapPinkButton()
    {
        // Hides the pressed button for feedback; ButtonReset shows both buttons again 0.3 seconds
        // later through Invoke, which finds the method by its name string.
        pink.SetActive(false);
        AudioController.Play("TenkeyInput");
        // Keeps the write index inside the six slots; the check below runs on the press that fills
        // slot 5.
        if (buttonCount < 6)
        {
            rocketHeadButtons[buttonCount] = "桃";
            buttonCount++;
        }
        if (buttonCount == 6)
        {
            ButtonCheck();
        }
        Invoke("ButtonReset", 0.3f);
    }
    public void TapWhiteButton()
    {
        white.SetActive(false);
        AudioController.Play("TenkeyInput");

        if (buttonCount < 6)
        {
            rocketHeadButtons[buttonCount] = "白";
            buttonCount++;
        }
        if (buttonCount == 6)
        {
            ButtonCheck();
        }
        Invoke("ButtonReset", 0.3f);
    }
    public void ButtonReset()
    {
        pink.SetActive(true);
        white.SetActive(true);
    }
    /// <summary>
    /// Compares against pink, white, white, white, pink, pink. For example, pink, white, white,
    /// pink, pink, pink fails at slot 3, shows the input-error text, and sets buttonCount to 0 so
    /// the next press overwrites slot 0.
    /// </summary>
    public void ButtonCheck()
    {
        if (rocketHeadButtons[0] == "桃" && rocketHeadButtons[1] == "白" && rocketHeadButtons[2] == "白" &&
            rocketHeadButtons[3] == "白" && rocketHeadButtons[4] == "桃" && rocketHeadButtons[5] == "桃")
        {
            GetUpScreen.SelectUpScreenClose("ItemRocketTopOpenSt16");
            GetUpScreen.OnUpScreen("ItemRocketTopOpenSt16");
            rocketOpenFlg = true;
        }
        else
        {
            AddToStartCommonTextSend("テンキー入力間違い");
            buttonCount = 0;
        }
    }

    /// <summary>
    /// Gives the key, opens its screen, and hides the key object inside the opened rocket top.
    /// </summary>
    public void TapKey()
    {
        GetItem.OnItemGet("item_st16_key", "ItemKeySt16");
        GetUpScreen.SelectUpScreenClose("ItemKeySt16");
        GetUpScreen.OnUpScreen("ItemKeySt16");
        AddToStartStageTextSend("鍵");

        pinkKey.SetActive(false);
    }

    public void TapKeyLever()
    {
        // Runs only when the Session flag for item_st16_key is true; otherwise the tap does
        // nothing.
        if (Session.GetBoolean("item_st16_key", false))
        {
            AudioController.Play("KeyOpen");
            GetItem.ItemUsed("item_st16_key");
            // Reveals the film object on the stage, then the clear coroutine runs its text and
            // ends the stage.
            film.SetActive(true);
            StartCoroutine(IStageClear());
        }
    }
}
