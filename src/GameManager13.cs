/*
 * Runs a stage built around a box holding a mouse and a remote, a light holding a battery, and a
 * fenced spot where the remote sends the mouse out to fetch a key. Init caches the objects by name
 * and sets their start states, and IFade locks the toolbar and object taps until the opening text
 * finishes. Handlers pass progress to each other through session flags: taking both box items,
 * putting the battery into the remote, and readying the mouse at the fence, which lets the
 * remote's up key reveal the key. Using that key on the door starts the clear sequence.
 */
using UnityEngine;
using System.Collections;

public class GameManager13 : BaseGameManager
{

	[SerializeField]
	private GameObject tutorial_start = null;

	GameObject boxInMouse;
	GameObject boxInRemocon;
	GameObject upBoxInMouse;
	GameObject upBoxInRemocon;
	GameObject lightOn;
	GameObject lightOff;
	GameObject equipmentFence;
	GameObject equipmentRemocon;
	GameObject equipmentMask;
	GameObject equipmentMouseGo;
	GameObject equipmentMouseBack;
	GameObject equipmentmouseKey;

	/// <summary>
	/// Set when the key is taken; RemoconUpKey checks it so the mouse run cannot repeat afterwards.
	/// </summary>
	bool keyGetFlg = false;

	[ContextMenu("Cache")]
	private void Cache()
	{
		base.Cache();
	}

	protected override IEnumerator Init()
	{
		GetStageGroup.SetLocation("工場_書籍");
		GetStageGroup.ActiveStage("書籍部屋");

		// Box contents exist both on the stage and in the open-box view, and each handler hides
		// both copies together.
		boxInMouse = StageGroup.GetStageObject ("St13BoxOnMouse");
		boxInRemocon = StageGroup.GetStageObject ("St13BoxOnRemocon");
		upBoxInMouse = UpScreenGroup.GetUpObject ("ItemBox_Open_Mouse");
		upBoxInRemocon = UpScreenGroup.GetUpObject ("ItemBox_Open_Remocon");
		lightOn = StageGroup.GetStageObject ("St12ライト");
		lightOff = StageGroup.GetStageObject ("St13以降ライト");

		equipmentFence = UpScreenGroup.GetUpObject ("EquipmentRoomFenceLeft_Close");
		equipmentRemocon = UpScreenGroup.GetUpObject ("EquipmentRoomFenceLeft_Remocon");
		equipmentMask = UpScreenGroup.GetUpObject ("EquipmentRoomFenceLeft_Mask");
		equipmentMouseGo = UpScreenGroup.GetUpObject ("EquipmentRoomFenceLeft_Mouse");
		equipmentMouseBack = UpScreenGroup.GetUpObject ("EquipmentRoomFenceLeft_MouseBack");
		equipmentmouseKey = UpScreenGroup.GetUpObject ("EquipmentRoomFenceLeft_MouseKey");

		boxInMouse.SetActive (true);
		boxInRemocon.SetActive (true);
		upBoxInMouse.SetActive (true);
		upBoxInRemocon.SetActive (true);
		lightOn.SetActive (true);
		lightOff.SetActive (false);

		// Only the closed fence shows at first; the remote, mask, mouse and key overlays appear as
		// later handlers run.
		equipmentFence.SetActive (true);
		equipmentRemocon.SetActive (false);
		equipmentMask.SetActive (false);
		equipmentMouseGo.SetActive (false);
		equipmentMouseBack.SetActive (false);
		equipmentmouseKey.SetActive (false);

		yield return null;
	}
	
	protected override IEnumerator IFade()
	{
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;
		
		yield return StartCoroutine (base.IFade ());

		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.BannerShow ("上段バナー");
			Singleton<AdManager>.Instance.BannerShow ("下段バナー");
		}

		if (Singleton<AdManager>.Instance != null) {
			Singleton<AdManager>.Instance.IconHide (new string[0]);
		}

		yield return StartCoroutine (IEventStrat ());
	}
	
	private IEnumerator IEventStrat()
	{
		yield return StartCoroutine (GetStageTextSend ("ステージ開始イベント", 0.02f, true, true, null, null));
		
		GetUI.GetToolBar.IsToolBarActive (ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = false;
		
		yield return null;
	}

	private IEnumerator IStageClear()
	{
		yield return StartCoroutine (GetStageTextSend ("ステージクリア", 0.02f, true, true, null, null));

		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		GetTextWindow.IsCloseButtonActive = false;
		GetUpScreen.IsCloseButton = false;

		GetStageClear.EventStart (null);
	}

	protected override void SetText()
	{

	}

	public override void OnStageMoveed ()
	{
		base.OnStageMoveed ();
	}

	public override void ItemUpScreen(ItemBox itembox)
	{
		base.ItemUpScreen(itembox);
		if (itembox.ItemName == "item_st13_mouse_side") {
			AddToStartStageTextSend ("ネズミ", 0.02f, false, true, null, null);
		}
		if (itembox.ItemName == "item_st13_remote_controller") {
			// The remote's text depends on whether RemoconInBattery has already set the
			// battery-inserted flag.
			if (Session.GetBoolean ("リモコンに電池いれた", false)) {
				AddToStartStageTextSend ("リモコン（電池入り）", 0.02f, false, true, null, null);
			} else {
				AddToStartStageTextSend ("リモコン（電池なし）", 0.02f, false, true, null, null);
			}
		}
		if (itembox.ItemName == "item_st13_key") {
			AddToStartStageTextSend ("鍵", 0.02f, false, true, null, null);
		}
	}

	public void TapBookRoomBox()
	{
		GetUpScreen.OnUpScreen ("ItemBox_Open", true);

		// The text key changes once both box items have been taken, so an emptied box gets its own
		// text.
		if (Session.GetBoolean ("ネズミゲット", false) && Session.GetBoolean ("リモコンゲット", false)) {
			AddToStartStageTextSend ("箱中身無", 0.02f, false, true, null, null);
		} else {
			AddToStartStageTextSend ("箱", 0.02f, false, true, null, null);
		}			
	}

	public void TapUpBoxMouse()
	{
		GetItem.OnItemGet ("item_st13_mouse_side", "ItemMouse", true);
		// The flag is set before the check below, so the check passes only when the remote was
		// already taken; in that case SelectUpScreenClose runs before the item view opens.
		Session.SetBoolean ("ネズミゲット", true);

		if (Session.GetBoolean ("ネズミゲット", false) && Session.GetBoolean ("リモコンゲット", false)) {
			GetUpScreen.SelectUpScreenClose ("ItemMouse");
		}
		GetUpScreen.OnUpScreen ("ItemMouse", true);

		boxInMouse.SetActive (false);
		upBoxInMouse.SetActive (false);

		AddToStartStageTextSend ("ネズミ", 0.02f, false, true, null, null);
	}

	public void TapUpBoxRemocon()
	{
		GetItem.OnItemGet ("item_st13_remote_controller", "ItemRemocon", true);
		Session.SetBoolean ("リモコンゲット", true);

		if (Session.GetBoolean ("ネズミゲット", false) && Session.GetBoolean ("リモコンゲット", false)) {
			GetUpScreen.SelectUpScreenClose ("ItemRemocon");
		}
		GetUpScreen.OnUpScreen ("ItemRemocon", true);

		boxInRemocon.SetActive (false);
		upBoxInRemocon.SetActive (false);

		// The text key here is fixed to the no-battery version; in this class the battery-inserted
		// flag is set only by RemoconInBattery.
		AddToStartStageTextSend ("リモコン（電池なし）", 0.02f, false, true, null, null);
	}

	public void TapBookRoomLight()
	{
		// The battery-taken flag picks the view: once the battery is taken the unlit light shows,
		// otherwise the lit one shows along with its text.
		if (Session.GetBoolean ("電池取った", false)) {
			GetUpScreen.OnUpScreen ("ItemLightOff", true);
		} else {
			GetUpScreen.OnUpScreen ("ItemLightOn", true);
			
			AddToStartStageTextSend ("ライト", 0.02f, false, true, null, null);
		}
	}

	public void TapUpLight()
	{
		// The empty true branch makes repeated taps do nothing once the battery has been taken.
		if (Session.GetBoolean ("電池取った", false)) {
		} else {
			GetItem.OnItemGet ("item_st5_battery", "ItemBattery", true);
			GetUpScreen.SelectUpScreenClose ("ItemBattery");
			GetUpScreen.OnUpScreen ("ItemBattery", true);
			
			// Swaps the stage light objects to match the removed battery.
			lightOn.SetActive (false);
			lightOff.SetActive (true);
			
			Session.SetBoolean ("電池取った", true);

			AddToStartStageTextSend ("電池", 0.02f, false, true, null, null);
		}
	}

	public void RemoconInBattery()
	{
		// Acts only when the session flag under the battery's item name is set; it consumes the
		// battery and records the flag that changes the remote's text and gates MouseStandBy.
		if (Session.GetBoolean ("item_st5_battery", false)) {
			GetItem.ItemUsed (new string[] { "item_st5_battery" });
			GetUpScreen.SelectUpScreenClose ("ItemRemocon");
			GetUpScreen.OnUpScreen ("ItemRemocon", true);
			Session.SetBoolean ("リモコンに電池いれた", true);

			AddToStartStageTextSend ("リモコン（電池入れた時）", 0.02f, false, true, null, null);
		}
	}

	public void TapEquipmentFenceLeft()
	{
		GetUpScreen.OnUpScreen ("EquipmentRoomFenceLeft_St13", true);
	}

	public void TapUpEquipmentFenceLeft()
	{
		// Opening the fence swaps the closed overlay for the mask.
		equipmentFence.SetActive (false);
		equipmentMask.SetActive (true);
	}

	public void MouseStandBy()
	{
		// Passes if the battery is in the remote and either the mouse item flag is set, or the
		// remote item flag and the taken-mouse flag are both set. On success both items are
		// consumed, the mouse and remote overlays appear, and the ready flag that RemoconUpKey
		// needs is set.
		if ((Session.GetBoolean ("item_st13_mouse_side", false) && Session.GetBoolean ("リモコンに電池いれた", false)) || 
			(Session.GetBoolean ("item_st13_remote_controller", false) && Session.GetBoolean ("リモコンに電池いれた", false) && Session.GetBoolean ("ネズミゲット", false))) {

			GetItem.ItemUsed (new string[] { "item_st13_mouse_side" });
			GetItem.ItemUsed (new string[] { "item_st13_remote_controller" });
			equipmentMouseGo.SetActive (true);
			equipmentRemocon.SetActive (true);
			Session.SetBoolean ("ネズミ準備OK", true);
		}

	}

	public void RemoconUpKey()
	{
		// Needs the ready flag and no key taken yet; it plays the mouse's fade and move tweens and
		// reveals the returning mouse and the key.
		if (Session.GetBoolean ("ネズミ準備OK", false) && !keyGetFlg) {
			equipmentMouseGo.GetComponent<TweenAlpha> ().PlayForward ();
			equipmentMouseGo.GetComponent<TweenPosition> ().PlayForward ();
			equipmentMouseBack.SetActive (true);
			equipmentmouseKey.SetActive (true);

			AudioController.Play ("st13MouseGo");
		}
	}

	public void RemoconDownKey()
	{
		// This handler has no guard, so it replays the returning mouse's tweens whenever it is
		// called.
		equipmentMouseBack.GetComponent<TweenAlpha> ().PlayForward ();
		equipmentMouseBack.GetComponent<TweenPosition> ().PlayForward ();
	}

	public void TapMouseKey()
	{
		// Taking the key sets keyGetFlg, which blocks any further RemoconUpKey runs.
		GetItem.OnItemGet ("item_st13_key", "ItemKey", true);
		GetUpScreen.SelectUpScreenClose ("ItemKey");
		GetUpScreen.OnUpScreen ("ItemKey", true);
		equipmentmouseKey.SetActive (false);

		keyGetFlg = true;

		AddToStartStageTextSend ("鍵", 0.02f, false, true, null, null);
	}

	public void NcorSleepRoomDoor()
	{
		// Acts only while the session flag under the key's item name is set; it uses the key,
		// plays the unlock sound and starts the clear sequence, which disables the toolbar and
		// close buttons before the clear event.
		if (Session.GetBoolean ("item_st13_key", false)) {
			GetItem.ItemUsed (new string[] { "item_st13_key" });
			
			AudioController.Play ("KeyOpen");
			
			StartCoroutine (IStageClear ());
		}
	}
}
