/*
 * Runs one escape-puzzle stage. Init looks up the stage and close-up objects and sets how each
 * starts, and IFade keeps input locked through the base fade and the opening text. After that, the
 * public Tap methods answer player taps. Progress is held in Session flags and in a nine-key pad
 * whose pressed keys and press count stay in fields until OK is tapped. Tapping inside the meter
 * box while the Session reports the gear item starts IStageClear, which plays the clear text and
 * starts the stage-clear event.
 */
using UnityEngine;
using System.Collections;
using System;
using ExtensionMethods;

public class GameManager10 : BaseGameManager
{
	[SerializeField]
	private GameObject tutorial_start;

	/// <summary>
	/// Looked up once in Init and kept here, so the Tap methods can show or hide these objects
	/// without searching again.
	/// </summary>
	GameObject fenceLeft, itemDog, itemBox, wire, wireUpOff, wireUpOn, meterGear;
	GameObject button1, button2, button3, button4, button5, button6, button7, button8, button9;
	GameObject upItemGear;
	/// <summary>
	/// Number of key presses since the pad was last reset; only TapOkKey reads it and sets it back
	/// to zero.
	/// </summary>
	int zCount;
	/// <summary>
	/// Each flag records that its numbered key has been pressed since the last wrong entry.
	/// </summary>
	bool z1Flg, z2Flg, z3Flg, z4Flg, z5Flg, z6Flg, z7Flg, z8Flg, z9Flg;

	[ContextMenu("Cache")]
	new private void Cache()
	{
		base.Cache ();
	}

	//初動処理
	protected override IEnumerator Init()
	{
		GetStageGroup.SetLocation ("工場");
		GetStageGroup.ActiveStage ("地下研究室");
		fenceLeft = UpScreenGroup.GetUpObject ("EquipmentRoomFenceLeft_Close");
		itemDog = UpScreenGroup.GetUpObject ("EquipmentRoomMachineLidLeftDog");
		itemBox = UpScreenGroup.GetUpObject ("EquipmentRoomMachineLidLeftBox");
		wire = StageGroup.GetStageObject ("アイテム針金");
		wireUpOff = UpScreenGroup.GetUpObject ("FenceNCor_Wire_Off");
		wireUpOn = UpScreenGroup.GetUpObject ("FenceNCor_Wire_On");
		meterGear = UpScreenGroup.GetUpObject ("MeterBoxGearSt10");
		button1 = UpScreenGroup.GetUpObject ("Off01");
		button2 = UpScreenGroup.GetUpObject ("Off02");
		button3 = UpScreenGroup.GetUpObject ("Off03");
		button4 = UpScreenGroup.GetUpObject ("Off04");
		button5 = UpScreenGroup.GetUpObject ("Off05");
		button6 = UpScreenGroup.GetUpObject ("Off06");
		button7 = UpScreenGroup.GetUpObject ("Off07");
		button8 = UpScreenGroup.GetUpObject ("Off08");
		button9 = UpScreenGroup.GetUpObject ("Off09");
		upItemGear = UpScreenGroup.GetUpObject ("ItemZBoxOpenGear");
		// Starting state: the left fence, lid pieces, all nine keys and the boxed gear are shown,
		// while the wire pickup, the wired fence and the fitted gear are hidden. Later taps only
		// need to flip these.
		fenceLeft.SetActive (true);
		itemDog.SetActive (true);
		itemBox.SetActive (true);
		wire.SetActive (false);
		wireUpOff.SetActive (true);
		wireUpOn.SetActive (false);
		meterGear.SetActive (false);
		button1.SetActive (true);
		button2.SetActive (true);
		button3.SetActive (true);
		button4.SetActive (true);
		button5.SetActive (true);
		button6.SetActive (true);
		button7.SetActive (true);
		button8.SetActive (true);
		button9.SetActive (true);
		upItemGear.SetActive (true);
		yield return null;
	}

	//フェードが終わった時に挙動しているイベント（少し操作を禁止するために使ったり）
	protected override IEnumerator IFade()
	{
		//最初はトグルボードを禁止
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		//操作禁止
		GetStageGroup.IsObjColl = true;

		// Input stays blocked during the base fade; IEventStrat turns it back on only after the
		// opening text ends.
		yield return StartCoroutine (base.IFade ());

		//広告のバナー表示
		if (Singleton<AdManager> .Instance != null) {
			Singleton<AdManager> .Instance.BannerShow ("上段バナー");
			Singleton<AdManager> .Instance.BannerShow ("下段バナー");
		}

		//広告のアイコン非表示
		if (Singleton<AdManager> .Instance != null) {
			Singleton<AdManager> .Instance.IconHide ();
		}

		// Waiting here keeps IFade running until the opening event has finished.
		yield return StartCoroutine (IEventStrat ());
	}

	//イベント開始時のメソッド
	private IEnumerator IEventStrat()
	{
		// The toolbar and object taps are turned back on only after this text coroutine completes,
		// so the player cannot act while it plays.
		yield return StartCoroutine (GetStageTextSend ("ステージ開始イベント", 0.02f));
		//トグルボードを有効に
		GetUI.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = false;
		yield return(null);
	}

	//ステージクリアの時のメソッド
	private IEnumerator IStageClear()
	{
		yield return StartCoroutine (GetStageTextSend ("ステージクリア", 0.02f));
		//トグルボードを消して、メッセージのクローズボタンを禁止に。ここの2点を処理する
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		GetTextWindow.IsCloseButtonActive = false;
		GetUpScreen.IsCloseButton = false;
		GetStageClear.EventStart ();
	}

	//テキストの最初に入る文章
	override protected void SetText()
	{

	}

	//カメラ移動時のイベント
	public override void OnStageMoveed()
	{
		base.OnStageMoveed ();	
	}

	//権利。すべてのゲームでここの文字を各アイテムで変更すること
	public override void ItemUpScreen(ItemBox itembox)
	{
		// The base handling runs first, and then the stage text that matches the item name is
		// queued.
		base.ItemUpScreen (itembox);
		//アイテムによって処理を変更すること
		if (itembox.ItemName == "アイテム_st10_針金") {
			AddToStartStageTextSend ("針金");
		}
		if (itembox.ItemName == "アイテム_st10_歯車") {
			AddToStartStageTextSend ("歯車");
		}
	}

	public void TapDrainRight()
	{
		WashRoomDrainOutletRight ();
		// The wire reappears only while "針金ゲット" is unset; TapWire sets it, so the wire does not
		// come back once taken.
		if (!Session.GetBoolean ("針金ゲット")) {
			wire.SetActive (true);
		}
	}
	//権利。針金取った
	public void TapWire()
	{
		GetItem.OnItemGet ("アイテム_st10_針金","ItemWire",true);
		GetUpScreen.SelectUpScreenClose ("ItemWire");
		GetUpScreen.OnUpScreen ("ItemWire", true);
		wire.SetActive (false);
		Session.SetBoolean ("針金ゲット", true);
		AddToStartStageTextSend ("針金");
	}

	//権利。廊下の鉄格子
	public void TapNCorFence()
	{
		GetUpScreen.OnUpScreen ("FenceNCor_Right_St10", true);
		AddToStartStageTextSend ("廊下右鉄格子");
	}

	//権利。廊下の鉄格子を針金で開ける
	public void TapUpNCorFence()
	{
		// Does nothing unless the Session reports this item key as true; only then is the wire
		// used up and the fence image switched.
		if (Session.GetBoolean ("アイテム_st10_針金")) {
			GetItem.ItemUsed ("アイテム_st10_針金");
			wireUpOff.SetActive (false);
			wireUpOn.SetActive (true);
			AddToStartStageTextSend ("廊下右鉄格子針金");
		}
	}

	//権利・。廊下の箱
	public void TapNCorBox()
	{
		GetUpScreen.OnUpScreen ("ItemZBox", true);
		AddToStartStageTextSend ("箱");
	}

	//権利。金庫
	public void TapUpBox()
	{
		GetUpScreen.OnUpScreen ("ZTenkey", true);
		AddToStartCommonTextSend ("問題");
	}

	public void Tap1Key()
	{
		// Each key hides its own button, sets its flag and adds one to zCount; TapOkKey judges the
		// entry.
		z1Flg = true;
		button1.SetActive (false);
		zCount++;
		AudioController.Play ("TenkeyInput");
	}
	public void Tap2Key()
	{
		z2Flg = true;
		button2.SetActive (false);
		zCount++;
		AudioController.Play ("TenkeyInput");
	}
	public void Tap3Key()
	{
		z3Flg = true;
		button3.SetActive (false);
		zCount++;
		AudioController.Play ("TenkeyInput");
	}
	public void Tap4Key()
	{
		z4Flg = true;
		button4.SetActive (false);
		zCount++;
		AudioController.Play ("TenkeyInput");
	}
	public void Tap5Key()
	{
		z5Flg = true;
		button5.SetActive (false);
		zCount++;
		AudioController.Play ("TenkeyInput");
	}
	public void Tap6Key()
	{
		z6Flg = true;
		button6.SetActive (false);
		zCount++;
		AudioController.Play ("TenkeyInput");
	}
	public void Tap7Key()
	{
		z7Flg = true;
		button7.SetActive (false);
		zCount++;
		AudioController.Play ("TenkeyInput");
	}
	public void Tap8Key()
	{
		z8Flg = true;
		button8.SetActive (false);
		zCount++;
		AudioController.Play ("TenkeyInput");
	}
	public void Tap9Key()
	{
		z9Flg = true;
		button9.SetActive (false);
		zCount++;
		AudioController.Play ("TenkeyInput");
	}
	public void TapOkKey()
	{
		AudioController.Play ("TenkeyInput");
		// Example: tapping 1, 2, 3, 5, 7, 8 and 9 once each gives zCount 7 with z4Flg and z6Flg
		// false, so the box opens. Tapping 4 or 6 at any point sets its flag and fails the check.
		// This branch leaves the flags and count as they are.
		if (zCount == 7 && !z4Flg && !z6Flg) {
			AudioController.Play ("BoxOpen");
			GetUpScreen.SelectUpScreenClose ("UpItemZBoxOpen");
			GetUpScreen.OnUpScreen ("ItemZBoxOpen", true);
		} else {
			// A wrong entry clears every flag, shows all nine keys again and zeroes the count, so
			// the next try starts fresh.
			AddToStartCommonTextSend ("テンキー入力間違い");
			z1Flg = false;
			z2Flg = false;
			z3Flg = false;
			z4Flg = false;
			z5Flg = false;
			z6Flg = false;
			z7Flg = false;
			z8Flg = false;
			z9Flg = false;
			button1.SetActive (true);
			button2.SetActive (true);
			button3.SetActive (true);
			button4.SetActive (true);
			button5.SetActive (true);
			button6.SetActive (true);
			button7.SetActive (true);
			button8.SetActive (true);
			button9.SetActive (true);
			zCount = 0;
		}
	}

	//権利。金庫の中身歯車
	public void TapGear()
	{
		// Using up the safe item and then granting the gear swaps one for the other in the item
		// box.
		GetItem.ItemUsed ("アイテム_st10_金庫");
		GetItem.OnItemGet ("アイテム_st10_歯車","ItemGear",true);
		GetUpScreen.SelectUpScreenClose ("ItemGear");
		GetUpScreen.OnUpScreen ("ItemGear", true);
		upItemGear.SetActive (false);
		AddToStartStageTextSend ("歯車");
	}

	//権利・。メーターボックス
	public void TapMeter()
	{
		GetUpScreen.OnUpScreen ("MeterBoxOpenSt10", true);
	}

	//権利。中の歯車
	public void TapUpMeter()
	{
		if (Session.GetBoolean ("アイテム_st10_歯車")) {
			GetItem.ItemUsed ("アイテム_st10_歯車");
			// Shows the fitted gear before the clear coroutine starts, so it is visible while the
			// clear text plays.
			meterGear.SetActive (true);
			StartCoroutine (IStageClear ());
		}
	}

	//権利。左の鉄格子
	public void TapUpFenceLeft()
	{
		// One tap removes the left fence for good; nothing in this class shows it again.
		fenceLeft.SetActive (false);
	}

	//権利。トイレ
	public void TapToilet()
	{
		AddToStartStageTextSend ("トイレ");
	}
	//権利。シャワー
	public void TapShower()
	{
		AddToStartStageTextSend ("シャワー");
	}
}
