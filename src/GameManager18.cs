/*
 * Runs a living-room puzzle stage with three coloured clock needles. Init looks up the scene
 * objects, hooks each needle Animator's end event to NeedleAnimaEnd and sets the starting
 * visibility. IFade locks the toolbar, shows banners when an AdManager exists, and waits for the
 * opening dialogue before restoring input. Each coloured button tap hides that button, advances
 * its needle counter and plays the matching animation state. When that animation ends,
 * NeedleAnimaEnd checks the three counters against the winning combination and shows every button
 * again. Other tap handlers open close-ups, reveal and collect the memo and photo, and tear the
 * bedroom wall, which sets wallFlg.
 */
using UnityEngine;
using System.Collections;

public class GameManager18 : BaseGameManager
{
    [SerializeField]
    GameObject tutorial_start;
    /// <summary>
    /// These references are filled by name lookups in Init rather than in the Inspector, so the tap
    /// handlers that use them depend on Init having run first.
    /// </summary>
    GameObject livingFenceLeft;
    GameObject livingMemo;
    GameObject livingPhoto;
    GameObject redButton;
    GameObject greenButton;
    GameObject blueButton;
    GameObject sleepRoomWall;

    /// <summary>
    /// Each of these Animators has its animation-end event routed to NeedleAnimaEnd in Init.
    /// </summary>
    Animator greenAnima;
    Animator blueAnima;
    Animator redAnima;
    /// <summary>
    /// Press counters kept in 0..11. Tap n plays state "n", and the twelfth press plays "12" and
    /// wraps to 0. Example: ten red taps from the start leave redPosition at 10, after state "10"
    /// has played.
    /// </summary>
    int redPosition;
    int greenPosition;
    int bluePosition;
    /// <summary>
    /// Set in TapUpWall once the wall is torn. TapBedRoomWall uses it to choose between the intact
    /// close-up and the opened one.
    /// </summary>
    bool wallFlg;
    [ContextMenu("Cache")]
    void Cache()//子オブジェクトを取得したりボタンが押された時のTweenなどを取得してエディター上で確認するメソッド
    {
        base.Cache();
    }

    // 初期化
    protected override IEnumerator Init()
    {
        GetStageGroup.SetLocation("工場_リビング");
        GetStageGroup.ActiveStage("リビング");
        livingFenceLeft = UpScreenGroup.GetUpObject("LivingFenceLeft_CloseSt18");
        livingMemo = UpScreenGroup.GetUpObject("LivingFenceLeft_ItemMemo");
        livingPhoto = UpScreenGroup.GetUpObject("LivingFenceLeft_ItemPhoto");
        redButton = UpScreenGroup.GetUpObject("LivingClockButtonRed");
        greenButton = UpScreenGroup.GetUpObject("LivingClockButtonGreen");
        blueButton = UpScreenGroup.GetUpObject("LivingClockButtonBlue");
        sleepRoomWall = StageGroup.GetStageObject("St18WallOpenAfter");

        greenAnima = UpScreenGroup.GetUpObject("LivingClockNeedleGreenRotation").GetComponent<Animator>();
        // The same handler is registered on all three needles, so any needle finishing runs the
        // win check and shows every button again.
        greenAnima.GetComponent<AddEventDelegate>().AddEvent(NeedleAnimaEnd);
        redAnima = UpScreenGroup.GetUpObject("LivingClockNeedleRedRotation").GetComponent<Animator>();
        redAnima.GetComponent<AddEventDelegate>().AddEvent(NeedleAnimaEnd);
        blueAnima = UpScreenGroup.GetUpObject("LivingClockNeedleBlueRotation").GetComponent<Animator>();
        blueAnima.GetComponent<AddEventDelegate>().AddEvent(NeedleAnimaEnd);

        // Start state: the fence is closed with the memo and photo hidden behind it, all three
        // clock buttons can be used, and the torn-wall object is hidden.
        livingFenceLeft.SetActive(true);
        livingMemo.SetActive(false);
        livingPhoto.SetActive(false);
        redButton.SetActive(true);
        greenButton.SetActive(true);
        blueButton.SetActive(true);
        sleepRoomWall.SetActive(false);
        yield return null;
    }


    // スクリーンがフェードした時にイベントスタートするように処理
    protected override IEnumerator IFade()
    {
        // The bottom toolbar is turned off and IsObjColl is set to true for the fade and the
        // opening dialogue. IEventStrat reverses both once the dialogue finishes.
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = true;
        yield return StartCoroutine(base.IFade());
        // The banner and icon calls are skipped when no AdManager instance exists, so the stage
        // still starts without one.
        if (AdManager.Instance != null)  // AdManagerのインスタンスがnullでなければ実行
        {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");  // 下段バナーを表示
        }
        if (AdManager.Instance != null)  // AdManagerのインスタンスがnullでなければ実行
        {
            AdManager.Instance.IconHide();  // アイコン非表示
        }
        // Waiting on IEventStrat keeps this coroutine running until the opening dialogue has
        // ended.
        yield return StartCoroutine(IEventStrat());
        yield break;
    }

    // ステージスタート時の会話
    IEnumerator IEventStrat()
    {
        // The toolbar and IsObjColl are restored only after the dialogue coroutine completes.
        yield return StartCoroutine(GetStageTextSend("ステージ開始イベント"));
        GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = false;
        yield return null;
    }

    // ステージクリア時の会話
    IEnumerator IStageClear()
    {
        // After the clear dialogue, the toolbar and the close buttons of the text window and up
        // screen are turned off, and only then does the clear event start.
        yield return StartCoroutine(GetStageTextSend("ステージクリア"));
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetTextWindow.IsCloseButtonActive = false;
        GetUpScreen.IsCloseButton = false;
        GetStageClear.EventStart();
    }

    /// <summary>
    /// The empty override replaces the base version, so the base SetText is not called for this
    /// stage.
    /// </summary>
    protected override void SetText()
    {
    }

    public override void OnStageMoveed()//ステージ移動を行った時
    {
        base.OnStageMoveed();

    }
    /// <summary>
    /// After the base handling, viewing the memo or photo from the item box replays the dialogue
    /// key used at pickup. The name must match the OnItemGet key character for character, including
    /// its mixed full-width and half-width brackets.
    /// </summary>
    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);
        if (itembox.ItemName == "アイテム（メモ)")
        {
            AddToStartStageTextSend("メモ");
        }
        if (itembox.ItemName == "アイテム（写真)")
        {
            AddToStartStageTextSend("写真");
        }
    }
    public void TapLivingFenceLeft()
    { GetUpScreen.OnUpScreen("LivingFenceLeftSt18"); }
    /// <summary>
    /// Hides the closed fence and reveals both items behind it.
    /// </summary>
    public void TapUpFenceLeft()
    {
        livingFenceLeft.SetActive(false);
        livingMemo.SetActive(true);
        livingPhoto.SetActive(true);
    }

    /// <summary>
    /// Adds the memo to the inventory, shows its close-up, hides the pickup and queues the memo
    /// dialogue.
    /// </summary>
    public void TapUpMemoInVent()
    {
        GetItem.OnItemGet("アイテム（メモ)", "ItemMemoSt18");
        GetUpScreen.OnUpScreen("ItemMemoSt18");
        livingMemo.SetActive(false);
        AddToStartStageTextSend("メモ");
    }
    /// <summary>
    /// Same steps as the memo, for the photo item.
    /// </summary>
    public void TapUpPhotoInVent()
    {
        GetItem.OnItemGet("アイテム（写真)", "ItemPhotoSt18");
        GetUpScreen.OnUpScreen("ItemPhotoSt18");
        livingPhoto.SetActive(false);
        AddToStartStageTextSend("写真");
    }

    public void TapBedRoomWall()
    {
        // Before the tear, this shows the intact close-up with the "壁紙" dialogue. Afterwards it
        // shows the opened close-up with the "壁破ったあと" dialogue.
        if (wallFlg == false)
        { GetUpScreen.OnUpScreen("SleepRoomPipeWallSt18"); AddToStartStageTextSend("壁紙"); }
        else
        { GetUpScreen.OnUpScreen("SleepRoomPipeWall_OpenSt18"); AddToStartStageTextSend("壁破ったあと"); }
    }
    /// <summary>
    /// Closes and reopens the up screen for the opened wall, then shows the torn-wall stage object
    /// and plays the tear sound. It also sets wallFlg, so later bedroom-wall taps go straight to
    /// the opened view.
    /// </summary>
    public void TapUpWall()
    {
        GetUpScreen.SelectUpScreenClose("SleepRoomPipeWall_OpenSt18");
        GetUpScreen.OnUpScreen("SleepRoomPipeWall_OpenSt18");
        sleepRoomWall.SetActive(true);
        AudioController.Play("WallPaperTear");
        wallFlg = true;
        AddToStartStageTextSend("壁破ったあと");
    }
    public void TapLivingClock()
    { GetUpScreen.OnUpScreen("LivingClockSt18"); AddToStartStageTextSend("時計"); }
    /// <summary>
    /// Hiding the button first blocks further red taps until NeedleAnimaEnd shows it again at the
    /// end of the animation. The green and blue buttons stay usable meanwhile.
    /// </summary>
    public void TapUpCockRedButton()
    {
        redButton.SetActive(false);
        AudioController.Play("TenkeyInput");
        // Each case plays the state one above the current position and then advances. Case 11
        // plays "12" and resets to 0, so the counter never leaves 0..11 and the default branch is
        // not reached.
        switch (redPosition)
        {
            case 0:
                redAnima.Play("1");
                redPosition++;
                break;

            case 1:
                redAnima.Play("2");
                redPosition++;
                break;

            case 2:
                redAnima.Play("3");
                redPosition++;
                break;

            case 3:
                redAnima.Play("4");
                redPosition++;
                break;
            case 4:
                redAnima.Play("5");
                redPosition++;
                break;
            case 5:
                redAnima.Play("6");
                redPosition++;
                break;
            case 6:
                redAnima.Play("7");
                redPosition++;
                break;
            case 7:
                redAnima.Play("8");
                redPosition++;
                break;
            case 8:
                redAnima.Play("9");
                redPosition++;
                break;
            case 9:
                redAnima.Play("10");
                redPosition++;
                break;

            case 10:
                redAnima.Play("11");
                redPosition++;
                break;

            case 11:
                redAnima.Play("12");
                redPosition = 0;
                break;

            default: break;
        }
    }
    /// <summary>
    /// Same twelve-step cycle as the red button, applied to greenPosition and greenAnima.
    /// </summary>
    public void TapUpCockGreenButton()
    {
        greenButton.SetActive(false);
        AudioController.Play("TenkeyInput");
        switch (greenPosition)
        {
            case 0:
                greenAnima.Play("1");
                greenPosition++;
                break;

            case 1:
                greenAnima.Play("2");
                greenPosition++;
                break;

            case 2:
                greenAnima.Play("3");
                greenPosition++;
                break;

            case 3:
                greenAnima.Play("4");
                greenPosition++;
                break;
            case 4:
                greenAnima.Play("5");
                greenPosition++;
                break;
            case 5:
                greenAnima.Play("6");
                greenPosition++;
                break;
            case 6:
                greenAnima.Play("7");
                greenPosition++;
                break;
            case 7:
                greenAnima.Play("8");
                greenPosition++;
                break;
            case 8:
                greenAnima.Play("9");
                greenPosition++;
                break;
            case 9:
                greenAnima.Play("10");
                greenPosition++;
                break;

            case 10:
                greenAnima.Play("11");
                greenPosition++;
                break;

            case 11:
                greenAnima.Play("12");
                greenPosition = 0;
                break;

            default: break;
        }
    }
    /// <summary>
    /// Same twelve-step cycle as the red button, applied to bluePosition and blueAnima.
    /// </summary>
    public void TapUpCockBlueButton()
    {
        blueButton.SetActive(false);
        AudioController.Play("TenkeyInput");
        switch (bluePosition)
        {
            case 0:
                blueAnima.Play("1");
                bluePosition++;
                break;

            case 1:
                blueAnima.Play("2");
                bluePosition++;
                break;

            case 2:
                blueAnima.Play("3");
                bluePosition++;
                break;

            case 3:
                blueAnima.Play("4");
                bluePosition++;
                break;
            case 4:
                blueAnima.Play("5");
                bluePosition++;
                break;
            case 5:
                blueAnima.Play("6");
                bluePosition++;
                break;
            case 6:
                blueAnima.Play("7");
                bluePosition++;
                break;
            case 7:
                blueAnima.Play("8");
                bluePosition++;
                break;
            case 8:
                blueAnima.Play("9");
                bluePosition++;
                break;
            case 9:
                blueAnima.Play("10");
                bluePosition++;
                break;

            case 10:
                blueAnima.Play("11");
                bluePosition++;
                break;

            case 11:
                blueAnima.Play("12");
                bluePosition = 0;
                break;

            default: break;
        }
    }
    /// <summary>
    /// Runs from every needle's animation event. The clear state is red 10, blue 5 and green 8.
    /// From a fresh start that means ten red, five blue and eight green taps, or those counts plus
    /// any multiple of twelve. The buttons are shown again after the check whatever its result.
    /// </summary>
    public void NeedleAnimaEnd()
    {
        if (redPosition == 10 && bluePosition == 5 && greenPosition == 8)
        {
            StartCoroutine(IStageClear());
        }
        redButton.SetActive(true);
        blueButton.SetActive(true);
        greenButton.SetActive(true);
    }
}
