/*
 * Runs a stage that is cleared by entering a five-color order on a button machine, with a figure
 * box puzzle that plays that order back. Init caches the stage and up-screen objects and sets
 * their starting visibility. IFade then blocks input during the fade and the opening text, and
 * IEventStrat unblocks it. Tap handlers wired from scene objects take the player through picking
 * up the spanner, removing both screws, opening the box lid and watching the arms move, and they
 * keep progress in Session flags. The machine button handlers store presses in a shared buffer and
 * compare it on release, starting IStageClear on a match.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

// クリア条件
// 置物箱を開ける

public class GameManager14 : BaseGameManager {
	/* serialize field
--------------------------------------------------------------------------------------------------------------------------------*/
	#region 
	#pragma warning disable 0649 // インスペクターで代入前提

	[SerializeField]
	private GameObject tutorial_start;

	#pragma warning restore 0649
	#endregion

	/* public method (Editor only)
--------------------------------------------------------------------------------------------------------------------------------*/
	#region
	[ContextMenu ("Cache")]
	void Cache () { base.Cache (); }
	#endregion

	/* field
--------------------------------------------------------------------------------------------------------------------------------*/
	#region
	// 自分で使っている変数
	private GameObject spannerObj;		// スパナのメインオブジェクト
	private GameObject spannerUpObj;		// スパナのUPオブジェクト
	private GameObject figureBoxScrewLeft;		// 置物の箱のネジ(左)
	private GameObject figureBoxScrewRight;		// 置物の箱のネジ(右)
	private GameObject redArmDown;		// 赤い腕(下の状態)
	private GameObject redarmUp;		// 赤い腕(上の状態)
	private GameObject blueArmDown;		// 青い腕(下の状態)
	private GameObject blueArmUp;		// 青い腕(上の状態)
	private GameObject whiteArmDown;		// 白い腕(下の状態)
	private GameObject whiteArmUp;		// 白い腕(上の状態)
	private GameObject machineButtonWhite;		// 白ボタン(上の天井)
	private GameObject machineButtonRed;		// 赤ボタン
	private GameObject machineButtonBlue;		// 青ボタン
	private GameObject equipmentCeilingButton;		// 天井の穴のボタン
	private Collider2D boxButton;		// 開けるボタン
	/// <summary>
	/// Number of colors stored in btnInp and the index of the next free slot. The press handlers
	/// keep it between 0 and 5, and the release handlers reset it to 0 after a wrong five-color
	/// entry.
	/// </summary>
	private int machineButtonCount;

	/// <summary>
	/// Machine button colors in press order. Slots are overwritten, not cleared, after a reset, so
	/// only the first machineButtonCount entries are current.
	/// </summary>
	string[] btnInp = new string[5];

	float buttonTime;
	#endregion

	/* coroutine
--------------------------------------------------------------------------------------------------------------------------------*/
	#region
	protected override IEnumerator Init () {
		// 使用シーン(Document)
		GetStageGroup.SetLocation ("工場_寝室");
		GetStageGroup.ActiveStage ("寝室");

		// 自分で使っている変数
		// 各オブジェクトをキャッシュ
		spannerObj = StageGroup.GetStageObject ("スパナSt14");
		spannerUpObj = UpScreenGroup.GetUpObject ("Spanner");
		figureBoxScrewLeft = UpScreenGroup.GetUpObject ("ItemFigureBoxScrewLeft");
		figureBoxScrewRight = UpScreenGroup.GetUpObject ("ItemFigureBoxScrewRight");
		redArmDown = UpScreenGroup.GetUpObject ("ItemFigureRedArm");
		redarmUp = UpScreenGroup.GetUpObject ("ItemFigureRedArmUp");
		blueArmDown = UpScreenGroup.GetUpObject ("ItemFigureBlueArm");
		blueArmUp = UpScreenGroup.GetUpObject ("ItemFigureBlueArmUp");
		whiteArmDown = UpScreenGroup.GetUpObject ("ItemFigureWhiteArm");
		whiteArmUp = UpScreenGroup.GetUpObject ("ItemFigureWhiteArmUp");
		machineButtonWhite = UpScreenGroup.GetUpObject ("EquipmentRoomMachineWhiteButtonOff");
		machineButtonRed = UpScreenGroup.GetUpObject ("EquipmentRoomMachineRedButtonOff");
		machineButtonBlue = UpScreenGroup.GetUpObject ("EquipmentRoomMachineBlueButtonOff");
		equipmentCeilingButton = StageGroup.GetStageObject ("St14スイッチ");
		// Only the Collider2D is kept, so TapUpFigureBoxButton can turn taps off while the arms
		// move and TapUpFigureBoxWait can turn them back on.
		boxButton = UpScreenGroup.GetUpObject ("ItemFigureBoxOpenButton").GetComponent<Collider2D> ();

		// 可変オブジェクトの非表示
		spannerObj.SetActive (true);		// スパナ(Stage)
		spannerUpObj.SetActive (true);		// スパナ(UP)
		figureBoxScrewLeft.SetActive (true);
		figureBoxScrewRight.SetActive (true);
		// Each arm is a pair of down and up objects, and exactly one of each pair is active. All
		// three arms start down.
		redArmDown.SetActive (true);		
		redarmUp.SetActive (false);		
		blueArmDown.SetActive (true);		
		blueArmUp.SetActive (false);		
		whiteArmDown.SetActive (true);		
		whiteArmUp.SetActive (false);		
		machineButtonWhite.SetActive(true);
		machineButtonRed.SetActive(true);
		machineButtonBlue.SetActive(true);
		equipmentCeilingButton.SetActive(false);
		yield return null;
	}

	protected override IEnumerator IFade () {
		// 共通初期化処理
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		// The toolbar is hidden and IsObjColl set before the fade, so the player cannot act until
		// IEventStrat has finished the opening text and reversed both.
		GetStageGroup.IsObjColl = true;
		// Waits for the base fade to complete before the ads and the opening event.
		yield return StartCoroutine (base.IFade ());

		// バナー広告表示
		if (Singleton<AdManager>.Instance != null) {
			// Banners are shown only when an AdManager instance exists.
			Singleton<AdManager>.Instance.BannerShow ("上段バナー");
			Singleton<AdManager>.Instance.BannerShow ("下段バナー");
		}


		// 挑戦状アイコン非表示
		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.IconHide ();
		}
		yield return StartCoroutine (IEventStrat ());
	}

	// 開始イベント
	IEnumerator IEventStrat () {
		// ステージ開始イベント
		yield return StartCoroutine (GetStageTextSend ("ステージ開始イベント"));

		// ツールバーアクティブ
		GetUI.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
		// Undoes the locks from IFade only after the opening text coroutine has finished.
		GetStageGroup.IsObjColl = false;
		yield return null;
	}

	/// <summary>
	/// Started when the five-color entry matches. It waits for the clear text, hides the toolbar
	/// and turns off the text window and up-screen close buttons before the clear event starts.
	/// </summary>
	IEnumerator IStageClear () {
		yield return StartCoroutine (GetStageTextSend ("ステージクリア"));

		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);

		// ステージクリア時ボタン操作無効
		GetTextWindow.IsCloseButtonActive = false;
		GetUpScreen.IsCloseButton = false;

		// イベントスタート
		GetStageClear.EventStart (null);
	}
		
	#endregion

	/* private method
--------------------------------------------------------------------------------------------------------------------------------*/
	#region 
	#endregion

	/* public method
--------------------------------------------------------------------------------------------------------------------------------*/
	#region vi
	// Text初期化処理
	protected override void SetText () {
	}

	// ステージ移動時
	public override void OnStageMoveed () {
		// 共通処理
		base.OnStageMoveed ();
	}

	// UPScreen初期化処理
	public override void ItemUpScreen (ItemBox itembox) {
		base.ItemUpScreen (itembox);

		// 特別な処理があれば記述
		if (itembox.ItemName == "item_st14_spanner") {
			// Adds spanner text after the base up-screen setup.
			AddToStartStageTextSend ("スパナ");
		}
	}

	#endregion

	/* public method(from Unityオブジェクト)
--------------------------------------------------------------------------------------------------------------------------------*/
	#region 

	public void TapOnShelf()
	{
		GetUpScreen.OnUpScreen("SleepRoomOnShelfSt14", true);
		AddToStartStageTextSend("棚上");
	}

	public void TapUpOnSHelfSpanner () {

		// Grants the spanner. The screw handlers later test the Session flag under the same name,
		// "item_st14_spanner".
		GetItem.OnItemGet ("item_st14_spanner", "ItemSpanner");

		GetUpScreen.SelectUpScreenClose("ItemSpanner");
		GetUpScreen.OnUpScreen("ItemSpanner", true);
		// Hides the spanner on both the stage and the up-screen so it cannot be picked up a second
		// time.
		spannerObj.SetActive (false);
		spannerUpObj.SetActive (false);
		AddToStartStageTextSend("スパナ");
	}

	public void TapFigureBox()
	{
		// Once the lid flag is set, tapping the box opens its opened view straight away.
		if (Session.GetBoolean ("蓋開けた")) {
			GetUpScreen.OnUpScreen("ItemFigureBoxOpen", true);
			AddToStartStageTextSend("置物");
			return;
		}
		GetUpScreen.OnUpScreen("ItemFigureBox", true);
		AddToStartStageTextSend("置物（開ける前）");
	}

	public void TapUpFigureBox()
	{
		// The lid opens only after both screws are out. The flag set here makes TapFigureBox show
		// the opened box from then on.
		if (Session.GetBoolean ("両ネジ外した")) {
            GetUpScreen.SelectUpScreenClose("ItemFigureBoxOpen");
            GetUpScreen.OnUpScreen("ItemFigureBoxOpen", true);
            AddToStartStageTextSend("置物");
            Session.SetBoolean("蓋開けた", true);
        }
	}

	/// <summary>
	/// Removes the left screw when the spanner flag is set. Because each screw handler checks the
	/// other's flag, the screws can come out in either order, and whichever removes the second one
	/// consumes the spanner and sets 両ネジ外した.
	/// </summary>
	public void TapUpFigureBoxLeftScrew()
	{
		// 道具を持っていれば
		if (Session.GetBoolean ("item_st14_spanner")) {
			figureBoxScrewLeft.SetActive (false);	// 外したら消す
			Session.SetBoolean("左ネジ外した", true);	// 外した記録をセーブする

			// 右のネジも外したら
			if (Session.GetBoolean ("右ネジ外した")) {
				// 外したので消費
				GetItem.ItemUsed("item_st14_spanner");
				// 両方外した記録
				Session.SetBoolean ("両ネジ外した", true);
			}
		}
	}

	/// <summary>
	/// Mirrors the left-screw handler, checking the left flag to decide when both screws are out.
	/// </summary>
	public void TapUpFigureBoxRightScrew()
	{
		// ネジをさせるのなら
		if (Session.GetBoolean ("item_st14_spanner")) {
			figureBoxScrewRight.SetActive (false);	// 外したら消す
			Session.SetBoolean("右ネジ外した", true);	// 外した記録をセーブする

			// 左のネジも外したら
			if (Session.GetBoolean ("左ネジ外した")) {
				// 外したので消費
				GetItem.ItemUsed("item_st14_spanner");
				// 両方外した記録
				Session.SetBoolean ("両ネジ外した", true);
			}
		}
	}

	/// <summary>
	/// Schedules arm poses red, blue, white, red, white at 0.8 second steps, then
	/// TapUpFigureBoxWait at 4.8 seconds. This is the same order
	/// TapEquipmentMachineWhiteButtonRelease accepts. Invoke finds methods by name, so renaming any
	/// of these handlers means changing these strings too.
	/// </summary>
	public void TapUpFigureBoxButton () {

		// アニメーションが終わるまでボタンをタップさせない
		boxButton.enabled = false;

		// 各腕をそれぞれ時間差で上げ下げ
		Invoke ("TapUpFigureBoxRedMove", 0.8f);
		Invoke ("TapUpFigureBoxBlueMove", 1.6f);
		Invoke ("TapUpFigureBoxWhiteMove", 2.4f);
		Invoke ("TapUpFigureBoxRedMove", 3.2f);
		Invoke ("TapUpFigureBoxWhiteMove", 4f);
		Invoke ("TapUpFigureBoxWait", 4.8f);

		// 動き終わった記録
		Session.SetBoolean("動き終わり", true);
	}

	// 赤い腕を上げる
	public void TapUpFigureBoxRedMove () {
		// Raises only the red arm and lowers the others, so one arm is up at each step.
		redArmDown.SetActive (false);
		redarmUp.SetActive (true);
		blueArmDown.SetActive (true);
		blueArmUp.SetActive (false);
		whiteArmDown.SetActive (true);
		whiteArmUp.SetActive (false);
	}

	// 青い腕を上げる
	public void TapUpFigureBoxBlueMove () {
		// Raises the blue arm and lowers red. The white pair is left down by hiding its up object.
		redArmDown.SetActive (true);
		redarmUp.SetActive (false);
		blueArmDown.SetActive (false);
		blueArmUp.SetActive (true);
		whiteArmUp.SetActive (false);
	}

	// 白い腕を上げる
	public void TapUpFigureBoxWhiteMove () {
		// Raises only the white arm and lowers red and blue.
		redArmDown.SetActive (true);
		redarmUp.SetActive (false);
		blueArmDown.SetActive (true);
		blueArmUp.SetActive (false);
		whiteArmDown.SetActive (false);
		whiteArmUp.SetActive (true);
	}

	// ボタンタップ可
	public void TapUpFigureBoxWait () {
		// Ends the sequence by re-enabling the open button and returning every arm to its down
		// pose.
		boxButton.enabled = true;
		redArmDown.SetActive (true);
		redarmUp.SetActive (false);
		blueArmDown.SetActive (true);
		blueArmUp.SetActive (false);
		whiteArmDown.SetActive (true);
		whiteArmUp.SetActive (false);
	}

	public void TapEquipmentMachine (){
		GetUpScreen.OnUpScreen ("EquipmentRoomMachine_OpenSt14", true);
	}

	public void TapEquipmentMachineWhiteButtonPless () {
		// Hiding the sprite shows the button as pressed, and the matching release handler shows it
		// again.
		machineButtonWhite.GetComponent<UI2DSprite> ().enabled = false;
		AudioController.Play ("TenkeyInput");

		// 数値を受け取る
		if (machineButtonCount < 5) {
			// A color is stored only while fewer than five are held. Further presses still play
			// the sound but are not recorded.
			btnInp[machineButtonCount] = "白";
			machineButtonCount++;
		}
	}

	public void TapEquipmentMachineWhiteButtonRelease () {
		// This is the only release that checks the whole order, which ends in white. Presses
		// 赤,青,白,赤,白 leave the count at 5 and match, so IStageClear starts. Presses 赤,赤,白,赤,白 also
		// reach 5 but do not match, so the mistake text shows and the count goes back to 0.
		machineButtonWhite.GetComponent<UI2DSprite> ().enabled = true;

		// 数値を受け取る
		// 入力された数値が正しいかどうか
		if (
			machineButtonCount == 5 &&
			btnInp [0] == "赤" &&
			btnInp [1] == "青" &&
			btnInp [2] == "白" &&
			btnInp [3] == "赤" &&
			btnInp [4] == "白"
		   ) {
			StartCoroutine (IStageClear ());
		}
		else if (machineButtonCount == 5) {
			AddToStartCommonTextSend ("テンキー入力間違い");
			machineButtonCount = 0;
		}
	}

	public void TapEquipmentMachineRedButtonPless () {
		machineButtonRed.GetComponent<UI2DSprite> ().enabled = false;
		AudioController.Play ("TenkeyInput");

		// 数値を受け取る
		if (machineButtonCount < 5) {
			btnInp[machineButtonCount] = "赤";
			machineButtonCount++;
		}
	}

	public void TapEquipmentMachineRedButtonRelease () {
		// The correct order ends in white, so a full entry finished with red can never match.
		// Reaching five here always resets.
		machineButtonRed.GetComponent<UI2DSprite> ().enabled = true;

		// 数値を受け取る
		// 入力された数値が正しいかどうか
		if (machineButtonCount == 5) {
			AddToStartCommonTextSend ("テンキー入力間違い");
			machineButtonCount = 0;
		}
	}

	public void TapEquipmentMachineBlueButtonPless () {
		machineButtonBlue.GetComponent<UI2DSprite> ().enabled = false;
		AudioController.Play ("TenkeyInput");

		// 数値を受け取る
		if (machineButtonCount < 5) {
			btnInp[machineButtonCount] = "青";
			machineButtonCount++;
		}
	}

	public void TapEquipmentMachineBlueButtonRelease () {
		// As with red, a full entry finished with blue always counts as wrong and resets.
		machineButtonBlue.GetComponent<UI2DSprite> ().enabled = true;

		// 数値を受け取る
		// 入力された数値が正しいかどうか
		if (machineButtonCount == 5) {
			AddToStartCommonTextSend ("テンキー入力間違い");
			machineButtonCount = 0;
		}
	}

	#endregion
}
