/*
 * Runs a stage that is cleared by launching an assembled rocket and then opening a shelf drawer.
 * Init caches stage and up-screen objects and sets their start state, and IFade and IEventStrat
 * lock input during the fade and opening text, then unlock it. The lamp moves the rocket bottom so
 * it can be picked up, and a six-digit keypad opens a shelf door so the rocket top can be taken.
 * The machine handler installs the bottom and then the top, setting the 発射OK flag. The launch
 * button plays the flight animation, turns on the ceiling switch and sets switchFlg, which the
 * drawer handlers check before starting IStageClear.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

// クリア条件
// TOPを持った状態でもう一度Tapで発射

public class GameManager15 : BaseGameManager {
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
	private TweenPosition rocketBeneath;		// ロケット下部(タップで動くアニメーション)
	private GameObject rocketBottom;		// ロケット下部(本体)
	private GameObject upRocketTop;		// ロケット上部(UPScreen)
	private GameObject upRocketBottom;		// ロケット下部(UPScreen)
	private GameObject upRocketTopOnMachine;		// ロケット上部(UPScreen)マシーンに乗せる
	private Animator rocketAnima;		// ロケットの発射アニメーション
	private GameObject equipmentSwitchOff;		// 天井の穴のスイッチ
	private GameObject drawerOpen;		// 机の下段の引き出し開ける
	private GameObject drawerInLetter;		// 机の下段の引き出し中に入っている手紙
	private GameObject equipmentSwitch;		// 天井の穴のスイッチ押せる状態
	private TweenPosition shelfWindowRight;		// 棚の扉
	private GameObject rocketTopEquip;		// マシーンに乗っている上
	private GameObject rocketBottomEquip;		// マシーンに乗っている下
	private GameObject shelfSwitch;		// 引き出しのスイッチ押した状態
	private GameObject shelfSwitchOff;		// 引き出しのスイッチ何もしていない状態

	private Collider2D shelfDrawer;		// 棚の引き出し

	/// <summary>
	/// Number of digits stored in tenkeys and the next slot. It stays between 0 and 6 and is reset
	/// only by a wrong OK.
	/// </summary>
	private int aCount;
	/// <summary>
	/// Set on the first launch, so the launch button works only once.
	/// </summary>
	private bool buttonFlg;
	/// <summary>
	/// True after the launch. It unlocks the shelf drawer and chooses the shelf text.
	/// </summary>
	private bool switchFlg;
	/// <summary>
	/// True while the rocket bottom is on the machine. The top can be installed only while it is
	/// set.
	/// </summary>
	private bool underRocket;

	/// <summary>
	/// Digits in entry order, compared by TapOkKey.
	/// </summary>
	string[] tenkeys = new string[6];
	#endregion

	/* coroutine
--------------------------------------------------------------------------------------------------------------------------------*/
	#region
	protected override IEnumerator Init () {
		// 使用シーン(Document)
		GetStageGroup.SetLocation ("工場_設備室");
		GetStageGroup.ActiveStage ("設備室");


		// 自分で使っている変数
		// 各オブジェクトをキャッシュ
		rocketBeneath  = StageGroup.GetStageObject ("ロケット下部").GetComponent<TweenPosition> ();
		rocketBottom = StageGroup.GetStageObject ("ロケット下部");
		upRocketTop = UpScreenGroup.GetUpObject ("RocketHead");
		upRocketBottom = UpScreenGroup.GetUpObject ("EquipmentRoomMachineLidRight_St15RocketUnder");
		upRocketTopOnMachine = UpScreenGroup.GetUpObject ("EquipmentRoomMachineLidRight_St15RocketHead");
		rocketAnima = StageGroup.GetStageObject ("ロケット上部設備室").GetComponent<Animator> ();
		equipmentSwitchOff = StageGroup.GetStageObject ("St14スイッチOff");
		drawerOpen = UpScreenGroup.GetUpObject ("寝室_棚_左下引き出しOpen");
		drawerInLetter = UpScreenGroup.GetUpObject ("寝室_棚_左下引き出しInLetter");
		equipmentSwitch = StageGroup.GetStageObject ("St15スイッチOn");
		shelfWindowRight = UpScreenGroup.GetUpObject ("寝室_棚上_扉右").GetComponent<TweenPosition> ();
		rocketTopEquip = StageGroup.GetStageObject ("ロケット上部設備室");
		rocketBottomEquip = StageGroup.GetStageObject ("ロケット下部設備室");
		shelfSwitch = UpScreenGroup.GetUpObject ("寝室_棚_左下引き出しロックOn");
		shelfSwitchOff = UpScreenGroup.GetUpObject ("寝室_棚_左下引き出しロックOff");

		// The drawer collider is kept so TapUpShelfDrawer can stop further taps once the drawer
		// opens.
		shelfDrawer = UpScreenGroup.GetUpObject ("寝室_棚_左下引き出し").GetComponent <Collider2D>();

		// 可変オブジェクトの非表示
		rocketBottom.SetActive (true);
		upRocketTop.SetActive (true);
		// Up-screen and machine rocket parts start hidden and appear as parts are installed.
		upRocketBottom.SetActive (false);
		upRocketTopOnMachine.SetActive (false);
		equipmentSwitchOff.SetActive (true);
		drawerOpen.SetActive (false);
		drawerInLetter.SetActive (false);
		equipmentSwitch.SetActive (false);
		rocketTopEquip.SetActive (false);
		rocketBottomEquip.SetActive (false);
		shelfSwitch.SetActive (false);
		shelfSwitchOff.SetActive (true);
		yield return null;
	}

	protected override IEnumerator IFade () {
		// 共通初期化処理
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		// Blocks the toolbar and object taps until IEventStrat has finished the opening text.
		GetStageGroup.IsObjColl = true;
		yield return StartCoroutine (base.IFade ());

		// バナー広告表示
		if (Singleton<AdManager>.Instance != null) {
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
		// Unlocks input only after the opening text coroutine has completed.
		GetStageGroup.IsObjColl = false;
		yield return null;
	}

	/// <summary>
	/// Waits for the clear text, then turns off the toolbar and close buttons so nothing can be
	/// dismissed before the clear event.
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
		// Runs the base setup first, then adds text for whichever rocket part is shown.
		base.ItemUpScreen (itembox);

		// 特別な処理があれば記述
		if (itembox.ItemName == "item_st15_rocket_bottom") {
			AddToStartStageTextSend ("ロケット下部");
		}
		if (itembox.ItemName == "item_st15_rocket_top") {
			AddToStartStageTextSend ("ロケット上部");
		}
	}

	#endregion

	/* public method(from Unityオブジェクト)
--------------------------------------------------------------------------------------------------------------------------------*/
	#region 

	public void TapLamp()
	{
		SleepLamp ();
		// The rocket bottom becomes tappable only once its tween has been started by the lamp tap.
		rocketBeneath.PlayForward();
		rocketBottom.GetComponent<Collider2D> ().enabled = true;	// ロケットタップ可能に
	}

	public void TapRocketBottom ()
	{
		// Picks up the bottom and hides its stage object, so the pickup happens once.
		GetItem.OnItemGet("item_st15_rocket_bottom", "ItemRocketUnder");
		// UPScreen
		GetUpScreen.SelectUpScreenClose("ItemRocketUnder");
		GetUpScreen.OnUpScreen("ItemRocketUnder", true);
		// 宇宙船消す
		rocketBottom.SetActive (false);
		AddToStartStageTextSend ("ロケット下部");
	}

	public void TapDeskShelf () {
		GetUpScreen.OnUpScreen("SleepRoomOnShelfSt15", true);
	}

	public void TapUpTenkey () {
		GetUpScreen.OnUpScreen("UnlockTenkeySt15", true);
	}

	public void Tap1Key()
	{
		// Each digit key stores its digit only while fewer than six are held. Extra taps are
		// ignored without a sound.
		if (aCount < 6) {
			tenkeys [aCount] = "1";
			aCount++;
			AudioController.Play ("TenkeyInput");
		}
	}

	public void Tap2Key()
	{
		if (aCount < 6) {
			tenkeys [aCount] = "2";
			aCount++;
			AudioController.Play ("TenkeyInput");
		}
	}

	public void Tap3Key()
	{
		if (aCount < 6) {
			tenkeys [aCount] = "3";
			aCount++;
			AudioController.Play ("TenkeyInput");
		}
	}

	public void Tap4Key()
	{
		if (aCount < 6) {
			tenkeys [aCount] = "4";
			aCount++;
			AudioController.Play ("TenkeyInput");
		}
	}

	public void Tap5Key()
	{
		if (aCount < 6) {
			tenkeys [aCount] = "5";
			aCount++;
			AudioController.Play ("TenkeyInput");
		}
	}

	public void Tap6Key()
	{
		if (aCount < 6) {
			tenkeys [aCount] = "6";
			aCount++;
			AudioController.Play ("TenkeyInput");
		}
	}

	public void TapOkKey()
	{
		AudioController.Play ("TenkeyInput");
		// Needs exactly six digits in the order 4,3,6,1,2,5. For example, 4,3,6 followed by OK
		// fails the count check, so aCount resets to 0 and the mistake text shows.
		if (aCount == 6 && tenkeys[0] == "4" && tenkeys[1] == "3" && tenkeys[2] == "6" && tenkeys[3] == "1" && tenkeys[4] == "2" && tenkeys[5] == "5") {
			// Reopens the shelf up-screen, then opens the door tween and enables the rocket top
			// collider so the top can be taken.
			GetUpScreen.SelectUpScreenClose("SleepRoomOnShelfSt15");
			GetUpScreen.OnUpScreen ("SleepRoomOnShelfSt15",true);
			// 棚の扉を開ける
			shelfWindowRight.PlayForward ();
			//  ロケット上に触れるように
			upRocketTop.GetComponent<Collider2D> ().enabled = true;
		} else {
			aCount = 0;
			AddToStartCommonTextSend ("テンキー入力間違い");
		}
	}

	public void TapUpRocketHead()
	{
		// Picks up the top and hides it on the up-screen so it cannot be taken again.
		GetItem.OnItemGet("item_st15_rocket_top", "ItemRocketTop");
		// UPScreen
		GetUpScreen.SelectUpScreenClose("ItemRocketTop");
		GetUpScreen.OnUpScreen("ItemRocketTop", true);
		// 宇宙船消す
		upRocketTop.SetActive (false);
		AddToStartStageTextSend ("ロケット上部");
	}

	public void EquipmentMachineLidLeft()
	{
		GetUpScreen.OnUpScreen("EquipmentRoomMachineLidRight_St15", true);
	}

	public void TapUpEquipmentMachineLeft()
	{
		// The bottom is installed first when held. If both parts are held, one tap installs both,
		// because the top check runs after underRocket has been set.
		if (Session.GetBoolean ("item_st15_rocket_bottom")) {
			GetItem.ItemUsed ("item_st15_rocket_bottom");
			upRocketBottom.SetActive (true);
			rocketBottomEquip.SetActive (true);
			underRocket = true;
		}
		// The top needs underRocket, so it cannot go onto an empty machine. Installing it sets
		// 発射OK, which also stops TapEquipRocketUnder from removing the bottom.
		if (Session.GetBoolean ("item_st15_rocket_top") && underRocket) {
			GetItem.ItemUsed ("item_st15_rocket_top");
			upRocketTopOnMachine.SetActive (true);
			rocketTopEquip.SetActive (true);
			Session.SetBoolean ("発射OK", true);
		}
	}

	// ロケット下部未装着の場合はタップで入手
	public void TapEquipRocketUnder()
	{
		// Until the rocket is complete, the player can take the bottom back. Clearing underRocket
		// here keeps the top from being installed without it.
		if (!Session.GetBoolean ("発射OK")) {
			GetItem.OnItemGet ("item_st15_rocket_bottom", "ItemRocketUnder");
			// UPScreen
			GetUpScreen.SelectUpScreenClose ("ItemRocketUnder");
			GetUpScreen.OnUpScreen ("ItemRocketUnder", true);
			// 宇宙船消す
			upRocketBottom.SetActive (false);
			rocketBottomEquip.SetActive (false);
			underRocket = false;
		}
	}

	public void TapUpMachineLeftButton()
	{
		// Runs once, and only after 発射OK. It closes the up-screen, plays the flight animation,
		// then schedules SwitchChange at 0.3 seconds and the text at 1.0 second. Invoke uses
		// method names, so renaming those methods means updating these strings.
		if (!buttonFlg && Session.GetBoolean ("発射OK")) {
			// スイッチ発射
			GetUpScreen.OnUpScreenClose ();
			rocketAnima.Play ("飛ぶ");
			Invoke ("SwitchChange", 0.3f);
			Invoke ("SwitchAndSerif", 1.0f);
			buttonFlg = true;
			// Switches the shelf lock to on as the rocket launches, together with switchFlg.
			shelfSwitch.SetActive (true);
			shelfSwitchOff.SetActive (false);
			switchFlg = true;
		}
	}

	public void SwitchChange()
	{
		// Swaps the ceiling switch from its off object to its on object and plays the switch
		// sound.
		equipmentSwitchOff.SetActive (false);
		equipmentSwitch.SetActive (true);
		AudioController.Play ("st15CeilingSwitch");
	}

	public void SwitchAndSerif()
	{
		AddToStartStageTextSend ("ロケットでボタンを押したとき");
	}

	public void TapShelfUnder()
	{
		GetUpScreen.OnUpScreen ("SleepRoomShelfSt15", true);
		// The shelf text shows whether the drawer is still locked, based on switchFlg.
		if (switchFlg) {
			AddToStartStageTextSend ("寝室棚");
		} else {
			AddToStartStageTextSend ("寝室棚ロック");
		}
	}

	public void TapUpShelfDrawer()
	{
		// After the launch, disables the drawer collider so the clear can only start once, shows
		// the open drawer and letter, and starts IStageClear.
		if (switchFlg) {
			// 引き出しタップを不可にする
			shelfDrawer.enabled = false;
			// 引き出し出す
			drawerOpen.SetActive(true);
			drawerInLetter.SetActive(true);
			// クリア
			StartCoroutine (IStageClear ());
		} else {
			AddToStartStageTextSend ("寝室棚開かない");
		}
	}

	#endregion
}
