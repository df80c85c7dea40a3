/*
 * Runs one puzzle stage: Init looks up scene objects by name and sets which start shown or hidden,
 * IFade locks input until the opening text finishes, and the public Tap and button methods are the
 * handlers that reveal objects, grant or combine items and queue text. Digging through the trash
 * (TapDust) exposes the lupe pickup, the letter yields two memo items in order, and memo plus lupe
 * combine into one item. Four presses on the corridor keypad are checked automatically, and the
 * correct code starts IStageClear. Progress lives in instance counters plus Session and
 * PlayerPrefs flags.
 */
using UnityEngine;
using System.Collections;

public class GameManager04 : BaseGameManager 
{
	[SerializeField]
	GameObject tutorial_start;

	/// <summary>
	/// Handles filled by Init through name lookups; every handler below assumes Init has run, since
	/// these stay null until then.
	/// </summary>
	GameObject lupe;
	GameObject dustFront;
	GameObject dustRear;
	GameObject letterMemo;
	GameObject letterMemo2;
	GameObject scanLine;
	GameObject centerOn;
	GameObject centerOff;
	GameObject upOn;
	GameObject upOff;
	GameObject underRed;
	GameObject fenceLeft;
	GameObject rearDust;
	GameObject frontDust;
	GameObject file;
	GameObject bookmarkCollection;

	/// <summary>
	/// dustTap counts trash taps and only ever rises from 0 to 2; numberCount is the next free slot
	/// in numbers and stays within 0 to 4.
	/// </summary>
	int dustTap;
	int numberCount;

	/// <summary>
	/// Keypad digits are kept as one-character strings in entry order, so NumberCheck compares
	/// strings rather than integers.
	/// </summary>
	string[] numbers = new string[4];

	bool fenceTapFlg;

	[ContextMenu("Cache")]
	void Cache() 
	{
		base.Cache ();
	}

	/// <summary>
	/// Caches every object first and then sets its starting state, so revealed items such as the
	/// lupe, file, second memo and bookmark begin hidden while both layers of trash begin visible.
	/// </summary>
	protected override IEnumerator Init() 
	{
		GetStageGroup.SetLocation ("工場");
		GetStageGroup.ActiveStage ("地下研究室");

		//レイヤーオブジェクト
		lupe = UpScreenGroup.GetUpObject("書籍_アイテム_ルーペ");
		dustFront = UpScreenGroup.GetUpObject ("書籍_ゴミ手前まとめ");
		dustRear = UpScreenGroup.GetUpObject ("書籍_ゴミ奥まとめ");
		//スタック
		letterMemo = UpScreenGroup.GetUpObject ("St4_Letter_Up_Open_Memo");
		letterMemo2 = UpScreenGroup.GetUpObject ("St4_Letter_Up_Open_Memo2");
		scanLine = UpScreenGroup.GetUpObject ("CorridorTenKeyScanLine");
		centerOn = UpScreenGroup.GetUpObject ("CorridorTenKeyGreenCenter");
		centerOff = UpScreenGroup.GetUpObject ("CorridorTenKeyRedCenter");
		upOn = UpScreenGroup.GetUpObject ("CorridorTenKeyGreenUp");
		upOff = UpScreenGroup.GetUpObject ("CorridorTenKeyRedUp");
		underRed = UpScreenGroup.GetUpObject ("CorridorTenKeyRedUnder");
		// These three come from the stage view rather than the up-screen, so the trash on the main
		// stage is hidden alongside its close-up layer in TapDust.
		fenceLeft = StageGroup.GetStageObject("地下廊下/排気口左");
		rearDust = StageGroup.GetStageObject("紙クシャ後");
		frontDust = StageGroup.GetStageObject("紙クシャ前");
		file = UpScreenGroup.GetUpObject("書籍_アイテム_St7伏線");
		bookmarkCollection = UpScreenGroup.GetUpObject ("St4_Letter_Up_Open_Collection");
		//レイヤーオブジェクト
		lupe.SetActive(false);
		dustFront.SetActive (true);
		dustRear.SetActive (true);
		//スタック
		letterMemo.SetActive (true);
		letterMemo2.SetActive (false);
		scanLine.SetActive (false);
		centerOn.SetActive (false);
		centerOff.SetActive (true);
		upOn.SetActive (false);
		upOff.SetActive (true);
		fenceLeft.SetActive (true);
		rearDust.SetActive (true);
		frontDust.SetActive (true);
		file.SetActive (false);
		bookmarkCollection.SetActive (false);

		yield return null;
	}

	/// <summary>
	/// Disables the bottom toolbar and turns on the stage object flag before the base fade, and
	/// both stay in place until IEventStrat has finished playing the opening text.
	/// </summary>
	protected override IEnumerator IFade ()
	{
		//ステージ内のオブジェクトを動作不能にさせてるギミック
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;
		yield return StartCoroutine (base.IFade ());

		// Each ad call is guarded because the ad manager instance may be absent, in which case the
		// stage proceeds without banners.
		if (AdManager.Instance != null) {
			AdManager.Instance.BannerShow ("上段バナー");	
			AdManager.Instance.BannerShow ("下段バナー");	
		}


		if (AdManager.Instance != null) {
			AdManager.Instance.IconHide();
		}

		yield return StartCoroutine (IEventStrat ());
	}

	/// <summary>
	/// Waits for the whole opening text to be sent, and only then gives back the toolbar and clears
	/// the object flag, so the player cannot act during the intro.
	/// </summary>
	IEnumerator IEventStrat ()
	{
		yield return StartCoroutine (GetStageTextSend ("ステージ開始イベント", 0.02f, true, true));

		GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = false;


		yield return null;
	}

	/// <summary>
	/// Started without being awaited by NumberCheck. After the clear text it disables the toolbar
	/// and both close buttons so nothing can interrupt the clear event.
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

	public override void ItemUpScreen(ItemBox itembox)
    {
        base.ItemUpScreen(itembox);
		// Runs the base behaviour first and then adds item-specific text for the lupe and the
		// first memo, while other items get only the base behaviour.
		if (itembox.ItemName == "item_st4_lupe")
        {
			AddToStartStageTextSend("ルーペ", 0.02f, false, true);         
             
		}else if(itembox.ItemName == "item_st4_memo"){
			AddToStartStageTextSend("メモ", 0.02f, false, true);
		}
    }

	public void TapTrashBox ()
	{
		GetUpScreen.OnUpScreen("BookRoomTrashBox_St4", true);
		TapUpObj ();
	}

	/// <summary>
	/// Each tap removes one layer: the first (dustTap 0 to 1) hides the front trash in both views,
	/// and the second (1 to 2) hides the rear trash and reveals the lupe and the file. Any later
	/// tap matches neither branch and does nothing.
	/// </summary>
	public void TapDust ()
	{
		if (dustTap == 0) {
			dustFront.SetActive (false);
			frontDust.SetActive (false);
			dustTap++;
		} else if (dustTap == 1) {
			dustRear.SetActive (false);
			lupe.SetActive (true);
			file.SetActive (true);
			rearDust.SetActive (false);
			dustTap++;
		}
	}

	public void TapLupe ()
	{
		GetItem.OnItemGet ("item_st4_lupe", "ItemLupe", true);
		GetUpScreen.SelectUpScreenClose ("BookRoomTrashBox_St4");
		GetUpScreen.OnUpScreen ("ItemLupe", true);
		lupe.SetActive(false);
		AddToStartStageTextSend("ルーペ", 0.02f, false, true);	
	}

	public void TapFenceCorridorLeft ()
	{
		GetUpScreen.OnUpScreen ("FenceCorridor_Left_St4_Close", true);
		AddToStartCommonTextSend ("オブジェクトアップ時", 0.02f, false, true);
	}

	public void TapUpFenceLeft ()
	{
		GetUpScreen.SelectUpScreenClose ("FenceCorridor_Left_St4_Open");
		GetUpScreen.OnUpScreen ("FenceCorridor_Left_St4_Open", true);
	}

	public void TapUpLetter ()
	{
		GetUpScreen.OnUpScreen ("St4_Letter_Up", true);
		GetUpScreen.SelectUpScreenClose ("St4_Letter_Up");
		AddToStartStageTextSend ("封筒", 0.02f, false, true);
	}

	public void TapUpLetterClose ()
	{
		GetUpScreen.OnUpScreen ("St4_Letter_Up_Open", true);
		// The bookmark appears only after TapLetterMemo2 has set the session flag and while the
		// collection key is absent from PlayerPrefs, so once collected it does not appear again.
		if (Session.GetBoolean("レターメモゲット") && !PlayerPrefs.HasKey("コレクション_04"))
		{
			bookmarkCollection.SetActive(true);
		}
	}
		
	public void TapLetterMemo ()
	{
		GetItem.OnItemGet ("item_st4_memo", "ItemMemo", true);
		GetUpScreen.SelectUpScreenClose ("St4_Letter_Up_Open");
		GetUpScreen.OnUpScreen ("ItemMemo", true);
		AddToStartStageTextSend ("メモ", 0.02f, false, true);
		// Swaps the first memo for the second in the open letter, so the two memos can only be
		// taken in order.
		letterMemo.SetActive (false);
		letterMemo2.SetActive (true);
	}

	public void TapLetterMemo2 ()
	{
		GetItem.OnItemGet ("item_st4_memo2", "ItemMemo2", true);
		GetUpScreen.SelectUpScreenClose ("St4_Letter_Up_Open");
		GetUpScreen.OnUpScreen ("ItemMemo2", true);
		letterMemo2.SetActive (false);
		AddToStartStageTextSend ("メモ2", 0.02f, false, true);
		// This flag is what TapUpLetterClose checks before offering the bookmark collection.
		Session.SetBoolean ("レターメモゲット", true);
	}

	public void TapMemoGetAfter ()
	{
		GetUpScreen.SelectUpScreenClose ("CollectionBookmark");
		GetUpScreen.OnUpScreen ("CollectionBookmark", true);
		// Writing this PlayerPrefs key is what keeps TapUpLetterClose from showing the bookmark
		// again.
		PlayerPrefs.SetInt ("コレクション_04", 1);
		bookmarkCollection.SetActive (false);
		AddToStartCommonTextSend ("コレクションしおり", 0.02f, false, true);
	}


	public void TapFenceCorridorCenter ()
	{
		GetUpScreen.OnUpScreen ("FenceCorridor_Center_St4", true);
		AddToStartCommonTextSend ("オブジェクトアップ時", 0.02f, false, true);
	}
	public void TapUpFenceCenter ()
	{
		AddToStartCommonTextSend ("開かない", 0.02f, false, true);
	}

	public void TapFenceCorridorRight ()
	{		
		GetUpScreen.OnUpScreen ("FenceCorridor_Right_St4", true);
		AddToStartCommonTextSend ("オブジェクトアップ時", 0.02f, false, true);
	}

	public void TapCarpet ()
	{
		GetUpScreen.OnUpScreen ("CorridorCarpet_St4", true);
		AddToStartStageTextSend ("絨毯", 0.02f, false, true);
	}

	public void TapCorridorTenkey ()
	{
		GetUpScreen.OnUpScreen("CorridorTenKey_St4", true);

	}

	/// <summary>
	/// MemoUp and LupeUp are the two sides of one combination and differ only in which flag they
	/// check: whichever item is used, the other must already be held. Both items are consumed and
	/// replaced by the combined item.
	/// </summary>
	public void MemoUp ()
	{
		if (Session.GetBoolean("item_st4_lupe"))
        {
			GetItem.ItemUsed ("item_st4_memo");
			GetItem.ItemUsed ("item_st4_lupe");
			GetItem.OnItemGet ("アイテム(ルーペ+メモ)", "ItemLupeOnMemo", true);
			GetUpScreen.SelectUpScreenClose ("ItemLupeOnMemo");
			GetUpScreen.OnUpScreen ("ItemLupeOnMemo", true);
			AddToStartStageTextSend ("ルーペにメモをいれた", 0.02f, false, true);
		}
	}

	public void LupeUp ()
	{
		if (Session.GetBoolean ("item_st4_memo"))
		{
			GetItem.ItemUsed ("item_st4_memo");
			GetItem.ItemUsed ("item_st4_lupe");
			GetItem.OnItemGet ("アイテム(ルーペ+メモ)", "ItemLupeOnMemo", true);
			GetUpScreen.SelectUpScreenClose ("ItemLupeOnMemo");
			GetUpScreen.OnUpScreen ("ItemLupeOnMemo", true);
			AddToStartStageTextSend ("ルーペにメモをいれた", 0.02f, false, true);
		}
	}

	/// <summary>
	/// Each digit button fills the next slot and, on the fourth digit, calls NumberCheck itself.
	/// While numberCount is already 4, presses are ignored, including the sound.
	/// </summary>
	public void UpTenkeyButton1 ()
	{
		if(numberCount < 4){
			numbers[numberCount] = "1";
			numberCount++;

			AudioController.Play ("TenkeyInput");
			if (numberCount == 4) {
				NumberCheck ();
			}
		}
	}

	public void UpTenkeyButton2 ()
	{	
		if(numberCount < 4){
			numbers[numberCount] = "2";
			numberCount++;

			AudioController.Play ("TenkeyInput");
			if (numberCount == 4) {
				NumberCheck ();
			}
		}
	}

	public void UpTenkeyButton3 ()
	{		
		if(numberCount < 4){
			numbers[numberCount] = "3";
			numberCount++;

			AudioController.Play ("TenkeyInput");
			if (numberCount == 4) {
				NumberCheck ();
			}
		}
	}

	public void UpTenkeyButton4 ()
	{		
		if(numberCount < 4){
			numbers[numberCount] = "4";
			numberCount++;

			AudioController.Play ("TenkeyInput");
			if (numberCount == 4) {
				NumberCheck ();
			}
		}
	}

	/// <summary>
	/// Entering 2, 4, 1, 3 fills slots 0 to 3 with those strings and matches. Any other sequence
	/// queues the error text and resets numberCount to 0.
	/// </summary>
	public void NumberCheck ()
	{
		
		if(numbers[0] == "2" && numbers[1] == "4" && numbers[2] == "1" && numbers[3] == "3"){
			scanLine.SetActive (true);
			centerOn.SetActive (true);
			centerOff.SetActive (false);
			upOn.SetActive (true);
			upOff.SetActive (false);
			underRed.SetActive (true);
			// On success numberCount stays at 4, so every later digit press is ignored.
			StartCoroutine (IStageClear ());
		}
		else{
			AddToStartCommonTextSend ("テンキー入力間違い", 0.02f, false, true);
			// The old digits are not cleared, but the next four presses overwrite every slot
			// before the next check.
			numberCount = 0;
		}

	}

	/// <summary>
	/// Opens another stage's wiring-board view and only queues the cannot-use text, so this keypad
	/// never takes input here.
	/// </summary>
	public void TapTenkey ()
	{
		GetUpScreen.OnUpScreen ("LabWiringBoard_St1", true);
		AddToStartCommonTextSend ("使えない", 0.02f, false, true);
	}

	public void TapUpObj ()
	{
		AddToStartCommonTextSend ("オブジェクトアップ時", 0.02f, false, true);
	}

	public void TapDirt ()
	{
		AddToStartCommonTextSend ("壁の汚れ", 0.02f, false, true);
	}
		
	public void TapDustFile ()
	{
		AddToStartStageTextSend ("ゴミ箱内ヤスリ", 0.02f, false, true);
	}


}
