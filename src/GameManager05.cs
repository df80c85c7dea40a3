/*
 * Runs a later puzzle stage with the same flow: Init caches and sets the starting state, IFade
 * locks input until the opening text finishes, and public handlers react to taps. The remote
 * control is found behind the right vent, and the battery is found by clearing the desk shelf in
 * two taps. Combining the two sets a battery flag, and the powered remote turns on the TV. The lab
 * keypad takes digit presses that NumberCheck evaluates, a correct code reveals a card, and using
 * the card at the corridor keypad starts IStageClear.
 */
using UnityEngine;
using System.Collections;

public class GameManager05 : BaseGameManager 
{
	[SerializeField]
	GameObject tutorial_start;

	GameObject remoCon;
	GameObject battery;
	GameObject card;
	GameObject deskShelfFront;
	GameObject deskShelfRear;
	GameObject scanLine;
	GameObject tvScreen;
	GameObject underOn;
	GameObject underOff;
	GameObject underRed;
	GameObject fenceRight;
	GameObject fenceLeft;

	/// <summary>
	/// deskShelfTap counts shelf taps from 0 to 2. numberCount is the next free slot in numbers.
	/// </summary>
	int deskShelfTap;
	int numberCount;

	string[] numbers = new string[4];

	bool fenceTapFlg;
	/// <summary>
	/// Set only by a correct lab keypad code, after which TapLabTenkey goes straight to the open
	/// board.
	/// </summary>
	bool tenkeyFlg;

	[ContextMenu("Cache")]
	void Cache() 
	{
		base.Cache ();
	}

	/// <summary>
	/// battery and card are cached here, but their visibility is left as the scene has it. They are
	/// only ever hidden by the pickup handlers.
	/// </summary>
	protected override IEnumerator Init() 
	{
		GetStageGroup.SetLocation ("工場");
		GetStageGroup.ActiveStage ("地下廊下");

		//レイヤーオブジェクト
		remoCon = UpScreenGroup.GetUpObject("FenceCorridor_Right_RemoCon");
		battery = UpScreenGroup.GetUpObject ("BookRoomDeskShelfButtelly");
		card = UpScreenGroup.GetUpObject ("LabWiringBoard_St5_Card");
		deskShelfFront = UpScreenGroup.GetUpObject ("BookRoomDeskShelfPencilSet");
		deskShelfRear = UpScreenGroup.GetUpObject ("BookRoomDeskShelfBook");
		scanLine = UpScreenGroup.GetUpObject ("CorridorTenKeyScanLine_On");
		tvScreen = StageGroup.GetStageObject ("テレビ文字");
		underOn = UpScreenGroup.GetUpObject ("CorridorTenKeyGreenUnder");
		underOff = UpScreenGroup.GetUpObject ("CorridorTenKeyRedUnder");
		fenceRight = StageGroup.GetStageObject ("地下廊下/排気口右");
		fenceLeft = UpScreenGroup.GetUpObject ("FenceCorridor_Left");
		//スタート時レイヤー消去
		remoCon.SetActive(true);
		deskShelfFront.SetActive (true);
		deskShelfRear.SetActive (true);
		scanLine.SetActive (false);
		tvScreen.SetActive (false);
		underOn.SetActive (false);
		underOff.SetActive (true);
		fenceRight.SetActive (true);
		fenceLeft.SetActive (true);


		yield return null;
	}

	/// <summary>
	/// Locks the toolbar and stage objects through the base fade and the ads, and IEventStrat
	/// unlocks them only after the opening text completes.
	/// </summary>
	protected override IEnumerator IFade ()
	{
		//ステージ内のオブジェクトを動作不能にさせてるギミック
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;
		yield return StartCoroutine (base.IFade ());

		if (AdManager.Instance != null) {
			AdManager.Instance.BannerShow ("上段バナー");	
			AdManager.Instance.BannerShow ("下段バナー");	
		}

		if (AdManager.Instance != null) {
			AdManager.Instance.IconHide();
		}
		yield return StartCoroutine (IEventStrat ());
	}

	IEnumerator IEventStrat ()
	{
		yield return StartCoroutine (GetStageTextSend ("ステージ開始イベント", 0.02f, true, true));

		GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = false;
		yield return null;
	}

	/// <summary>
	/// Started without being awaited by TapUpCorridorTenkey. After the clear text it locks the
	/// toolbar and both close buttons before the clear event.
	/// </summary>
	IEnumerator IStageClear ()
	{
		yield return StartCoroutine (GetStageTextSend ("ステージクリア", 0.02f, true, true));

		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetTextWindow.IsCloseButtonActive = false;
		GetUpScreen.IsCloseButton = false;
		GetStageClear.EventStart ();
	}

	protected override void SetText()
	{

	}

	public override void OnStageMoveed()
	{
		base.OnStageMoveed();
	}

	public override void ItemUpScreen (ItemBox itembox)
    {
		base.ItemUpScreen(itembox);
		// The remote's text depends on the battery flag set in RemoConBattery or BatteryRemoCon,
		// so the same item shows different text before and after powering. The battery and card
		// checks are separate ifs and are tested on every call.
		if (itembox.ItemName == "item_st5_remote_controller" && !Session.GetBoolean("電池入った")) {
			AddToStartStageTextSend ("リモコン", 0.02f, false, true);
		} else if (itembox.ItemName == "item_st5_remote_controller") {
			AddToStartStageTextSend ("リモコンに電池を使う", 0.02f, false, true);
		}

		if (itembox.ItemName == "item_st5_battery") {
			AddToStartStageTextSend ("電池", 0.02f, false, true);   
		}
		if (itembox.ItemName == "item_st5_card") {
			AddToStartStageTextSend ("カードキー", 0.02f, false, true);   
		}

    }


	public void TapFenceCorridorRight ()
	{
		GetUpScreen.OnUpScreen ("FenceCorridor_Right_St5", true);
		CommonObj ();
	}

	public void TapUpFenceRight ()
	{
		GetUpScreen.SelectUpScreenClose ("FenceCorridor_Right_St5_Open");
		GetUpScreen.OnUpScreen ("FenceCorridor_Right_St5_Open", true);
	}

	public void TapRemoCon ()
	{
		GetItem.OnItemGet ("item_st5_remote_controller", "ItemRemoCon", true);
		GetUpScreen.SelectUpScreenClose ("FenceCorridor_Right_St5_Open");
		GetUpScreen.OnUpScreen ("ItemRemoCon", true);
		AddToStartStageTextSend ("リモコン", 0.02f, false, true);
		remoCon.SetActive (false);
	}

	public void TapDeskShelf ()
	{
		GetUpScreen.OnUpScreen ("BookRoomDeskShelf_St5", true);
		CommonObj ();
	}

	/// <summary>
	/// The first tap (0 to 1) hides the front layer, and the second (1 to 2) hides the rear layer
	/// and shows the battery. Further taps do nothing.
	/// </summary>
	public void TapDeskShelfObj ()
	{
		if (deskShelfTap == 0) {
			deskShelfFront.SetActive (false);
			deskShelfTap++;
		} else if (deskShelfTap == 1) {
			deskShelfRear.SetActive (false);
			battery.SetActive (true);
			deskShelfTap++;
		}
	}

	public void TapBattery ()
	{
		GetItem.OnItemGet ("item_st5_battery", "ItemBattery", true);
		GetUpScreen.SelectUpScreenClose ("BookRoomDeskShelf_St5");
		GetUpScreen.OnUpScreen ("ItemBattery", true);
		AddToStartStageTextSend ("電池", 0.02f, false, true);
		battery.SetActive (false);
	}

	/// <summary>
	/// RemoConBattery and BatteryRemoCon are mirror entry points that each check for the other
	/// item. Both consume the battery and the remote and then grant the remote again, and setting
	/// the battery flag is what lets TvVisit and ItemUpScreen treat it as powered.
	/// </summary>
	public void RemoConBattery ()
	{
		if (Session.GetBoolean ("item_st5_battery")) {
			GetItem.ItemUsed ("item_st5_battery");
			GetItem.ItemUsed ("item_st5_remote_controller");
			GetItem.OnItemGet ("item_st5_remote_controller", "ItemRemoCon", true);
			GetUpScreen.OnUpScreen ("ItemRemoCon", true);
			GetUpScreen.SelectUpScreenClose ("ItemRemoCon");
			AddToStartStageTextSend ("リモコンに電池を使う", 0.02f, false, true);
			Session.SetBoolean ("電池入った", true);
		}
	}

	public void BatteryRemoCon ()
	{
		if (Session.GetBoolean ("item_st5_remote_controller")) {
			GetItem.ItemUsed ("item_st5_battery");
			GetItem.ItemUsed ("item_st5_remote_controller");
			GetItem.OnItemGet ("item_st5_remote_controller", "ItemRemoCon", true);
			GetUpScreen.OnUpScreen ("ItemRemoCon", true);
			GetUpScreen.SelectUpScreenClose ("ItemRemoCon");
			AddToStartStageTextSend ("リモコンに電池を使う", 0.02f, false, true);
			Session.SetBoolean ("電池入った", true);
		}
	}

	public void TvVisit ()
	{
		// Needs both the remote item flag and the battery flag. Without them it falls back to
		// TapTv, which shows the TV text for the current state.
		if (Session.GetBoolean ("item_st5_remote_controller") && Session.GetBoolean ("電池入った")) {
			//テレビの光がつく
			tvScreen.SetActive(true);
			//テレビの文字を出す
			AddToStartStageTextSend ("テレビから文字", 0.02f, false, true);
			// Using the remote here consumes it, and the TV flag then makes TapTv keep showing the
			// TV message.
			GetItem.ItemUsed ("item_st5_remote_controller");
			//テレビモードを切り替える。
			Session.SetBoolean ("テレビついた", true);

		} else {
			TapTv ();	
		}
	}

	public void TapLabTenkey ()
	{
		if (tenkeyFlg) {
			GetUpScreen.OnUpScreen ("LabWiringBoard_St5_Open", true);
		} else {
			GetUpScreen.OnUpScreen ("LabWiringBoard_St5", true);
			AddToStartStageTextSend ("テンキー", 0.02f, false, true);
		}
	}

	/// <summary>
	/// Unlike the other stage, digit buttons never check the code themselves, so a separate call to
	/// NumberCheck is needed. The sound plays even when all four slots are full and the press is
	/// ignored.
	/// </summary>
	public void UpTenkeyButton1 ()
	{
		AudioController.Play ("TenkeyInput");
		if(numberCount < 4){
			numbers[numberCount] = "1";
			numberCount++;
		}
	}

	public void UpTenkeyButton2 ()
	{	
		AudioController.Play ("TenkeyInput");
		if(numberCount < 4){
			numbers[numberCount] = "2";
			numberCount++;
		}
	}

	public void UpTenkeyButton3 ()
	{		
		AudioController.Play ("TenkeyInput");
		if(numberCount < 4){
			numbers[numberCount] = "3";
			numberCount++;
		}
	}

	public void UpTenkeyButton4 ()
	{		
		AudioController.Play ("TenkeyInput");
		if(numberCount < 4){
			numbers[numberCount] = "4";
			numberCount++;
		}
	}

	public void UpTenkeyButton5 ()
	{
		AudioController.Play ("TenkeyInput");
		if(numberCount < 4){
			numbers[numberCount] = "5";
			numberCount++;
		}
	}

	public void UpTenkeyButton6 ()
	{
		AudioController.Play ("TenkeyInput");
		if(numberCount < 4){
			numbers[numberCount] = "6";
			numberCount++;
		}
	}

	public void UpTenkeyButton7 ()
	{
		AudioController.Play ("TenkeyInput");
		if(numberCount < 4){
			numbers[numberCount] = "7";
			numberCount++;
		}
	}

	public void UpTenkeyButton8 ()
	{
		AudioController.Play ("TenkeyInput");
		if(numberCount < 4){
			numbers[numberCount] = "8";
			numberCount++;
		}
	}

	public void UpTenkeyButton9 ()
	{
		AudioController.Play ("TenkeyInput");
		if(numberCount < 4){
			numbers[numberCount] = "9";
			numberCount++;
		}
	}

	/// <summary>
	/// Entering 9, 4, 3, 5 opens the board and sets tenkeyFlg. With fewer than four digits the
	/// empty slots are null and fail the match, which leads to the reset.
	/// </summary>
	public void NumberCheck ()
	{
		AudioController.Play ("TenkeyInput");
		if(numbers[0] == "9" && numbers[1] == "4" && numbers[2] == "3" && numbers[3] == "5"){
			GetUpScreen.OnUpScreen ("LabWiringBoard_St5_Open", true);
			AddToStartStageTextSend ("テンキー開き", 0.02f, false, true);
			tenkeyFlg = true;
		}
		else{
			AddToStartCommonTextSend ("テンキー入力間違い", 0.02f, false, true);
			numberCount = 0;
			// Replaces the array with a fresh one so no earlier digit remains, and resets the
			// count so entry starts again from slot 0.
			numbers = new string[4];
		}
	}


	public void TapOpenTenkeyCard ()
	{
		GetItem.OnItemGet ("item_st5_card", "ItemCard", true);
		GetUpScreen.SelectUpScreenClose ("LabWiringBoard_St5_Open");
		GetUpScreen.OnUpScreen ("ItemCard", true);
		AddToStartStageTextSend ("カードキー", 0.02f, false, true);
		card.SetActive (false);

	}

	public void TapCorridorTenkey ()
	{
		GetUpScreen.OnUpScreen("CorridorTenKey_St5", true);

	}

	/// <summary>
	/// Only works when the card flag is set. It consumes the card, turns the lower light green and
	/// shows the scan line before starting the stage clear. Without the card the tap does nothing.
	/// </summary>
	public void TapUpCorridorTenkey ()
	{
		if (Session.GetBoolean ("item_st5_card")) {
			GetItem.ItemUsed ("item_st5_card");
			underOn.SetActive (true);
			underOff.SetActive (false);
			scanLine.SetActive (true);
			AudioController.Play ("st5CardStart");
			StartCoroutine (IStageClear ());
		}
	}

	public void DutyWall ()
	{
		AddToStartCommonTextSend ("壁の汚れ", 0.02f, false, true);
	}
	public void CommonObj ()
	{
		AddToStartCommonTextSend ("オブジェクトアップ時", 0.02f, false, true);
	}

	public void TapDustBox ()
	{
		GetUpScreen.OnUpScreen ("BookRoomTrashBox_St5", true);
		CommonObj ();
	}

	/// <summary>
	/// Chooses the TV text by the flag set in TvVisit, so after the TV is turned on a plain tap
	/// repeats its message.
	/// </summary>
	public void TapTv ()
	{
		if (Session.GetBoolean ("テレビついた")) {
			AddToStartStageTextSend ("テレビから文字", 0.02f, false, true);
		} else {
			AddToStartStageTextSend ("テレビ", 0.02f, false, true);
		}
	}

	public void TapDustFile ()
	{
		AddToStartStageTextSend ("ゴミ箱内ヤスリ", 0.02f, false, true);
	}
}
