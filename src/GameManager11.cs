/*
 * Runs another puzzle stage with the same lifecycle. Init caches the objects, IFade locks input
 * until the opening text ends, and IStageClear fires when the gear is fitted into the meter box.
 * The player gets a battery and a light from a box, puts the battery in the light and can switch
 * it on. The player also takes a lockbox out of a book and opens it by turning three dials, green,
 * red and yellow, to a set combination. The gear inside goes into the meter. Progress is shared
 * through Session flags, plus a PlayerPrefs key that keeps a collectible diary page from showing
 * again once it is taken.
 */
using UnityEngine;
using System.Collections;
using System;
using ExtensionMethods;

public class GameManager11 : BaseGameManager
{
	[SerializeField]
	private GameObject tutorial_start;

	GameObject bookObj, boxInLight, boxInBattery, nCorFence, itemBox, itemGear, shadow;
	GameObject meterInGear;
	GameObject greenButton, redButton, yellowButton;
	/// <summary>
	/// Each animator rotates one dial. Init registers StingAnimaEnd with each one's
	/// AddEventDelegate, and that callback checks the combination.
	/// </summary>
	Animator greenAnima, redAnima, yellowAnima;
	GameObject devDiary5;
	int colorCount;
	string[] colorPaturn = new string[4];
	/// <summary>
	/// Dial positions run from 0 to 7 and wrap around. Green starts at 0, red at 2 and yellow at 5,
	/// so a fresh stage does not already match the combination.
	/// </summary>
	int greenPos;
	int redPos = 2;
	int yellowPos = 5;

	/// <summary>
	/// Tracks whether the light is on, so TapLightSwitch can swap between the off and on light
	/// items.
	/// </summary>
	bool lightSwitch;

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
		bookObj = StageGroup.GetStageObject ("通常廊下_St11本");
		boxInLight = UpScreenGroup.GetUpObject ("ItemBox_Open_Light");
		boxInBattery = UpScreenGroup.GetUpObject ("ItemBox_Open_Battery");
		nCorFence = UpScreenGroup.GetUpObject ("FenceNCor_Right");
		itemBox = UpScreenGroup.GetUpObject ("ItemBookinBox");
		itemGear = UpScreenGroup.GetUpObject ("ItemNCorBoxGear_St11");
		shadow = UpScreenGroup.GetUpObject ("FenceNCor_Right_Back_Shadow");
		meterInGear = UpScreenGroup.GetUpObject ("MeterBoxGearSt11");
		greenButton = UpScreenGroup.GetUpObject ("ItemBoxOpenNeedleMidButtonSt11");
		redButton = UpScreenGroup.GetUpObject ("ItemBoxOpenNeedleShortButtonSt11");
		yellowButton = UpScreenGroup.GetUpObject ("ItemBoxOpenNeedleLongButtonSt11");
		// Each animator is fetched from the object with that name and StingAnimaEnd is added as
		// its event, so any of the three dials can trigger the combination check.
		greenAnima = UpScreenGroup.GetUpObject ("ItemBoxOpenNeedleLongSt11Rotation").GetComponent<Animator> ();
		greenAnima.GetComponent<AddEventDelegate> ().AddEvent (StingAnimaEnd);
		redAnima = UpScreenGroup.GetUpObject ("ItemBoxOpenNeedleShortSt11Rotation").GetComponent<Animator> ();
		redAnima.GetComponent<AddEventDelegate> ().AddEvent (StingAnimaEnd);
		yellowAnima = UpScreenGroup.GetUpObject ("ItemBoxOpenNeedleMidSt11Rotation").GetComponent<Animator> ();
		yellowAnima.GetComponent<AddEventDelegate> ().AddEvent (StingAnimaEnd);
		devDiary5 = UpScreenGroup.GetUpObject ("DevDiary5");

		// Starting state: the book, box contents, fence, boxed gear and dial buttons are shown,
		// while the shadow, the fitted gear and the diary page are hidden.
		bookObj.SetActive (true);
		boxInLight.SetActive (true);
		boxInBattery.SetActive (true);
		nCorFence.SetActive (true);
		itemBox.SetActive (true);
		itemGear.SetActive (true);
		shadow.SetActive (false);
		meterInGear.SetActive (false);
		greenButton.SetActive (true);
		redButton.SetActive (true);
		yellowButton.SetActive (true);
		devDiary5.SetActive (false);
		yield return null;
	}

	//フェードが終わった時に挙動しているイベント（少し操作を禁止するために使ったり）
	protected override IEnumerator IFade()
	{
		//最初はトグルボードを禁止
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		//操作禁止
		GetStageGroup.IsObjColl = true;

		// Input stays blocked during the base fade; IEventStrat re-enables it after the opening
		// text.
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

		yield return StartCoroutine (IEventStrat ());
	}

	//イベント開始時のメソッド
	private IEnumerator IEventStrat()
	{
		// The toolbar and object taps return only after this text coroutine completes.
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
		base.ItemUpScreen (itembox);
		//アイテムによって処理を変更すること
		if (itembox.ItemName == "item_st5_battery") {
			AddToStartStageTextSend ("電池");
		}
		// The first branch takes the light only while no battery has been put in. Once "ライトに電池いれた"
		// is set, the off light falls to the else-if, and the on light always does, so both show
		// the light-with-battery text.
		if (itembox.ItemName == "item_st11_light" && !Session.GetBoolean ("ライトに電池いれた")) {
			AddToStartStageTextSend ("ライト");
		} else if (itembox.ItemName == "item_st11_light" || itembox.ItemName == "item_st11_light_on") {
			AddToStartStageTextSend ("ライト＋電池");
		}
		if(itembox.ItemName == "item_st11_book02")
		{
			AddToStartStageTextSend ("本");
		}
		if (itembox.ItemName == "アイテム_st10_歯車") {
			AddToStartStageTextSend ("歯車");
		}
	}

	//備品の箱
	public void TapEuqipmentBox()
	{
		GetUpScreen.OnUpScreen ("ItemEquipmentBox_Open_St11", true);
		// The box is reported empty only after both the battery and the light have been taken, as
		// recorded by TapBattery and TapLight.
		if (Session.GetBoolean ("電池ゲット") && Session.GetBoolean ("ライトゲット")) {
			AddToStartStageTextSend ("箱中身無");
		} else {
			AddToStartStageTextSend ("箱中身有");
		}
	}

	public void TapBattery()
	{
		GetItem.OnItemGet ("item_st5_battery", "ItemBattery", true);
		GetUpScreen.SelectUpScreenClose ("ItemEquipmentBox_Open_St11");
		GetUpScreen.OnUpScreen ("ItemBattery", true);
		boxInBattery.SetActive (false);
		Session.SetBoolean ("電池ゲット", true);
		AddToStartStageTextSend ("電池");
	}
	public void TapLight()
	{
		GetItem.OnItemGet ("item_st11_light", "ItemLightOff", true);
		GetUpScreen.SelectUpScreenClose ("ItemEquipmentBox_Open_St11");
		GetUpScreen.OnUpScreen ("ItemLightOff", true);
		boxInLight.SetActive (false);
		Session.SetBoolean ("ライトゲット", true);
		AddToStartStageTextSend ("ライト");
	}

	public void TapLightInBattery()
	{
		// Needs the Session to report the battery item key as true. Only then is the battery used
		// up and the light flagged as loaded, which TapLightSwitch requires.
		if (Session.GetBoolean ("item_st5_battery")) {
			GetItem.ItemUsed ("item_st5_battery");
			Session.SetBoolean ("ライトに電池いれた", true);
			AddToStartStageTextSend ("ライト＋電池");
		}
	}
	public void TapLightSwitch()
	{
		// Each tap swaps the light item between its off and on forms and flips lightSwitch. With
		// no battery flag, neither branch runs and the tap does nothing.
		if (Session.GetBoolean ("ライトに電池いれた") && !lightSwitch) {
			GetItem.ItemUsed ("item_st11_light");
			GetItem.OnItemGet ("item_st11_light_on", "ItemLightOn", true);
			GetUpScreen.SelectUpScreenClose ("ItemLightOn");
			GetUpScreen.OnUpScreen ("ItemLightOn", true);
			lightSwitch = true;
		} else if (Session.GetBoolean ("ライトに電池いれた") && lightSwitch) {
			GetItem.ItemUsed ("item_st11_light_on");
			GetItem.OnItemGet ("item_st11_light", "ItemLightOff", true);
			GetUpScreen.SelectUpScreenClose ("ItemLightOff");
			GetUpScreen.OnUpScreen ("ItemLightOff", true);
			lightSwitch = false;
		}
	}
	public void TapBook()
	{
		GetUpScreen.OnUpScreen ("ItemBookClose", true);
		AddToStartStageTextSend ("本");
	}
	public void TapUpBook()
	{
		GetUpScreen.OnUpScreen ("ItemBookOpen", true);
		AddToStartStageTextSend ("タップして開いたら");
		// The diary page is shown only if it was never collected, which TapDiary records in
		// PlayerPrefs so it lasts across sessions, and only after the lockbox has been taken from
		// this book.
		if (!PlayerPrefs.HasKey ("コレクション_10") && Session.GetBoolean ("箱ゲット")) {
			devDiary5.SetActive (true);
		}
	}
	public void TapBookInBox()
	{
		GetItem.OnItemGet ("item_st11_cashbox01", "ItemBoxClose", true);
		GetUpScreen.SelectUpScreenClose ("ItemBookOpen");
		GetUpScreen.OnUpScreen ("ItemBoxClose", true);
		itemBox.SetActive (false);
		Session.SetBoolean ("箱ゲット", true);
	}

	public void TapDiary()
	{
		// Setting this PlayerPrefs key stops TapUpBook from showing the page again in later plays.
		PlayerPrefs.SetInt ("コレクション_10", 1);
		devDiary5.SetActive (false);
		GetUpScreen.SelectUpScreenClose ("CollectionDiary1");
		GetUpScreen.OnUpScreen ("CollectionDiary1", true);
		AddToStartCommonTextSend ("コレクション");
	}

	public void TapUpBookInBox()
	{
		// Once the dials have matched, StingAnimaEnd sets "箱を開けた", and the box reopens straight to
		// its open view instead of the dial view.
		if (Session.GetBoolean ("箱を開けた")) {
			GetUpScreen.SelectUpScreenClose ("ItemNCorBoxOpen_St11");
			GetUpScreen.OnUpScreen ("ItemNCorBoxOpen_St11", true);
		} else {
			GetUpScreen.SelectUpScreenClose ("ItemBoxOpenSt11");
			GetUpScreen.OnUpScreen ("ItemBoxOpenSt11", true);
		}
	}

	public void TapGreenButton()
	{
		// Hiding the button until StingAnimaEnd shows all three buttons again means this dial
		// turns once per animation.
		greenButton.SetActive (false);
		AudioController.Play ("TenkeyInput");
		// Moves the dial one step and plays the animation state named after the new position; from
		// 7 it wraps to 0. Positions only ever hold 0 to 7, so one case always matches.
		switch (greenPos) {
		case 0:
			greenAnima.Play ("1");
			greenPos = 1;
			break;
		case 1:
			greenAnima.Play ("2");
			greenPos = 2;
			break;
		case 2:
			greenAnima.Play ("3");
			greenPos = 3;
			break;
		case 3:
			greenAnima.Play ("4");
			greenPos = 4;
			break;
		case 4:
			greenAnima.Play ("5");
			greenPos = 5;
			break;
		case 5:
			greenAnima.Play ("6");
			greenPos = 6;
			break;
		case 6:
			greenAnima.Play ("7");
			greenPos = 7;
			break;
		case 7:
			greenAnima.Play ("0");
			greenPos = 0;
			break;
		}
	}
	public void TapRedButton()
	{
		redButton.SetActive (false);
		AudioController.Play ("TenkeyInput");
		switch (redPos) {
		case 0:
			redAnima.Play ("1");
			redPos = 1;
			break;
		case 1:
			redAnima.Play ("2");
			redPos = 2;
			break;
		case 2:
			redAnima.Play ("3");
			redPos = 3;
			break;
		case 3:
			redAnima.Play ("4");
			redPos = 4;
			break;
		case 4:
			redAnima.Play ("5");
			redPos = 5;
			break;
		case 5:
			redAnima.Play ("6");
			redPos = 6;
			break;
		case 6:
			redAnima.Play ("7");
			redPos = 7;
			break;
		case 7:
			redAnima.Play ("0");
			redPos = 0;
			break;
		}
	}
	public void TapYellowButton()
	{
		yellowButton.SetActive (false);
		AudioController.Play ("TenkeyInput");
		switch (yellowPos) {
		case 0:
			yellowAnima.Play ("1");
			yellowPos = 1;
			break;
		case 1:
			yellowAnima.Play ("2");
			yellowPos = 2;
			break;
		case 2:
			yellowAnima.Play ("3");
			yellowPos = 3;
			break;
		case 3:
			yellowAnima.Play ("4");
			yellowPos = 4;
			break;
		case 4:
			yellowAnima.Play ("5");
			yellowPos = 5;
			break;
		case 5:
			yellowAnima.Play ("6");
			yellowPos = 6;
			break;
		case 6:
			yellowAnima.Play ("7");
			yellowPos = 7;
			break;
		case 7:
			yellowAnima.Play ("0");
			yellowPos = 0;
			break;
		}
	}

	public void StingAnimaEnd()
	{
		// The combination is green 0, red 4 and yellow 0. From the starting positions, red needs
		// two taps (2 to 3 to 4), yellow needs three (5 to 6 to 7 to 0) and green needs none or a
		// full eight. This is checked after every dial animation.
		if (greenPos == 0 && redPos == 4 && yellowPos == 0) {
			GetUpScreen.SelectUpScreenClose ("ItemNCorBoxOpen_St11");
			GetUpScreen.OnUpScreen ("ItemNCorBoxOpen_St11", true);
			Session.SetBoolean ("箱を開けた", true);
		}
		// All three buttons come back after any animation, whether or not the combination matched.
		greenButton.SetActive (true);
		redButton.SetActive (true);
		yellowButton.SetActive (true);
	}

	public void TapNCorBoxInGear()
	{
		// The gear uses the same item key and text as the earlier stage, which is the key that
		// TapUpMeter and ItemUpScreen check.
		GetItem.OnItemGet ("アイテム_st10_歯車","ItemGear",true);
		GetUpScreen.SelectUpScreenClose ("ItemNCorBoxOpen_St11");
		GetUpScreen.OnUpScreen ("ItemGear", true);
		itemGear.SetActive (false);
		AddToStartStageTextSend ("歯車");
	}

	public void TapMeter()
	{
		GetUpScreen.OnUpScreen ("MeterBoxOpenSt11", true);
	}

	public void TapUpMeter()
	{
		// Does nothing unless the Session reports the gear item key as true; otherwise the tap has
		// no effect.
		if (Session.GetBoolean ("アイテム_st10_歯車")) {
			GetItem.ItemUsed ("アイテム_st10_歯車");
			meterInGear.SetActive (true);
			StartCoroutine (IStageClear ());
		}
	}

	public void TapNCorFenceRight()
	{
		GetUpScreen.OnUpScreen ("FenceNCor_Right_St11", true);
		// Opening this close-up puts the fence back and hides the shadow, so the fence can be
		// pulled again each time the view is opened.
		nCorFence.SetActive (true);
		shadow.SetActive (false);
		AddToStartStageTextSend ("廊下右鉄格子");
	}

	public void TapUpNCorFenceRight()
	{
		// Pulling the fence uncovers the shadow, which TapUpShadow can then clear.
		nCorFence.SetActive (false);
		shadow.SetActive (true);
		AddToStartStageTextSend ("柵とったとき");
	}

	public void TapUpShadow()
	{
		// The shadow clears only while the Session reports the lit-light item key as true.
		// TapLightSwitch swaps that item in when it turns the light on.
		if (Session.GetBoolean ("item_st11_light_on")) {
			shadow.SetActive (false);
		}
	}

}
