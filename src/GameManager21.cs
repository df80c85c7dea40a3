/*
 * Runs a stage where a coin removes two screws, a stick is joined and fitted with a screw, the
 * finished stick frees a valve from behind the bedroom clock, and fitting the valve to a pipe ends
 * the stage. Init caches scene and pop-up objects by name and sets their starting state. IFade and
 * IEventStrat hold back input while the opening text runs. Session flags written by one tap
 * handler gate the next, so the steps unlock in that order, and the final pipe tap starts
 * IStageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager21 : BaseGameManager
{
    [SerializeField]
    GameObject tutorial_start;


    /// <summary>
    /// Screws removed so far, from 0 to 2: the first coin tap takes the top screw and the second
    /// takes the bottom one.
    /// </summary>
    int screwCount;

    GameObject entranceCoin;
    GameObject fenceScrewTop;
    GameObject fenceScrewUnder;
    GameObject stickScrew;
    GameObject stickItem;
    GameObject screwItem;
    GameObject valveItem;
    GameObject pipeValve;
    GameObject bedClock;

    /// <summary>
    /// TapBedRoomClock plays this tween forward, and ValveTweenEnd enables the valve's collider.
    /// </summary>
    TweenPosition valve;

    /// <summary>
    /// Counts every tap on the carpet screws, with or without the coin, and only ever grows.
    /// </summary>
    int tapCount;


    [ContextMenu("Cache")]
    new void Cache()
    {
        base.Cache();
    }

    protected override IEnumerator Init()
    {
        GetStageGroup.SetLocation("工場_玄関");
        GetStageGroup.ActiveStage("玄関");

        entranceCoin = StageGroup.GetStageObject("コインSt21");
        fenceScrewTop = UpScreenGroup.GetUpObject("EntranceCarpetRightScrewObjTop");
        fenceScrewUnder = UpScreenGroup.GetUpObject("EntranceCarpetRightScrewObjBottom");
        stickScrew = UpScreenGroup.GetUpObject("ItemStickAfterScrew");
        // valve and valveItem refer to the same scene object, one as its tween component and one
        // as the GameObject.
        valve = StageGroup.GetStageObject("St21バルブ").GetComponent<TweenPosition>();
        stickItem = UpScreenGroup.GetUpObject("EntranceCarpetRightStickItem");
        screwItem = UpScreenGroup.GetUpObject("EntranceCarpetRightScrewItem");
        valveItem = StageGroup.GetStageObject("St21バルブ");
        pipeValve = UpScreenGroup.GetUpObject("WashRoomPipeValve");
        bedClock = StageGroup.GetStageObject("寝室_時計");

        entranceCoin.SetActive(true);
        fenceScrewTop.SetActive(true);
        fenceScrewUnder.SetActive(true);
        stickScrew.SetActive(false);
        stickItem.SetActive(true);
        screwItem.SetActive(true);
        valveItem.SetActive(true);
        pipeValve.SetActive(false);
        bedClock.SetActive(true);

        yield return null;
    }

    protected override IEnumerator IFade()
    {
        // The bottom toolbar is off and IsObjColl is true until IEventStrat finishes the opening
        // text.
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = true;

        yield return StartCoroutine(base.IFade());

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
    /// Removes the toolbar and both close buttons after the clear text and before GetStageClear
    /// takes over.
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
    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);

        if (itembox.ItemName == "item_st02_coin")
        {
            AddToStartStageTextSend("コイン");
        }

        if (itembox.ItemName == "item_st21_stick02")
        {
            AddToStartStageTextSend("棒");
        }

        // Text for item_st21_stick01 is replayed only before the screw is fitted, because
        // afterwards the same item name stands for the finished stick.
        if (itembox.ItemName == "item_st21_stick01")
        {
            if (!Session.GetBoolean("ネジはめた", false))
            {
                AddToStartStageTextSend("くっつけたケドネジなし");
            }
        }

        if (itembox.ItemName == "item_st21_valve")
        {
            AddToStartStageTextSend("バルブ");
        }

    }

    public void TapEntranceCoin()
    {
        GetItem.OnItemGet("item_st02_coin", "ItemCoin", true);
        GetUpScreen.SelectUpScreenClose("ItemCoin");
        GetUpScreen.OnUpScreen("ItemCoin");

        entranceCoin.SetActive(false);

        AddToStartStageTextSend("コイン");
    }

    public void TapEntranceWallRight()
    {
        GetUpScreen.OnUpScreen("EntranceWallRight");

        AddToStartStageTextSend("壁の絵");
    }

    public void TapEntranceCarpetRight()
    {
        // Shows the open or the closed carpet pop-up, depending on the flag set when the second
        // screw comes out.
        if (Session.GetBoolean("ネジ取れた", false))
        {
            GetUpScreen.OnUpScreen("EntranceCarpetOpenRightSt21");
        }
        else
        {
            GetUpScreen.OnUpScreen("EntranceCarpetCloseRightSt21");
        }
    }



    /// <summary>
    /// With the coin held: tap 1 hides the top screw (screwCount becomes 1). Tap 2 uses the coin,
    /// hides the bottom screw and sets the flag (screwCount becomes 2). Tap 3 has tapCount 3 &gt; 2
    /// and reopens the carpet as its open variant. Without the coin, taps only raise tapCount.
    /// </summary>
    public void TapUpCarpetScrew()
    {
        tapCount++;

        if (Session.GetBoolean("item_st02_coin", false) && screwCount < 2)
        {
            if (screwCount == 0)
            {
                fenceScrewTop.SetActive(false);

                screwCount++;
            }
            else
            {
                GetItem.ItemUsed(new string[] { "item_st02_coin" });
                fenceScrewUnder.SetActive(false);
                Session.SetBoolean("ネジ取れた", true);
                screwCount++;
            }

        }

        if (Session.GetBoolean("ネジ取れた", false) && tapCount > 2)
        {
            GetUpScreen.SelectUpScreenClose("EntranceCarpetOpenRightSt21");
            GetUpScreen.OnUpScreen("EntranceCarpetOpenRightSt21");
        }
    }


    public void TapStick()
    {
        GetItem.OnItemGet("item_st21_stick02", "ItemStickBefore", true);
        GetUpScreen.OnUpScreen("ItemStickBefore");

        AddToStartStageTextSend("棒");

        stickItem.SetActive(false);
    }

    public void TapScrew()
    {
        GetItem.OnItemGet("item_st21_screw", "ItemScrew", true);
        GetUpScreen.OnUpScreen("ItemScrew");

        AddToStartStageTextSend("ネジ");

        screwItem.SetActive(false);
    }

    /// <summary>
    /// Swaps item_st21_stick02 for item_st21_stick01, the joined stick that still lacks its screw.
    /// </summary>
    public void TapUpStickBefore()
    {
        GetItem.ItemUsed(new string[] { "item_st21_stick02" });
        GetItem.OnItemGet("item_st21_stick01", "ItemStickMidstream", true);
        GetUpScreen.SelectUpScreenClose("ItemStickMidstream");
        GetUpScreen.OnUpScreen("ItemStickMidstream");

        AddToStartStageTextSend("くっつけたケドネジなし");
    }

    public void TapUpstickMidstream()
    {
        GetUpScreen.OnUpScreen("ItemStickAfter");
    }

    public void TapUpStickAfter()
    {
        // Needs the screw in Session. It uses up the screw and the stick, then grants
        // item_st21_stick01 again under the same name. That makes the ネジはめた flag the only mark of
        // the finished stick for ItemUpScreen and TapBedRoomClock.
        if (Session.GetBoolean("item_st21_screw", false))
        {
            GetUpScreen.SelectUpScreenClose("ItemStickAfter");
            GetItem.ItemUsed(new string[] { "item_st21_screw" });
            GetItem.ItemUsed(new string[] { "item_st21_stick01" });
            GetItem.OnItemGet("item_st21_stick01", "ItemStickMidstream", true);

            stickScrew.SetActive(true);
            Session.SetBoolean("ネジはめた", true);
        }
    }

    public void TapBedRoomClock()
    {
        // Only the finished stick works here: it is used up, the clock is hidden and the valve
        // slides out. Any other case shows a hint text.
        if (Session.GetBoolean("item_st21_stick01", false) && Session.GetBoolean("ネジはめた", false))
        {
            GetItem.ItemUsed(new string[] { "item_st21_stick01" });
            bedClock.SetActive(false);
            valve.PlayForward();
        }
        else
        {
            AddToStartStageTextSend("そのまま棒を使おうとした場合");
        }
    }

    public void ValveTweenEnd()
    {
        // The valve becomes tappable only once its Collider2D is enabled here.
        valveItem.GetComponent<Collider2D>().enabled = true;
    }

    public void TapValve()
    {
        GetItem.OnItemGet("item_st21_valve", "ItemValve", true);
        GetUpScreen.OnUpScreen("ItemValve");

        valveItem.SetActive(false);

        AddToStartStageTextSend("バルブ");
    }

    public void TapPipe()
    {
        GetUpScreen.OnUpScreen("WashRoomPipeSt21");
    }

    public void TapUpPipe()
    {
        // Without the valve in Session the tap does nothing. With it, the valve is used up, shown
        // on the pipe, and the clear sequence starts.
        if(Session.GetBoolean("item_st21_valve", false))
        {
            GetItem.ItemUsed(new string[] { "item_st21_valve" });
            pipeValve.SetActive(true);

            StartCoroutine(IStageClear());
        }
    }
}
