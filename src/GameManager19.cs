/*
 * Runs a living-room stage built around a nine-key pad on a box, a painting that falls after a
 * delay, a coin item and a fence held by four screws. Init looks up the keys, screws, fence, memo,
 * coin and the painting's tweens and collider, then sets their starting visibility. IFade keeps
 * input locked until the opening dialogue ends. Each key tap sets its flag, hides its button and
 * increments aCount, and TapOkKey then either opens the box and starts the clear sequence or
 * resets the pad. Holding the coin lets each screw be removed, and after the fourth removal the
 * fence can open to reveal the memo.
 */
using UnityEngine;
using System.Collections;

public class GameManager19 : BaseGameManager
{
    [SerializeField]
    GameObject tutorial_start;
    /// <summary>
    /// Keypad buttons 1 to 9. A hidden button marks a key already entered in the current attempt.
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
    GameObject screwLeftTop;
    GameObject screwLeftUnder;
    GameObject screwRightTop;
    GameObject screwRightUnder;
    GameObject livingFenceRight;
    GameObject memoSt19;
    GameObject coinItem;
    /// <summary>
    /// The painting's rotation tween is stopped and its position tween played by the delayed
    /// PaintRotationStop and PaintFall chain, and PaintFall also enables the collider.
    /// </summary>
    TweenRotation paintRotation;
    TweenPosition paintPosition;
    Collider2D paintCol;

    /// <summary>
    /// Number of keys entered in the current attempt. Each key adds at most one, because its button
    /// is hidden after the first tap.
    /// </summary>
    int aCount;
    /// <summary>
    /// Per-key flags for the current attempt. TapOkKey reads only keys 2, 4, 6 and 9, and the other
    /// flags are only set and cleared.
    /// </summary>
    bool a1Flg;
    bool a2Flg;
    bool a3Flg;
    bool a4Flg;
    bool a5Flg;
    bool a6Flg;
    bool a7Flg;
    bool a8Flg;
    bool a9Flg;
    /// <summary>
    /// Makes GetInSleepRoom schedule the painting's fall only on its first call.
    /// </summary>
    bool bookFlg;

    /// <summary>
    /// One flag per screw. The fence opens only when all four are set.
    /// </summary>
    bool leftTopFlg;
    bool leftUnderFlg;
    bool rightTopFlg;
    bool rightUnderFlg;
    [ContextMenu("Cache")]
    void Cache()//子オブジェクトを取得したりボタンが押された時のTweenなどを取得してエディター上で確認するメソッド
    {
        base.Cache();
    }

    // 初期化
    protected override IEnumerator Init()
    {
        // The painting stage object is looked up three times, once each for its rotation tween,
        // position tween and collider.
        GetStageGroup.SetLocation("工場_リビング");
        GetStageGroup.ActiveStage("リビング");
        button1 = UpScreenGroup.GetUpObject("Off01");
        button2 = UpScreenGroup.GetUpObject("Off02");
        button3 = UpScreenGroup.GetUpObject("Off03");
        button4 = UpScreenGroup.GetUpObject("Off04");
        button5 = UpScreenGroup.GetUpObject("Off05");
        button6 = UpScreenGroup.GetUpObject("Off06");
        button7 = UpScreenGroup.GetUpObject("Off07");
        button8 = UpScreenGroup.GetUpObject("Off08");
        button9 = UpScreenGroup.GetUpObject("Off09");
        screwLeftTop = UpScreenGroup.GetUpObject("LivingFenceRight_ScrewLeftTop");
        screwLeftUnder = UpScreenGroup.GetUpObject("LivingFenceRight_ScrewLeftUnder");
        screwRightTop = UpScreenGroup.GetUpObject("LivingFenceRight_ScrewRightTop");
        screwRightUnder = UpScreenGroup.GetUpObject("LivingFenceRight_ScrewRightUnder");
        livingFenceRight = UpScreenGroup.GetUpObject("LivingFenceRight_CloseSt19");
        memoSt19 = UpScreenGroup.GetUpObject("LivingFenceRight_ItemMemo");
        coinItem = UpScreenGroup.GetUpObject("PaintingBackSt19Coin");
        paintRotation = StageGroup.GetStageObject("絵画").GetComponent<TweenRotation>();
        paintPosition = StageGroup.GetStageObject("絵画").GetComponent<TweenPosition>();
        paintCol = StageGroup.GetStageObject("絵画").GetComponent<Collider2D>();
        // Start state: every key is visible and unpressed, all four screws, the closed fence and
        // the coin are shown, and the memo stays hidden until the fence opens.
        button1.SetActive(true);
        button2.SetActive(true);
        button3.SetActive(true);
        button4.SetActive(true);
        button5.SetActive(true);
        button6.SetActive(true);
        button7.SetActive(true);
        button8.SetActive(true);
        button9.SetActive(true);
        screwLeftTop.SetActive(true);
        screwLeftUnder.SetActive(true);
        screwRightTop.SetActive(true);
        screwRightUnder.SetActive(true);
        livingFenceRight.SetActive(true);
        memoSt19.SetActive(false);
        coinItem.SetActive(true);
        yield return null;
    }


    // スクリーンがフェードした時にイベントスタートするように処理
    protected override IEnumerator IFade()
    {
        // The toolbar is off and IsObjColl is true during the fade and opening dialogue.
        // IEventStrat reverses both.
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = true;
        yield return StartCoroutine(base.IFade());
        if (AdManager.Instance != null)  // AdManagerのインスタンスがnullでなければ実行
        {
            AdManager.Instance.BannerShow("上段バナー");
            AdManager.Instance.BannerShow("下段バナー");  // 下段バナーを表示
        }
        // The banner and icon calls are skipped when no AdManager instance exists.
        if (AdManager.Instance != null)  // AdManagerのインスタンスがnullでなければ実行
        {
            AdManager.Instance.IconHide();  // アイコン非表示
        }
        yield return StartCoroutine(IEventStrat());
        yield break;
    }


    // ステージスタート時の会話
    IEnumerator IEventStrat()
    {
        yield return StartCoroutine(GetStageTextSend("ステージ開始イベント"));
        GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = false;
        yield return null;
    }

    // ステージクリア時の会話
    IEnumerator IStageClear()
    {
        // After the clear dialogue, the toolbar and both close buttons are turned off before the
        // clear event starts.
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
    /// Viewing the coin from the item box replays the "コイン" dialogue that TapCoin uses. The name
    /// must equal the key passed to OnItemGet.
    /// </summary>
    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);
        if (itembox.ItemName == "item_st02_coin")
        {
            AddToStartStageTextSend("コイン");
        }
    }
    public void TapEntranceBox()
    {
        GetUpScreen.OnUpScreen("BoxSt19");
    }
    /// <summary>
    /// Tapping the box close-up switches to the keypad screen and queues the box dialogue.
    /// </summary>
    public void TapUpEntranceBox()
    {
        GetUpScreen.OnUpScreen("AlphaTenkeySt19");
        AddToStartStageTextSend("箱");
    }
    /// <summary>
    /// Shared by all nine key handlers: mark the key, hide its button, count it and play the key
    /// sound.
    /// </summary>
    public void Tap1Key()
    {
        a1Flg = true;
        button1.SetActive(false);
        aCount++;
        AudioController.Play("TenkeyInput");
    }
    public void Tap2Key()
    {
        a2Flg = true;
        button2.SetActive(false);
        aCount++;
        AudioController.Play("TenkeyInput");
    }
    public void Tap3Key()
    {
        a3Flg = true;
        button3.SetActive(false);
        aCount++;
        AudioController.Play("TenkeyInput");
    }
    public void Tap4Key()
    {
        a4Flg = true;
        button4.SetActive(false);
        aCount++;
        AudioController.Play("TenkeyInput");
    }
    public void Tap5Key()
    {
        a5Flg = true;
        button5.SetActive(false);
        aCount++;
        AudioController.Play("TenkeyInput");
    }
    public void Tap6Key()
    {
        a6Flg = true;
        button6.SetActive(false);
        aCount++;
        AudioController.Play("TenkeyInput");
    }
    public void Tap7Key()
    {
        a7Flg = true;
        button7.SetActive(false);
        aCount++;
        AudioController.Play("TenkeyInput");
    }
    public void Tap8Key()
    {
        a8Flg = true;
        button8.SetActive(false);
        aCount++;
        AudioController.Play("TenkeyInput");
    }
    public void Tap9Key()
    {
        a9Flg = true;
        button9.SetActive(false);
        aCount++;
        AudioController.Play("TenkeyInput");
    }
    /// <summary>
    /// Success needs exactly four keys, and they must be 2, 4, 6 and 9 in any order. Example: 9, 2,
    /// 6, 4 gives aCount 4 with all four flags set and opens the box. Adding a fifth key, say 1,
    /// gives aCount 5 and resets instead.
    /// </summary>
    public void TapOkKey()
    {
        AudioController.Play("TenkeyInput");
        if (aCount == 4 && a2Flg && a4Flg && a6Flg && a9Flg)
        {
            GetUpScreen.OnUpScreen("Box_OpenSt19");
            AudioController.Play("BoxOpen");
            StartCoroutine(IStageClear());
            // The PlayerPrefs key is written with 1 only when it is absent, so later clears leave
            // it unchanged.
            if (PlayerPrefs.HasKey("コレクション_03") == false)
            {
                PlayerPrefs.SetInt("コレクション_03", 1);
            }
        }
        else
        {
            // A wrong attempt clears all nine flags, shows every key again and zeroes the count,
            // so entry restarts from nothing.
            a1Flg = false;
            a2Flg = false;
            a3Flg = false;
            a4Flg = false;
            a5Flg = false;
            a6Flg = false;
            a7Flg = false;
            a8Flg = false;
            a9Flg = false;
            button1.SetActive(true);
            button2.SetActive(true);
            button3.SetActive(true);
            button4.SetActive(true);
            button5.SetActive(true);
            button6.SetActive(true);
            button7.SetActive(true);
            button8.SetActive(true);
            button9.SetActive(true);
            aCount = 0;
        }
    }
    /// <summary>
    /// BookRoomMove runs on every call, but the fall is scheduled only once. Invoke finds its
    /// target by method name, so renaming PaintRotationStop or PaintFall breaks the chain. The
    /// rotation stops 3 s after the first entry and the painting falls 1 s later, about 4 s in
    /// total.
    /// </summary>
    public void GetInSleepRoom()
    {
        BookRoomMove();
        if (bookFlg == false)
        {
            Invoke("PaintRotationStop", 3f);
            bookFlg = true;
        }
    }
    /// <summary>
    /// Stops the rotation tween, then schedules PaintFall one second later by name.
    /// </summary>
    public void PaintRotationStop() { paintRotation.enabled = false; Invoke("PaintFall", 1f); }
    /// <summary>
    /// Plays the position tween forward, enables the painting's collider and plays the fall sound.
    /// </summary>
    void PaintFall() { paintPosition.PlayForward(); paintCol.enabled = true; AudioController.Play("st19ArtFall"); }
    public void TapPaintObj()
    {
        GetUpScreen.OnUpScreen("PaintingTableSt19");
        AddToStartStageTextSend("書籍絵画");
    }
    /// <summary>
    /// Closes and reopens the painting-back screen, then queues its dialogue.
    /// </summary>
    public void TapUpPaintObj()
    {
        GetUpScreen.SelectUpScreenClose("PaintingBackSt19");
        GetUpScreen.OnUpScreen("PaintingBackSt19");
        AddToStartStageTextSend("裏)");
    }
    /// <summary>
    /// Adds the coin, shows its close-up and hides the pickup. The screw handlers test Session
    /// under this same item key.
    /// </summary>
    public void TapCoin()
    {
        GetItem.OnItemGet("item_st02_coin", "ItemCoin");
        GetUpScreen.SelectUpScreenClose("ItemCoin");
        GetUpScreen.OnUpScreen("ItemCoin");
        coinItem.SetActive(false);
        AddToStartStageTextSend("コイン");
    }
    public void TapLivingFenceRight()
    {
        GetUpScreen.OnUpScreen("LivingFenceRightSt19");
        // The fence dialogue stops appearing once the Session flag set at the last screw removal
        // is true.
        if (Session.GetBoolean("ネジ取れた", false) == false) { AddToStartStageTextSend("柵"); }
    }
    /// <summary>
    /// Does nothing until all four screws are removed, then hides the closed fence and reveals the
    /// memo.
    /// </summary>
    public void TapUpFenceRight()
    {
        if (leftTopFlg && leftUnderFlg && rightTopFlg && rightUnderFlg)
        {
            livingFenceRight.SetActive(false);
            memoSt19.SetActive(true);
        }
    }
    public void TapFenceScrewLeftTop()
    {
        // The tap needs the Session flag under the coin's item key and is ignored for a screw
        // already removed. Whichever screw goes last sees all four flags set, so the coin is
        // consumed and the Session flag recorded once, in any order of removal.
        if (Session.GetBoolean("item_st02_coin", false) && leftTopFlg == false)
        {
            screwLeftTop.SetActive(false);
            leftTopFlg = true;
            if (leftTopFlg && leftUnderFlg && rightTopFlg && rightUnderFlg)
            {
                GetItem.ItemUsed(new string[] { "item_st02_coin" });
                Session.SetBoolean("ネジ取れた", true);
            }
        }
    }
    public void TapFenceScrewLeftUnder()
    {
        // Same rule as the left-top screw.
        if (Session.GetBoolean("item_st02_coin", false) && leftUnderFlg == false)
        {
            screwLeftUnder.SetActive(false);
            leftUnderFlg = true;
            if (leftTopFlg && leftUnderFlg && rightTopFlg && rightUnderFlg)
            {
                GetItem.ItemUsed(new string[] { "item_st02_coin" });
                Session.SetBoolean("ネジ取れた", true);
            }
        }
    }
    public void TapFenceScrewRightTop()
    {
        // Same rule as the left-top screw.
        if (Session.GetBoolean("item_st02_coin", false) && rightTopFlg == false)
        {
            screwRightTop.SetActive(false);
            rightTopFlg = true;
            if (leftTopFlg && leftUnderFlg && rightTopFlg && rightUnderFlg)
            {
                GetItem.ItemUsed(new string[] { "item_st02_coin" });
                Session.SetBoolean("ネジ取れた", true);
            }
        }
    }
    public void TapFenceScrewRightUnder()
    {
        // Same rule as the left-top screw.
        if (Session.GetBoolean("item_st02_coin", false) && rightUnderFlg == false)
        {
            screwRightUnder.SetActive(false);
            rightUnderFlg = true;
            if (leftTopFlg && leftUnderFlg && rightTopFlg && rightUnderFlg)
            {
                GetItem.ItemUsed(new string[] { "item_st02_coin" });
                Session.SetBoolean("ネジ取れた", true);
            }
        }
    }
    /// <summary>
    /// Collects the memo found behind the fence, shows its close-up, queues its dialogue and hides
    /// the pickup.
    /// </summary>
    public void TapUpMemo()
    {
        GetItem.OnItemGet("item_st19_memo", "ItemMemoSt19");
        GetUpScreen.SelectUpScreenClose("ItemMemoSt19");
        GetUpScreen.OnUpScreen("ItemMemoSt19");
        AddToStartStageTextSend("メモ");
        memoSt19.SetActive(false);
    }
}
