/*
 * Runs another equipment-room stage. Init looks up the up-screen objects, sets their starting
 * visibility, hooks DogAnimaEnd to the dog radar animation and shows the collection diary only if
 * it has not been collected. IFade and IEventStrat keep touches and the bottom toolbar off until
 * the fade and the stage-start text are done. Play then goes through the left machine lid: taking
 * the dog and the box, entering a four-colour code on the box keys and confirming with TapBoxOk,
 * taking the gear from the opened box, and fitting it into the meter, which starts IStageClear.
 * The key input lives in colorCount and colorPaturn.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameManager09: BaseGameManager
{
	// Inspector
    [SerializeField] GameObject tutorial_start;
 
	// オブジェクト取得
	GameObject fenceLeft;
    GameObject itemDog;
    GameObject itemBox;
    GameObject dogEye;
    Animator dogAnima;
    GameObject meterGearSt9;
    GameObject redButton;
    GameObject blueButton;
    GameObject yellowButton;
    GameObject greenButton;
    GameObject devDiary4;

    /// <summary>
    /// Next write index into colorPaturn, from 0 to 4; each key press adds one until four colours
    /// are stored, and a wrong TapBoxOk resets it to 0.
    /// </summary>
    int colorCount;
    /// <summary>
    /// Colour entries in press order; a wrong check replaces the whole array, so no entries from
    /// earlier tries are left over.
    /// </summary>
    string[] colorPaturn = new string[4];

    #region 共通処理
    /// <summary>
    /// Cache / キャッシュ先読み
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
		fenceLeft    = UpScreenGroup.GetUpObject("EquipmentRoomFenceLeft_Close");
        itemDog      = UpScreenGroup.GetUpObject("EquipmentRoomMachineLidLeftDog");
        itemBox      = UpScreenGroup.GetUpObject("EquipmentRoomMachineLidLeftBox");
        dogEye       = UpScreenGroup.GetUpObject("up_st9_dog_radar1");
        // dogEye and dogAnima come from the same up-screen object; DogAnimaEnd is registered on it
        // so the eye hides again when the radar animation ends.
        dogAnima     = UpScreenGroup.GetUpObject("up_st9_dog_radar1").GetComponent<Animator>();
        dogAnima.GetComponent<AddEventDelegate>().AddEvent(DogAnimaEnd);
        meterGearSt9 = UpScreenGroup.GetUpObject("MeterBoxGearSt9");
        redButton    = UpScreenGroup.GetUpObject("RedKey_Off");
        blueButton   = UpScreenGroup.GetUpObject("BlueKey_Off");
        yellowButton = UpScreenGroup.GetUpObject("YellowKey_Off");
        greenButton  = UpScreenGroup.GetUpObject("GreenKey_Off");
        devDiary4    = StageGroup.GetStageObject("コレクション日記4");

        fenceLeft.SetActive(true);
        itemDog.SetActive(true);
        itemBox.SetActive(true);
        dogEye.SetActive(false);
        meterGearSt9.SetActive(false);
        redButton.SetActive(true);
        blueButton.SetActive(true);
        yellowButton.SetActive(true);
        greenButton.SetActive(true);
        // The diary stage object is turned on only while the PlayerPrefs key is missing;
        // TapDevDiary4 writes that key, so the collection persists across sessions.
        if (!PlayerPrefs.HasKey("コレクション_09"))
        {
            devDiary4.SetActive(true);
        }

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

		// Touches stay off through the base fade, and this coroutine ends only after IEventStrat
		// turns them back on.
		yield return StartCoroutine(base.IFade());

		// 上段バナー	
		if(AdManager.Instance != null)
		{			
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
        // Waits for the clear text before hiding the toolbar and close buttons and starting the
        // clear event.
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
	/// <summary>
	/// テキスト表示
	/// </summary>
	protected override void SetText()
	{
				
    }   
	#endregion // テキスト表示
	
	#region テロップ関連
	/// <summary>
	/// ステージ移動上スワイプ時処理
	/// </summary>
	public override void OnStageMoveed()
	{
		base.OnStageMoveed();
	}
	#endregion
	
	#region アイテムアップ
	/// <summary>
	/// アイテム表示
	/// </summary>
	public override void ItemUpScreen(ItemBox itembox)
	{
		// Base display first, then stage text for the matching item; any other item name adds no
		// text.
		base.ItemUpScreen(itembox);

		if (itembox.ItemName == "item_st9_dog" ) 
		{
			AddToStartStageTextSend("犬");
        }

        if (itembox.ItemName == "item_st9_box1")
        {
            AddToStartStageTextSend("箱");
        }

        if (itembox.ItemName == "アイテム_st10_歯車")
        {
            AddToStartStageTextSend("歯車");
        }
    }
	#endregion 
	
	#region ステージ
    public void TapMachineLidLeft()
    {
        GetUpScreen.OnUpScreen("EquipmentRoomMachineLidLeft",true);
    }

    public void TapDog()
    {
        GetItem.OnItemGet("item_st9_dog", "ItemDog");
        GetUpScreen.SelectUpScreenClose("ItemDog");
        GetUpScreen.OnUpScreen("ItemDog",true);
        // The dog in the lid close-up is hidden once taken; Init shows it again on each load.
        itemDog.SetActive(false);
        AddToStartStageTextSend("犬");
    }

    public void TapBox()
    {
        GetItem.OnItemGet("item_st9_box1", "ItemBox_Close");
        GetUpScreen.SelectUpScreenClose("ItemBox_Close");
        GetUpScreen.OnUpScreen("ItemBox_Close",true);
        itemBox.SetActive(false);
        AddToStartStageTextSend("箱");
    }

    public void TapMachineLeft()
    {
        GetUpScreen.OnUpScreen("EquipmentRoomMachineLidRight_St9",true);
    }

    public void TapItemDog()
    {
        // The eye object is shown before DogRadar plays so the animation is visible, and
        // DogAnimaEnd hides it again.
        dogEye.SetActive(true);
        dogAnima.Play("DogRadar");
        AddToStartStageTextSend("犬目アニメ");
    }

    public void DogAnimaEnd()
    {
        dogEye.SetActive(false);
    }

    public void TapItemBoxColorKey()
    {
        GetUpScreen.OnUpScreen("ColorKey",true);
        AddToStartStageTextSend("箱");
    }

    public void TapGreenKey()
    {
        greenButton.SetActive(false);
        AudioController.Play("TenkeyInput");
        // Only the first four presses are stored; later presses are ignored until TapBoxOk resets
        // the input, so the check always compares the first four.
        if (colorCount < 4)
        {
            colorPaturn[colorCount] = "緑";
            colorCount++;
        }
        // ButtonInit is called by name after 0.3 seconds to show all four keys again; renaming the
        // method stops the restore.
        Invoke("ButtonInit", 0.3f);
    }

    public void TapBlueKey()
    {
        blueButton.SetActive(false);
        AudioController.Play("TenkeyInput");
        if(colorCount < 4)
        {
            // Same flow as TapGreenKey, recording blue.
            colorPaturn[colorCount] = "青";
            colorCount++;
        }
        Invoke("ButtonInit", 0.3f);
    }

    public void TapRedKey()
    {
        redButton.SetActive(false);
        AudioController.Play("TenkeyInput");
        if (colorCount < 4)
        {
            // Same flow as TapGreenKey, recording red.
            colorPaturn[colorCount] = "赤";
            colorCount++;
        }
        Invoke("ButtonInit", 0.3f);
    }

    public void TapYellowKey()
    {
        yellowButton.SetActive(false);
        AudioController.Play("TenkeyInput");
        if (colorCount < 4)
        {
            // Same flow as TapGreenKey, recording yellow.
            colorPaturn[colorCount] = "黄";
            colorCount++;
        }
        Invoke("ButtonInit", 0.3f);
    }

    public void TapBoxOk()
    {
        AudioController.Play("TenkeyInput");
        // && binds tighter than ||, so the box opens either for yellow, red, yellow, blue in slots
        // 0 to 3, or for any input once "箱開いた" has been set by an earlier success. Example: red,
        // yellow, yellow, blue fails at slot 0, and with only three presses slot 3 is still null,
        // so the check fails.
        if (colorPaturn[0] == "黄" && colorPaturn[1] == "赤" && colorPaturn[2] == "黄" && colorPaturn[3] == "青" || Session.GetBoolean("箱開いた"))
        {
            AudioController.Play("BoxOpen");
            GetUpScreen.OnUpScreen("ItemBox_Open", true);
            Session.SetBoolean("箱開いた",true);
            AddToStartStageTextSend("正解");
        }
        else
        {
            AddToStartCommonTextSend("テンキー入力間違い");
            // Resetting both the counter and the array makes the next try start at slot 0 with
            // nothing left from this one.
            colorCount = 0;
            colorPaturn = new string[4];
        }
    }

    public void ButtonInit()
    {
        redButton.SetActive(true);
        blueButton.SetActive(true);
        yellowButton.SetActive(true);
        greenButton.SetActive(true);
    }

    public void TapBoxInGear()
    {
        // Swaps the box item for the gear item and opens the gear's item view.
        GetItem.ItemUsed("item_st9_box1");
        GetItem.OnItemGet("アイテム_st10_歯車", "ItemGear");
        GetUpScreen.SelectUpScreenClose("ItemGear");
        GetUpScreen.OnUpScreen("ItemGear", true);
        AddToStartStageTextSend("歯車");
    }

    public void TapMeter()
    {
        GetUpScreen.OnUpScreen("MeterBoxOpenSt9",true);
    }

    public void TapUpMeter()
    {
        // Without the Session flag named after the gear the tap does nothing; with it the gear is
        // used up, shown in the meter, and the clear sequence starts.
        if(Session.GetBoolean("アイテム_st10_歯車"))
        {
            GetItem.ItemUsed("アイテム_st10_歯車");
            meterGearSt9.SetActive(true);
            StartCoroutine(IStageClear());
        }
    }

    public void EquipmentFenceLeft()
    {
        GetUpScreen.OnUpScreen("EquipmentRoomFenceLeft",true);
    }

    public void TapUpFenceLeft()
    {
        // Only hides the fence; no item or text follows in this stage.
        fenceLeft.SetActive(false);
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

    public void TapDevDiary4()
    {
        // Records the collection in the PlayerPrefs key that Init checks on later loads, then
        // hides the object and opens the diary view.
        PlayerPrefs.SetInt("コレクション_09", 1);
        devDiary4.SetActive(false);
        AudioController.Play("ItemGet");
        GetUpScreen.SelectUpScreenClose("CollectionDiary1");
        GetUpScreen.OnUpScreen("CollectionDiary1",true);
        AddToStartCommonTextSend("コレクション");

    }
    #endregion
}
