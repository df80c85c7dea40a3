/*
 * Runs a stage with two puzzles. Init caches objects and disables the film outline sprite and the
 * colored piece colliders, which become usable only after the film item is applied to the puzzle
 * screen. The sliding puzzle reports through ReceiveResult, and a true result shows the opened
 * box. A separate four-lever puzzle records taps in order and clears the stage when the order is
 * top, under, right, left. A wrong order resets every lever.
 */
using UnityEngine;

public class GameManager17 : BaseGameManager
{
    [SerializeField]
    private GameObject tutorial_start;
    private GameObject itemFilm,
    puzzleOpen,
    puzzle0,
    puzzle3,
    puzzle12,
    puzzle15,
    leverTop,
    leverTop2,
    leverRight,
    leverRight2,
    leverUnder,
    leverUnder2,
    leverLeft,
    leverLeft2;
    /// <summary>
    /// Film outline sprite over the puzzle, disabled until the film is applied.
    /// </summary>
    private UI2DSprite puzzleFilm;
    /// <summary>
    /// Colliders of the colored film pieces; disabled colliders stop those pieces from receiving
    /// taps until TapUpPuzzle enables them.
    /// </summary>
    private Collider2D puzzleBlue,
    puzzleRed,
    puzzleGreen,
    puzzleYellow;

    private bool topFlg,
    rightFlg,
    underFlg,
    leftFlg;
    /// <summary>
    /// Number of lever taps recorded in levers, from 0 to 4; LeverCheck sets it back to 0 on a
    /// wrong order.
    /// </summary>
    private int leverCount;
    private Pazzle pazzleManager;
    /// <summary>
    /// Directions in tap order, each one of "上", "下", "左" or "右" as written by the lever handlers.
    /// </summary>
    private string[] levers = new string[4];

    /// <summary>
    /// A true result opens the box; a false result changes nothing.
    /// </summary>
    public override void ReceiveResult(bool _result)
    {
        if (_result)
        {
            OpenBox();
        }
    }

    private void OpenBox()
    {
        Debug.Log("move checking now !!!!!!!!!!!!!!!!!!!!!!!!!!!!");
        puzzleOpen.SetActive(true);
        AddToStartStageTextSend("箱が開いて");
    }

    [ContextMenu("Cache")]
    private void Cache()
    {
        base.Cache();
    }

    /// <summary>
    /// Every field read by the handlers is assigned here, including the components fetched once
    /// with GetComponent.
    /// </summary>
    protected override System.Collections.IEnumerator Init()
    {
        GetStageGroup.SetLocation("工場");
        GetStageGroup.ActiveStage("中央廊下");
        itemFilm = StageGroup.GetStageObject("アイテムSt17フィルム");
        puzzleOpen = UpScreenGroup.GetUpObject("ItemFilmPuzzleOpen");
        puzzle0 = UpScreenGroup.GetUpObject("Block0");
        puzzle3 = UpScreenGroup.GetUpObject("Block3");
        puzzle12 = UpScreenGroup.GetUpObject("Block12");
        puzzle15 = UpScreenGroup.GetUpObject("Block15");

        leverTop = UpScreenGroup.GetUpObject("CCorLeverCenterTop");
        leverTop2 = UpScreenGroup.GetUpObject("CCorLeverCenterTop_2");
        leverRight = UpScreenGroup.GetUpObject("CCorLeverCenterRight");
        leverRight2 = UpScreenGroup.GetUpObject("CCorLeverCenterRight_2");
        leverUnder = UpScreenGroup.GetUpObject("CCorLeverCenterUnder");
        leverUnder2 = UpScreenGroup.GetUpObject("CCorLeverCenterUnder_2");
        leverLeft = UpScreenGroup.GetUpObject("CCorLeverLeft");
        leverLeft2 = UpScreenGroup.GetUpObject("CCorLeverLeft_2");

        puzzleFilm = UpScreenGroup.GetUpObject("ItemFilmOutLine").GetComponent<UI2DSprite>();
        puzzleBlue = UpScreenGroup.GetUpObject("ItemFilmBlue").GetComponent<Collider2D>();
        puzzleRed = UpScreenGroup.GetUpObject("ItemFilmRed").GetComponent<Collider2D>();
        puzzleGreen = UpScreenGroup.GetUpObject("ItemFilmGreen").GetComponent<Collider2D>();
        puzzleYellow = UpScreenGroup.GetUpObject("ItemFilmYellow").GetComponent<Collider2D>();

        itemFilm.SetActive(true);
        puzzleOpen.SetActive(false);

        leverTop.SetActive(true);
        leverTop2.SetActive(false);
        leverRight.SetActive(true);
        leverRight2.SetActive(false);
        leverUnder.SetActive(true);
        leverUnder2.SetActive(false);
        leverLeft.SetActive(true);
        leverLeft2.SetActive(false);
        // Outline and pieces start disabled, so the puzzle cannot be played before the film is
        // used.
        puzzleFilm.enabled = false;
        puzzleRed.enabled = false;
        puzzleBlue.enabled = false;
        puzzleGreen.enabled = false;
        puzzleYellow.enabled = false;

        yield return null;
    }

    /// <summary>
    /// Hides the toolbar and sets IsObjColl until the opening text ends, as IEventStrat restores
    /// both.
    /// </summary>
    protected override System.Collections.IEnumerator IFade()
    {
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

    private System.Collections.IEnumerator IEventStrat()
    {
        yield return StartCoroutine(GetStageTextSend("ステージ開始イベント"));

        GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
        GetStageGroup.IsObjColl = false;

        yield return null;
    }

    /// <summary>
    /// Waits for the clear text, turns off the toolbar and close buttons, then starts the clear
    /// event.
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

    public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);
        if (itembox.ItemName == "item_st17_film")
        {
            AddToStartStageTextSend("フィルム");
        }
    }

    /// <summary>
    /// Gives the film, opens its screen, and removes the film from the stage.
    /// </summary>
    public void TapFilm()
    {
        GetItem.OnItemGet("item_st17_film", "ItemFilmSt17");
        GetUpScreen.OnUpScreen("ItemFilmSt17");

        itemFilm.SetActive(false);
        AddToStartStageTextSend("フィルム");
    }

    /// <summary>
    /// Has effect only when the Session flag for item_st17_film is true; it consumes the film and
    /// enables the outline and all four piece colliders.
    /// </summary>
    public void TapUpPuzzle()
    {
        if (Session.GetBoolean("item_st17_film", false))
        {
            GetItem.ItemUsed("item_st17_film");
            puzzleFilm.enabled = true;
            puzzleRed.enabled = true;
            puzzleBlue.enabled = true;
            puzzleGreen.enabled = true;
            puzzleYellow.enabled = true;
            AddToStartStageTextSend("箱＋フィルム");
        }
    }

    /// <summary>
    /// Opens the box screen, and shows the opened state again when the Session flag "パズル出来た" is
    /// true.
    /// </summary>
    public void TapBookRoomBox()
    {
        GetUpScreen.OnUpScreen("ItemPuzzleBaseSt17");
        AddToStartStageTextSend("箱");

        if (Session.GetBoolean("パズル出来た", false))
        {
            puzzleOpen.SetActive(true);
        }
    }

    public void TapCCorLever()
    {
        GetUpScreen.OnUpScreen("CCorLeverSt17");
        AddToStartCommonTextSend("問題");
    }

    /// <summary>
    /// Each lever handler writes its direction into the next slot and switches that lever to its _2
    /// image; the fourth recorded tap calls LeverCheck.
    /// </summary>
    public void TapUpLeverTop()
    {
        if (leverCount < 4)
        {
            levers[leverCount] = "上";
            leverTop.SetActive(false);
            leverTop2.SetActive(true);
            leverCount++;
        }
        if (leverCount == 4)
        {
            LeverCheck();
        }
    }

    public void TapUpLeverUnder()
    {
        if (leverCount < 4)
        {
            levers[leverCount] = "下";
            leverUnder.SetActive(false);
            leverUnder2.SetActive(true);
            leverCount++;
        }
        if (leverCount == 4)
        {
            LeverCheck();
        }
    }

    public void TapUpLeverLeft()
    {
        if (leverCount < 4)
        {
            levers[leverCount] = "左";
            leverLeft.SetActive(false);
            leverLeft2.SetActive(true);
            leverCount++;
        }
        if (leverCount == 4)
        {
            LeverCheck();
        }
    }

    public void TapUpLeverRight()
    {
        if (leverCount < 4)
        {
            levers[leverCount] = "右";
            leverRight.SetActive(false);
            leverRight2.SetActive(true);
            leverCount++;
        }
        if (leverCount == 4)
        {
            LeverCheck();
        }
    }

    /// <summary>
    /// The order must be top, under, right, left. For example, top, under, left, right fails at
    /// slot 2, so all four levers return to their first images and leverCount returns to 0 for a
    /// new attempt.
    /// </summary>
    public void LeverCheck()
    {
        if (levers[0] == "上" && levers[1] == "下" && levers[2] == "右" && levers[3] == "左")
        {
            StartCoroutine(IStageClear());
        }
        else
        {
            leverTop.SetActive(true);
            leverTop2.SetActive(false);
            leverRight.SetActive(true);
            leverRight2.SetActive(false);
            leverUnder.SetActive(true);
            leverUnder2.SetActive(false);
            leverLeft.SetActive(true);
            leverLeft2.SetActive(false);
            leverCount = 0;
        }
    }
}
