/*
 * Runs one equipment-room stage. Init looks up the stage's up-screen and stage objects, sets their
 * starting visibility and hooks the TV animation's end event. IFade and IEventStrat then keep
 * object touches and the bottom toolbar off until the fade and the stage-start text have finished.
 * The public methods move the puzzle along through shared fields and Session flags: finding the
 * cursor behind the left fence, taking the remote from the desk shelf, combining the two and using
 * the result on the TV. The machine's three colour buttons record input only after the power
 * button sets machinePowerFlg, and ColorCheck starts IStageClear when six presses come in the
 * right order.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameManager08: BaseGameManager
{
	// Inspector
    [SerializeField] GameObject tutorial_start;
	
	// オブジェクト取得
	GameObject fenceLeft;
    GameObject cursor;
    GameObject machinePowerOn;
    GameObject machinePowerOff;
    GameObject blueButton;
    GameObject redButton;
    GameObject yellowButton;
    GameObject tv;
    Animator tvColorChange;
    GameObject remoconShelf;
    GameObject devDiary3;
    GameObject pencilCase;
    GameObject book;
    /// <summary>
    /// Starts false on each load and is set only by TapUpMachineCenterButton; while it is false the
    /// colour buttons show a hint text instead of recording input.
    /// </summary>
    bool machinePowerFlg;
    /// <summary>
    /// Number of colour presses stored in colors, from 0 to 6, and also the next write index, so it
    /// is checked below 6 before indexing; a wrong ColorCheck resets it to 0.
    /// </summary>
    int plessSwitch;
    /// <summary>
    /// Pressed colours in press order; a wrong answer does not clear them, they are overwritten as
    /// plessSwitch climbs again from 0.
    /// </summary>
    string[] colors = new string[6];


    #region 共通処理
    /// <summary>
    /// Cache
    /// </summary>
    [ContextMenu("Cache")]
    void Cache()
	{
		// BaseGameManager Cache
		base.Cache();
	}
	#endregion // 共通処理

	#region 共通
	/// <summary>
	/// bool Init
	/// </summary>
	protected override IEnumerator Init()
	{
		// StageLocation
		GetStageGroup.SetLocation("工場_設備室");
		
		// Stage
		GetStageGroup.ActiveStage("設備室");
					
		// UpScreen - Object
		fenceLeft                    = UpScreenGroup.GetUpObject("EquipmentRoomFenceLeft_Close");
        cursor                       = UpScreenGroup.GetUpObject("EquipmentRoomFenceLeft_Cursor");
        machinePowerOn               = UpScreenGroup.GetUpObject("EquipmentRoomMachinePowerOn");
        machinePowerOff              = UpScreenGroup.GetUpObject("EquipmentRoomMachinePowerOff");
        tv                           = StageGroup.GetStageObject("テレビ");
        tvColorChange                = StageGroup.GetStageObject("テレビカラーチェンジ").GetComponent<Animator>();
        // Registers TvAnimaEnd on the animator object's AddEventDelegate, so the TV collider
        // turned off in TapRemoconUseTv comes back on when the colour-change animation ends.
        tvColorChange.GetComponent<AddEventDelegate>().AddEvent(TvAnimaEnd);
        blueButton                   = UpScreenGroup.GetUpObject("EquipmentRoomMachineBlueOff");
        redButton                    = UpScreenGroup.GetUpObject("EquipmentRoomMachineRedOff");
        yellowButton                 = UpScreenGroup.GetUpObject("EquipmentRoomMachineYellowOff");
        remoconShelf                = UpScreenGroup.GetUpObject("BookRoomDeskShelfRemocon");
        devDiary3                    = UpScreenGroup.GetUpObject("DevDiary3");
        pencilCase                   = UpScreenGroup.GetUpObject("BookRoomDeskShelfPencilSet");
        book                         = UpScreenGroup.GetUpObject("BookRoomDeskShelfBook");

        // Starting visibility is set on every load: the fence is closed, the cursor and diary stay
        // hidden until TapUpFenceLeft or TapBookRoomShelf shows them, and the machine is in its
        // powered-off state.
        fenceLeft.SetActive(true);
        cursor.SetActive(false);
        machinePowerOn.SetActive(false);
        machinePowerOff.SetActive(true);
        blueButton.SetActive(true);
        redButton.SetActive(true);
        yellowButton.SetActive(true);
        remoconShelf.SetActive(true);
        devDiary3.SetActive(false);
        pencilCase.SetActive(true);
        book.SetActive(true);

        // Yields once so Init finishes as a coroutine one frame later.
        yield return null;
    }
    
    /// <summary>
    /// bool IFade
    /// </summary>
    protected override IEnumerator IFade()
	{
		// ToolBar - Bottom 一時非表示
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		
		// StageObj Touch off
		GetStageGroup.IsObjColl= true;

		// Touches are blocked and the bottom toolbar is hidden before the base fade runs, so stage
		// objects cannot be tapped while the fade plays.
		yield return StartCoroutine(base.IFade());

		// 上段バナー	
		if(AdManager.Instance != null)
		{			
			// Each ad call has its own null check on AdManager.Instance; when it is null the ads
			// are skipped and the stage still goes on to IEventStrat.
			AdManager.Instance.BannerShow("上段バナー");						
		}
		// 下段バナー
		if(AdManager.Instance != null)
		{			
			AdManager.Instance.BannerShow("下段バナー");					
		}
		
		// ネイティブアイコン
		if(AdManager.Instance != null)
		{			
			AdManager.Instance.IconHide();
		}

		// Waiting on IEventStrat means this coroutine completes only after the stage-start text
		// ends and touches are turned back on.
		yield return StartCoroutine(IEventStrat());
	}	
	
	/// <summary>
	/// bool IEventStrat
	/// </summary>
	IEnumerator IEventStrat()
	{
		// ステージ開始イベント
		yield return StartCoroutine(GetStageTextSend("ステージ開始イベント"));

		// ToolBar - Bottom 表示
		GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
		
		// StageObj Touch on
		GetStageGroup.IsObjColl = false;
		  
		yield return null;
	}
	
	/// <summary>
	/// bool IStageClear
	/// </summary>
	IEnumerator IStageClear()
	{		
        // Waits for the clear text to finish, then hides the bottom toolbar and both close buttons
        // before the clear event starts.
        yield return StartCoroutine(GetStageTextSend("ステージクリア"));
        // ToolBar - Bottom 非表示
        GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
        // TextWindow - Close button 非表示
        GetTextWindow.IsCloseButtonActive = false;
        // UpScreen - Close button 非表示
        GetUpScreen.IsCloseButton = false;
        // StageClear - Event 開始
        GetStageClear.EventStart();
    }
	#endregion // 共通
	
	#region テキスト表示
	protected override void SetText()
	{
				
    }   
	#endregion // テキスト表示
	
	#region テロップ関連
	public override void OnStageMoveed()
	{
		base.OnStageMoveed();
	}
	#endregion
	
	#region アイテムアップ
	public override void ItemUpScreen(ItemBox itembox)
	{
		// The base item display runs first, then stage text is chosen by item name; the combined
		// remote's text is added only once TapItemRemoconCursor has set the "リモコンにカーソルついた" flag.
		base.ItemUpScreen(itembox);
        if (itembox.ItemName == "item_st8_remote_controller_cursor")
        {
            AddToStartStageTextSend("三角ボタン");
        }

        if (itembox.ItemName == "item_st5_remote_controller")
        {
            AddToStartStageTextSend("リモコン（入手＋UP)");
        }

        if (itembox.ItemName == "item_st8_remote_controller" && Session.GetBoolean("リモコンにカーソルついた"))
        {
            AddToStartStageTextSend("リモコン＋ボタン合体（入手＋UP)");
        }
    }
	#endregion 
	
	#region ステージ
	public void DarkRoom()
    {
        AddToStartStageTextSend("通常廊下どこでも");
    }

    public void EquipmentFenceLeft()
    {
        GetUpScreen.OnUpScreen("EquipmentRoomFenceLeft",true);
        AddToStartCommonTextSend("オブジェクトアップ時");
    }

    public void TapUpFenceLeft()
    {
        fenceLeft.SetActive(false);

        // Init always hides the cursor and re-closes the fence, so the cursor shows again each
        // time the fence is opened until TapCursor sets "カーソルゲット".
        if (!Session.GetBoolean("カーソルゲット"))
        {
            cursor.SetActive(true);
        }

        AddToStartStageTextSend("設備室通気口");
    }

    public void TapCursor()
    {
        // Gives the cursor item, swaps the fence close-up for the item view, hides the cursor and
        // records the pickup so TapUpFenceLeft stops showing it.
        GetItem.OnItemGet("item_st8_remote_controller_cursor", "ItemCursor");
        GetUpScreen.SelectUpScreenClose("EquipmentRoomFenceLeft");
        GetUpScreen.OnUpScreen("ItemCursor",true);
        cursor.SetActive(false);
        Session.SetBoolean("カーソルゲット", true);
        AddToStartStageTextSend("三角ボタン");
    }

    public void TapMachineCenter()
    {
        GetUpScreen.OnUpScreen("EquipmentRoomMachine",true);
    }

    public void TapBookRoomShelf()
    {
        GetUpScreen.OnUpScreen("BookRoomDeskShelf_St8",true);
        // The pencil case and book are shown again every time the shelf opens, so hiding them with
        // TapPaencilCase or TapBook lasts only until the next visit.
        pencilCase.SetActive(true);
        book.SetActive(true);
        // The diary appears only while the PlayerPrefs key is missing; TapDevDiary writes that
        // key, so once collected the diary stays hidden in later sessions as well.
        if (!PlayerPrefs.HasKey("コレクション_08"))
        {
            devDiary3.SetActive(true);
        }
    }

    public void TapPaencilCase()
    {
        pencilCase.SetActive(false);
    }
    public void TapBook()
    {
        book.SetActive(false);
    }
    public void TapDevDiary()
    {
        // Writes the key that TapBookRoomShelf checks before the object is hidden and the diary
        // view opens.
        PlayerPrefs.SetInt("コレクション_08", 1);
        devDiary3.SetActive(false);
        GetUpScreen.SelectUpScreenClose("CollectionDiary1");
        GetUpScreen.OnUpScreen("CollectionDiary1",true);
        AddToStartCommonTextSend("コレクション");
    }

    public void TapUpDeskShelfRemoCon()
    {
        // Gives the remote item, closes the shelf close-up and opens the item view; the shelf
        // remote is hidden afterwards, and Init shows it again on the next load.
        GetItem.OnItemGet("item_st5_remote_controller", "ItemRemocon");
        GetUpScreen.SelectUpScreenClose("BookRoomDeskShelf_St8");
        GetUpScreen.OnUpScreen("ItemRemocon", true);
        AddToStartStageTextSend("リモコン（入手＋UP)");
        remoconShelf.SetActive(false);
    }

    public void TapItemRemoconCursor()
    {
        // Combining happens only when the Session flag named after the cursor item is set: both
        // parts are used up, the combined remote is given, and the flag that ItemUpScreen and
        // TapRemoconUseTv check is recorded. Otherwise the tap does nothing.
        if (Session.GetBoolean("item_st8_remote_controller_cursor"))
        {
            GetItem.ItemUsed("item_st8_remote_controller_cursor");
            GetItem.ItemUsed("item_st5_remote_controller");
            GetItem.OnItemGet("item_st8_remote_controller", "ItemRemocon_Cursor");
            GetUpScreen.SelectUpScreenClose("ItemRemocon_Cursor");
            GetUpScreen.OnUpScreen("ItemRemocon_Cursor", true);
            Session.SetBoolean("リモコンにカーソルついた", true);
            AddToStartStageTextSend("リモコン＋ボタン合体（入手＋UP)");
        }
    }

    public void TapRemoconUseTv()
    {
        // Needs both the combined item's flag and the combine flag; if either is missing, only the
        // TV hint text is shown.
        if (Session.GetBoolean("item_st8_remote_controller") && Session.GetBoolean("リモコンにカーソルついた"))
        {
            GetItem.ItemUsedToFrame("item_st8_remote_controller");
            tvColorChange.Play("Move");
            // The collider is turned off so the TV cannot be tapped again during the animation;
            // TvAnimaEnd turns it back on.
            tv.GetComponent<Collider2D>().enabled = false;
        }
        else
        {
            AddToStartStageTextSend("テレビ");
        }
    }

    public void TvAnimaEnd() {
        tv.GetComponent<Collider2D>().enabled = true;
    }

    public void TapUpMachineCenterButton()
    {
        machinePowerOff.SetActive(false);
        machinePowerOn.SetActive(true);
        // From here on the colour buttons record presses; no method in this class sets the flag
        // back to false.
        machinePowerFlg = true;
        AudioController.Play("MachineStart");
    }

    public void TapBlueButton()
    {
        // Hides the button at once and restores all three after 0.3 seconds; Invoke finds
        // ButtonInit by its name string, so renaming that method stops the restore.
        blueButton.SetActive(false);
        AudioController.Play("TenkeyInput");
        if (machinePowerFlg)
        {
            // Presses past six are ignored, and after a correct sequence plessSwitch stays at 6,
            // so later presses record nothing.
            if (plessSwitch < 6)
            {
                colors[plessSwitch] = "青";
                    plessSwitch++;
                if (plessSwitch == 6)
                {
                    // The sixth stored press triggers the check.
                    ColorCheck();
                }
            }
        }
        else
        {
            AddToStartStageTextSend("設備室のボタン電源を押してない場合");
        }
        Invoke("ButtonInit", 0.3f);
    }

    public void TapRedButton()
    {
        redButton.SetActive(false);
        AudioController.Play("TenkeyInput");
        if(machinePowerFlg)
        {
            if(plessSwitch < 6)
            {
                // Same flow as TapBlueButton, recording red.
                colors[plessSwitch] = "赤";
                plessSwitch++;
                if(plessSwitch == 6)
                {
                    ColorCheck();
                }
            }
        }
        else
        {
            AddToStartStageTextSend("設備室のボタン電源を押してない場合");
        }
        Invoke("ButtonInit", 0.3f);
    }

    public void TapYellowButton()
    {
        yellowButton.SetActive(false);
        AudioController.Play("TenkeyInput");
        if (machinePowerFlg)
        {
            if (plessSwitch < 6)
            {
                // Same flow as TapBlueButton, recording yellow.
                colors[plessSwitch] = "黄";
                plessSwitch++;
                if (plessSwitch == 6)
                {
                    ColorCheck();
                }
            }
        }
        else
        {
            AddToStartStageTextSend("設備室のボタン電源を押してない場合");
        }
        Invoke("ButtonInit", 0.3f);
    }

    public void ColorCheck()
    {
        // Example: blue, red, yellow, red, yellow, red fills colors[0] through colors[5] and
        // clears the stage. A sequence that starts with red fails at colors[0], shows the
        // wrong-input text and resets plessSwitch, so the next press writes colors[0] again.
        if (colors[0] == "青" && colors[1] == "赤" && colors[2] == "黄" && colors[3] == "赤" && colors[4] == "黄" && colors[5] == "赤")
        {
            StartCoroutine(IStageClear());
        }
        else
        {
            AddToStartCommonTextSend("テンキー入力間違い");
            plessSwitch = 0;
        }
    }

    public void ButtonInit()
    {
        // Shows all three buttons again whichever was pressed, so overlapping 0.3 second invokes
        // from quick presses just restore them all.
        blueButton.SetActive(true);
        redButton.SetActive(true);
        yellowButton.SetActive(true);
    }

    public void TapFenceLeft()
    {
        GetUpScreen.OnUpScreen("FenceLeftWall", true);
        CommonObj();
    }

    public void TapFenceRight()
    {
        GetUpScreen.OnUpScreen("FenceRightWall", true);
        CommonObj();
    }

    /// <summary>
    /// Shared by both fence-wall taps to add the common close-up text.
    /// </summary>
    public void CommonObj()
    {
        AddToStartCommonTextSend("オブジェクトアップ時");
    }


    #endregion
}
