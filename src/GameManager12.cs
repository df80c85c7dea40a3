/*
 * Runs one puzzle stage: Init looks up the stage and up-screen objects by name and sets their
 * starting visibility, IFade keeps the bottom toolbar and object taps locked until the opening
 * text has played, and the public Tap and Tenkey handlers then carry the player through the stage.
 * Session flags and the class's own bool fields pass progress between handlers. The window yields
 * the film only after a book has been placed, and the sketchbook, books and item box stay
 * untappable until EndShatterOpen runs. A correct three-letter entry on the keypad opens the box
 * and starts the clear sequence.
 */
using UnityEngine;
using System.Collections;

public class GameManager12 : BaseGameManager
{

	[SerializeField]
	private GameObject tutorial_start = null;

	GameObject buttonS;
	GameObject buttonA;
	GameObject buttonC;
	GameObject buttonQ;
	GameObject buttonY;
	GameObject buttonU;
	GameObject buttonB;
	GameObject buttonD;
	GameObject buttonO;
	GameObject books;
	GameObject memo;
	GameObject film;
	GameObject sketchBook;
	GameObject booksItem;
	TweenRotation leverObj;
	GameObject shatterObj;
	GameObject windowLeft;
	Collider2D bookRoomBox;

	/// <summary>
	/// Number of letter keys pressed since the last reset; TapOk compares it with 3 so that entries
	/// with extra letters are rejected.
	/// </summary>
	int alphaCount;

	/// <summary>
	/// One flag per letter key, set when that key is pressed; TapOk reads only the A, Q and O flags
	/// and clears all nine on a wrong entry.
	/// </summary>
	bool zSFlg = false;
	bool zAFlg = false;
	bool zCFlg = false;
	bool zQFlg = false;
	bool zYFlg = false;
	bool zUFlg = false;
	bool zBFlg = false;
	bool zDFlg = false;
	bool zOFlg = false;
	
	/// <summary>
	/// Guard so the film is shown only on the first qualifying window tap.
	/// </summary>
	bool filmGet = false;
	/// <summary>
	/// Guard so the memo is handed out only once.
	/// </summary>
	bool memoGet = false;

	[ContextMenu("Cache")]
	private void Cache()
	{
		base.Cache();
	}
	
	protected override IEnumerator Init()
	{
		GetStageGroup.SetLocation("工場");
		GetStageGroup.ActiveStage("地下研究室");

		// Nine keypad buttons; each is hidden after one press, so a letter can add to alphaCount
		// only once per attempt.
		buttonS = UpScreenGroup.GetUpObject ("Off01");
		buttonA = UpScreenGroup.GetUpObject ("Off02");
		buttonC = UpScreenGroup.GetUpObject ("Off03");
		buttonQ = UpScreenGroup.GetUpObject ("Off04");
		buttonY = UpScreenGroup.GetUpObject ("Off05");
		buttonU = UpScreenGroup.GetUpObject ("Off06");
		buttonB = UpScreenGroup.GetUpObject ("Off07");
		buttonD = UpScreenGroup.GetUpObject ("Off08");
		buttonO = UpScreenGroup.GetUpObject ("Off09");

		books = StageGroup.GetStageObject ("本");
		memo = UpScreenGroup.GetUpObject ("ItemBookBitweenMemo");
		film = StageGroup.GetStageObject ("フィルム");
		sketchBook = StageGroup.GetStageObject ("ItemSketchBook");
		booksItem = StageGroup.GetStageObject ("ItemBooksSt12");

		leverObj = StageGroup.GetStageObject ("レバー").GetComponent<TweenRotation>();
		shatterObj = StageGroup.GetStageObject ("シャッター");
		windowLeft = StageGroup.GetStageObject ("通常廊下_窓左");
		bookRoomBox = StageGroup.GetStageObject ("ItemBoxSt12").GetComponent<Collider2D>();

		buttonS.SetActive (true);
		buttonA.SetActive (true);
		buttonC.SetActive (true);
		buttonQ.SetActive (true);
		buttonY.SetActive (true);
		buttonU.SetActive (true);
		buttonB.SetActive (true);
		buttonD.SetActive (true);
		buttonO.SetActive (true);

		books.SetActive (false);
		memo.SetActive (true);
		film.SetActive (false);
		sketchBook.SetActive (true);
		// These colliders stay off here so the items cannot be tapped until EndShatterOpen turns
		// them back on; in this class that is the only place they are enabled.
		sketchBook.GetComponent<Collider2D>().enabled = false;
		booksItem.SetActive (true);
		booksItem.GetComponent<Collider2D>().enabled = false;
		bookRoomBox.enabled = false;

		yield return null;
	}
	
	protected override IEnumerator IFade()
	{
		// The toolbar and object taps stay locked through the fade and the opening text;
		// IEventStrat unlocks both once that text ends.
		GetUI.GetToolBar.IsToolBarInActive (ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;
		
		yield return StartCoroutine (base.IFade ());

		// Banner and icon calls run only when an AdManager instance exists.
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

		// The toolbar and both close buttons are disabled before the clear event starts, which
		// leaves no control for returning to the stage.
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
		// After the base view opens, queues the description text whose key matches the item's
		// name; any other name adds nothing.
		base.ItemUpScreen(itembox);
		if (itembox.ItemName == "item_st12_sketchbook") {
			AddToStartStageTextSend ("スケッチブック", 0.02f, false, true, null, null);
		}
		if (itembox.ItemName == "item_st12_book2") {
			AddToStartStageTextSend ("本束", 0.02f, false, true, null, null);
		}
		if (itembox.ItemName == "item_st12_memo") {
			AddToStartStageTextSend ("メモ", 0.02f, false, true, null, null);
		}
		if (itembox.ItemName == "item_st12_film") {
			AddToStartStageTextSend ("フィルム", 0.02f, false, true, null, null);
		}
	}

	public void TapLever()
	{
		// Plays the lever's rotation tween and the shutter's own tween together.
		leverObj.PlayForward ();
		shatterObj.GetComponent<Shatter> ().shatterObj.PlayForward ();
	}

	public void TapSketchBook()
	{
		// Grants the item, reopens its detail view, hides the stage object so it cannot be
		// collected again, and queues its text.
		GetItem.OnItemGet ("item_st12_sketchbook", "ItemSketchBook", true);
		GetUpScreen.SelectUpScreenClose ("ItemSketchBook");
		GetUpScreen.OnUpScreen ("ItemSketchBook", true);
		sketchBook.SetActive (false);
		AddToStartStageTextSend ("スケッチブック", 0.02f, false, true, null, null);
	}

	public void TapBooks()
	{
		GetItem.OnItemGet ("item_st12_book2", "ItemBooks", true);
		GetUpScreen.SelectUpScreenClose("ItemBooks");
		GetUpScreen.OnUpScreen("ItemBooks", true);
		booksItem.SetActive (false);
		AddToStartStageTextSend ("本束", 0.02f, false, true, null, null);
    }

	public void TapBooksInMemo()
	{
		// Unlike the sketchbook and books handlers, this one is guarded by memoGet, so repeated
		// taps do nothing after the first.
		if (memoGet == false) {
		GetItem.OnItemGet ("item_st12_memo", "ItemMemo", true);
		GetUpScreen.SelectUpScreenClose ("ItemMemo");
		GetUpScreen.OnUpScreen ("ItemMemo", true);
		memo.SetActive (false);
		AddToStartStageTextSend ("メモ", 0.02f, false, true, null, null);
		memoGet = true;
		}
	}

	public void TapNCorBook()
	{
		// Acts only when the session flag stored under the book bundle's item name is set; it then
		// consumes the item, shows the placed books, and records the placement flag that
		// TapNcorWindowLeft checks.
		if (Session.GetBoolean ("item_st12_book2", false) == true) {
			GetItem.ItemUsed (new string[] { "item_st12_book2" });
			books.SetActive (true);
			AddToStartStageTextSend ("入手後", 0.02f, false, true, null, null);

			Session.SetBoolean ("本を置いた", true);
		}
	}


	public void TapNcorWindowLeft()
	{
		// Before the books are placed, only a text plays; afterwards every tap shows the window as
		// open, but the film appears just once.
		if (Session.GetBoolean ("本を置いた", false) == true)
		{
			windowLeft.GetComponent<HallwayWindow> ().hallWindowOpen.SetActive (true);
			windowLeft.GetComponent<HallwayWindow> ().hallWindowClose.SetActive (false);

			if(filmGet == false)
			{
				film.SetActive(true);
				filmGet = true;
			}
		}
		else
		{
			AddToStartStageTextSend ("窓", 0.02f, false, true, null, null);
		}


	}

	public void TapFilm()
	{
		GetItem.OnItemGet("item_st12_film", "ItemFilm", true);
		GetUpScreen.SelectUpScreenClose("ItemFilm");
		GetUpScreen.OnUpScreen("ItemFilm", true);
		film.SetActive(false);
		AddToStartStageTextSend ("フィルム", 0.02f, false, true, null, null);
	}

	public void TapBox()
	{
		GetUpScreen.OnUpScreen ("ItemBox", true);
	}

	public void TapUpBox()
	{
		GetUpScreen.SelectUpScreenClose ("AlphaTenkey");
		GetUpScreen.OnUpScreen ("AlphaTenkey", true);
	}

	/// <summary>
	/// Each letter handler records its flag, hides its button and counts the press; the answer is
	/// checked only when TapOk runs.
	/// </summary>
	public void TenkeyS()
	{
		zSFlg = true;
		buttonS.SetActive (false);
		alphaCount += 1;
		AudioController.Play ("TenkeyInput");
	}
	public void TenkeyA()
	{
		zAFlg = true;
		buttonA.SetActive (false);
		alphaCount += 1;
		AudioController.Play ("TenkeyInput");
    }
	
	public void TenkeyC()
	{
		zCFlg = true;
		buttonC.SetActive (false);
		alphaCount += 1;
		AudioController.Play ("TenkeyInput");
	}
	
	public void TenkeyQ()
	{
		zQFlg = true;
		buttonQ.SetActive (false);
		alphaCount += 1;
		AudioController.Play ("TenkeyInput");
	}

	public void TenkeyY(){
		zYFlg = true;
		buttonY.SetActive (false);
		alphaCount += 1;
		AudioController.Play ("TenkeyInput");
	}
	
	public void TenkeyU()
	{
		zUFlg = true;
		buttonU.SetActive (false);
		alphaCount += 1;
		AudioController.Play ("TenkeyInput");
	}
	
	public void TenkeyB()
	{
		zBFlg = true;
		buttonB.SetActive (false);
		alphaCount += 1;
		AudioController.Play ("TenkeyInput");
	}
	
	public void TenkeyD()
	{
		zDFlg = true;
		buttonD.SetActive (false);
		alphaCount += 1;
		AudioController.Play ("TenkeyInput");
	}
	
	public void TenkeyO()
	{
		zOFlg = true;
		buttonO.SetActive (false);
		alphaCount += 1;
		AudioController.Play ("TenkeyInput");
	}

	public void TapOk()
	{
		AudioController.Play ("TenkeyInput");
		// Accepts exactly A, Q and O in any order: because each button can be pressed only once, a
		// count of 3 plus those three flags leaves no room for another letter. Pressing A, Q, S
		// gives a count of 3 but no O, and pressing A, Q, O, S gives a count of 4; both fall
		// through to the reset.
		if (alphaCount == 3 && zAFlg == true && zQFlg == true && zOFlg == true) {
			GetUpScreen.OnUpScreen ("ItemBox_Open", true);
			AudioController.Play ("BoxOpen");

			StartCoroutine (IStageClear ());
		} else {
			// A wrong entry clears every flag, brings all nine buttons back and zeroes the count,
			// so the next attempt starts empty.
			zSFlg = false;
			zAFlg = false;
			zCFlg = false;
			zQFlg = false;
			zYFlg = false;
			zUFlg = false;
			zBFlg = false;
			zDFlg = false;
			zOFlg = false;

			buttonS.SetActive (true);
			buttonA.SetActive (true);
			buttonC.SetActive (true);
			buttonQ.SetActive (true);
			buttonY.SetActive (true);
			buttonU.SetActive (true);
			buttonB.SetActive (true);
			buttonD.SetActive (true);
			buttonO.SetActive (true);

			alphaCount = 0;
		}
	}

	/// <summary>
	/// Enables the colliders that Init disabled, making the item box, sketchbook and books
	/// tappable.
	/// </summary>
	public void EndShatterOpen()
	{
		bookRoomBox.enabled = true;
		sketchBook.GetComponent<Collider2D>().enabled = true;
		booksItem.GetComponent<Collider2D>().enabled = true;
	}

}
