/*
 * Runs one escape-room stage in Unity. Init caches the stage and close-up objects by name and sets
 * their starting visibility, and IFade then plays the opening text. After that, the public Tap and
 * Doc methods answer player input. Progress is kept as named Session booleans that later handlers
 * test, such as fence removed, rope hung, handle taken or keypad opened. Several steps chain
 * through Invoke with a method name, so renaming PageUp, PageUp2, Page2, ReleaseBtn or TenkeyCheck
 * would quietly break them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameManager24 : BaseGameManager
{
	[SerializeField]
	GameObject tutorial_start;
	GameObject page1 = null;
	GameObject page2 = null;
	GameObject page3 = null;
	GameObject redButton = null;
	GameObject blueButton = null;
	GameObject fenceInside = null;
	GameObject entranceBook = null;
	GameObject frontLadder = null;
	GameObject entranceTenkey = null;
	GameObject itemRope = null;
	GameObject doorHundle = null;
	GameObject doorBack = null;
	TweenPosition artRight = null;
	GameObject bookPageUp = null;
	GameObject bookPageUp2 = null;
	GameObject collectionAlbum = null;
	UILabel leftNum = null;
	UILabel centerNum = null;
	UILabel rightNum = null;
	/// <summary>
	/// Page the close-up book shows next: 0 means closed; 1 to 3 mean that page is open. Page2
	/// cycles it.
	/// </summary>
	int bookPage = 0;

	/// <summary>
	/// Number of fence-button presses recorded in buttons; it resets to 0 only after a wrong
	/// five-press sequence.
	/// </summary>
	int buttonCount = 0;
	string[] buttons = new string[5];
	/// <summary>
	/// Keypad wheel digits, each 0 to 9 and wrapping from 9 back to 0.
	/// </summary>
	int leftCount = 0;
	int centerCount = 0;
	int rightCount = 0;

	[ContextMenu("Cache")]
	void Cache()
	{
		base.Cache();
	}

	/// <summary>
	/// Every handler reads these cached fields, so this must finish before any tap. Each lookup
	/// uses a name, and a missing object would fail when it is used.
	/// </summary>
	protected override IEnumerator Init()
	{
		GetStageGroup.SetLocation("工場_玄関");
		GetStageGroup.ActiveStage("玄関");
		page1 = UpScreenGroup.GetUpObject("ItemBookPage1");
		page2 = UpScreenGroup.GetUpObject("ItemBookPage2");
		page3 = UpScreenGroup.GetUpObject("ItemBookPage3");
		redButton = UpScreenGroup.GetUpObject("EntranceFenceLeftButtonSt24Off");
		blueButton = UpScreenGroup.GetUpObject("EntranceFenceRightButtonSt24Off");
		fenceInside = UpScreenGroup.GetUpObject("EntranceFenceSt24");
		entranceBook = StageGroup.GetStageObject("St24本");
		frontLadder = UpScreenGroup.GetUpObject("EntranceFenceRightLadderSt24");
		entranceTenkey = StageGroup.GetStageObject("玄関_テンキー");
		itemRope = UpScreenGroup.GetUpObject("EntranceArtRightRearRopeSt24");
		artRight = StageGroup.GetStageObject("玄関_絵画右").GetComponent<TweenPosition>();
		doorHundle = UpScreenGroup.GetUpObject("EntranceRightWallDoorHundleSt24");
		doorBack = UpScreenGroup.GetUpObject("EntranceRightWallDoorOpenSt24");
		bookPageUp = UpScreenGroup.GetUpObject("ItemBookPage2St24");
		bookPageUp2 = UpScreenGroup.GetUpObject("ItemBookPage2St24After");
		leftNum = UpScreenGroup.GetUpObject("LeftButton1").GetComponent<UILabel>();
		centerNum = UpScreenGroup.GetUpObject("CenterButton1").GetComponent<UILabel>();
		rightNum = UpScreenGroup.GetUpObject("RightButton1").GetComponent<UILabel>();
		collectionAlbum = UpScreenGroup.GetUpObject("CollectionAlbumObj");

		page1.SetActive(false);
		page2.SetActive(false);
		page3.SetActive(false);
		redButton.SetActive(true);
		blueButton.SetActive(true);
		fenceInside.SetActive(true);
		entranceBook.SetActive(false);
		frontLadder.SetActive(false);
		entranceTenkey.SetActive(false);
		itemRope.SetActive(true);
		doorHundle.SetActive(false);
		doorBack.SetActive(false);
		bookPageUp.SetActive(false);
		bookPageUp2.SetActive(false);
		collectionAlbum.SetActive(false);
		yield return null;
	}

	protected override IEnumerator IFade()
	{
		// The bottom toolbar is hidden and IsObjColl stays true from the start of the fade until
		// IEventStrat has finished the opening text.
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = true;
		yield return StartCoroutine(base.IFade());
		//広告
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}

		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.IconHide();
		}

		yield return StartCoroutine(IEventStrat());
	}

	IEnumerator IEventStrat()
	{
		yield return StartCoroutine(GetStageTextSend("ステージ開始イベント", 0.02f, true, true));
		GetUI.GetToolBar.IsToolBarActive(ToolBar.Type.Bottom);
		GetStageGroup.IsObjColl = false;
		yield return null;
	}

	/// <summary>
	/// The toolbar and both close buttons are turned off before the clear sequence starts, so the
	/// player can't leave during it.
	/// </summary>
	IEnumerator IStageClear()
	{
		yield return StartCoroutine(GetStageTextSend("ステージクリア", 0.02f, true, true));
		GetUI.GetToolBar.IsToolBarInActive(ToolBar.Type.Bottom);
		GetTextWindow.IsCloseButtonActive = false;
		GetUpScreen.IsCloseButton = false;
		GetStageClear.EventStart();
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
		if (itembox.ItemName == "item_st3_ruler")
		{
			AddToStartStageTextSend("定規", 0.02f);
		}
	}

	/// <summary>
	/// The book stays hidden once the flag set by TapBook is present, so it can be picked up only
	/// once.
	/// </summary>
	public void TapWallDoor()
	{
		WallDoor();
		if (Session.GetBoolean("本とった"))
		{
			entranceBook.SetActive(false);
		}
		else
		{
			entranceBook.SetActive(true);
		}
	}

	public void TapBook()
	{
		GetItem.OnItemGet("item_st20_book1", "ItemBookSt24");
		GetUpScreen.OnUpScreen("ItemBookSt24", true);
		entranceBook.SetActive(false);
		Session.SetBoolean("本とった", true);
	}

	/// <summary>
	/// The hint text plays only when the book is opened from closed. The 0.1 s Invoke delays then
	/// run PageUp, PageUp2 and Page2 in turn, which gives a short page-turn animation.
	/// </summary>
	public void TapUpBook()
	{
		if (bookPage == 0)
		{
			AddToStartStageTextSend("本＋絵タップ", 0.02f);
		}
		Invoke("PageUp", 0.1f);
	}

	public void PageUp()
	{
		bookPageUp.SetActive(true);
		AudioController.Play("TurnPaper");
		Invoke("PageUp2",  0.1f);
	}

	public void PageUp2()
	{
		bookPageUp.SetActive(false);
		bookPageUp2.SetActive(true);
		Invoke("Page2",  0.1f);
	}

	/// <summary>
	/// Each call moves one page forward. For example, bookPage 1 hides page1, shows page2 and
	/// becomes 2. At 3, page3 is hidden and bookPage returns to 0, which closes the book.
	/// </summary>
	public void Page2()
	{
		bookPageUp2.SetActive(false);
		switch (bookPage)
		{
			case 0: page1.SetActive(true); bookPage++; break;
			case 1: page1.SetActive(false); page2.SetActive(true); bookPage++; break;
			case 2: page2.SetActive(false); page3.SetActive(true); bookPage++; break;
			case 3: page3.SetActive(false); bookPage = 0; break;
		}
	}

	/// <summary>
	/// The first matching flag picks the view: rope hung first, then fence removed, otherwise the
	/// closed fence.
	/// </summary>
	public void TapEntranceCarpetLeft()
	{
		if (Session.GetBoolean("ロープかけた"))
		{
			GetUpScreen.OnUpScreen("EntranceFenceOpenLadderLeftSt24", true);
		}
		else if (Session.GetBoolean("柵取った") == true && Session.GetBoolean("ロープかけた") == false)
		{
			GetUpScreen.OnUpScreen("EntranceFenceOpenLeftSt24", true);
		}
		else
		{
			GetUpScreen.OnUpScreen("EntranceFenceLeftSt24", true);
		}
	}

	public void TapUpFenceLeft()
	{
		GetUpScreen.SelectUpScreenClose("EntranceFenceOpenFrontSt24");
		GetUpScreen.OnUpScreen("EntranceFenceOpenFrontSt24", true);
	}

	/// <summary>
	/// Needs both the ladder item and the removed fence to hang the ladder. Once the rope flag is
	/// set, a later tap gives the handle a single time, guarded by its own flag.
	/// </summary>
	public void TapUpFenceFront()
	{
		if (Session.GetBoolean("item_st24_ladder") && Session.GetBoolean("柵取った"))
		{
			GetItem.ItemUsed("item_st24_ladder");
			frontLadder.SetActive(true);
			AddToStartStageTextSend("柵取ったあとワイヤーハシゴ", 0.02f);
			Session.SetBoolean("ロープかけた", true);
		}
		else if (Session.GetBoolean("ロープかけた") == true && Session.GetBoolean("取手取った") == false)
		{
			GetItem.OnItemGet("item_st24_handle", "ItemHundleSt24");
			GetUpScreen.SelectUpScreenClose("ItemHundleSt24");
			GetUpScreen.OnUpScreen("ItemHundleSt24", true);
			AddToStartStageTextSend("取手", 0.02f);
			Session.SetBoolean("取手取った", true);
		}
	}

	/// <summary>
	/// The button hides itself and ReleaseBtn brings it back after 0.3 s. Presses are recorded only
	/// while the fence is still in place, and the fifth press triggers the check.
	/// </summary>
	public void TapUpFenceButtonRed()
	{
		redButton.SetActive(false);
		AudioController.Play("TenkeyInput");
		if (Session.GetBoolean("柵取った") == false)
		{
			if (buttonCount < 5)
			{
				buttons[buttonCount] = "赤";
				buttonCount++;
			}
			if (buttonCount == 5)
			{
				ButtonAnswer();
			}
		}
		Invoke("ReleaseBtn", 0.3f);
	}

	public void TapUpFenceButtonBlue()
	{
		blueButton.SetActive(false);
		AudioController.Play("TenkeyInput");
		if (Session.GetBoolean("柵取った") == false)
		{
			if (buttonCount < 5)
			{
				buttons[buttonCount] = "青";
				buttonCount++;
			}
			if (buttonCount == 5)
			{
				ButtonAnswer();
			}
		}
		Invoke("ReleaseBtn", 0.3f);
	}

	/// <summary>
	/// The only accepted order is red, blue, red, red, red. On a wrong order only buttonCount
	/// resets, so the next five presses overwrite the old entries.
	/// </summary>
	public void ButtonAnswer()
	{
		if (buttons[0] == "赤" && buttons[1] == "青" && buttons[2] == "赤" && buttons[3] == "赤" && buttons[4] == "赤")
		{
			GetItem.OnItemGet("item_st24_saku", "ItemFenceSt24");
			fenceInside.SetActive(false);
			Session.SetBoolean("柵取った", true);
			AddToStartStageTextSend("柵", 0.02f);
		}
		else
		{
			AddToStartCommonTextSend("テンキー入力間違い", 0.02f);
			buttonCount = 0;
		}
	}

	public void ReleaseBtn()
	{
		redButton.SetActive(true);
		blueButton.SetActive(true);
	}


	/// <summary>
	/// The first tap drops the painting with its tween and shows the keypad behind it. Later taps
	/// open the close-up instead.
	/// </summary>
	public void TapEntranceArtRight()
	{
		if (Session.GetBoolean("絵画外した"))
		{
			GetUpScreen.OnUpScreen("EntranceArtRightFrontSt24", true);
		}
		else
		{
			artRight.PlayForward();
			AudioController.Play("st19ArtFall");
			entranceTenkey.SetActive(true);
			Session.SetBoolean("絵画外した", true);
		}
	}

	public void TapWallDoorRight()
	{
		GetUpScreen.OnUpScreen("EntranceRightWallDoorSt24", true);
	}

	/// <summary>
	/// With the handle item held, the handle is fitted to the door. After that, a tap opens the
	/// door and starts the stage-clear coroutine.
	/// </summary>
	public void TapUpWallDoor()
	{
		if (Session.GetBoolean("item_st24_handle"))
		{
			GetItem.ItemUsed("item_st24_handle");
			doorHundle.SetActive(true);
			Session.SetBoolean("ハンドルはめた", true);
		}
		else if (Session.GetBoolean("ハンドルはめた"))
		{
			doorHundle.SetActive(false);
			doorBack.SetActive(true);
			StartCoroutine(IStageClear());
		}
	}

	public void TapUpArtRight()
	{
		GetUpScreen.SelectUpScreenClose("EntranceArtRightRearSt24");
		GetUpScreen.OnUpScreen("EntranceArtRightRearSt24", true);
	}

	public void TapRope()
	{
		GetItem.OnItemGet("item_st24_rope", "ItemRopeSt24");
		GetUpScreen.SelectUpScreenClose("ItemRopeSt24");
		GetUpScreen.OnUpScreen("ItemRopeSt24", true);
		itemRope.SetActive(false);
		AddToStartStageTextSend("ワイヤー", 0.02f);
	}

	/// <summary>
	/// DocRopeAndFence and DocFenceAndRope are mirror images that combine the fence and the rope
	/// into the ladder. Each checks for whichever item it was not started from.
	/// </summary>
	public void DocRopeAndFence()
	{
		if (Session.GetBoolean("item_st24_saku"))
		{
			GetItem.ItemUsed("item_st24_saku");
			GetItem.ItemUsed("item_st24_rope");
			GetItem.OnItemGet("item_st24_ladder", "ItemLadderSt24");
			GetUpScreen.SelectUpScreenClose("ItemLadderSt24");
			GetUpScreen.OnUpScreen("ItemLadderSt24", true);
			AddToStartStageTextSend("はしご", 0.02f);
		}
	}

	public void DocFenceAndRope()
	{
		if (Session.GetBoolean("item_st24_rope"))
		{
			GetItem.ItemUsed("item_st24_saku");
			GetItem.ItemUsed("item_st24_rope");
			GetItem.OnItemGet("item_st24_ladder", "ItemLadderSt24");
			GetUpScreen.SelectUpScreenClose("ItemLadderSt24");
			GetUpScreen.OnUpScreen("ItemLadderSt24", true);
			AddToStartStageTextSend("はしご", 0.02f);
		}
	}

	/// <summary>
	/// Until the keypad is solved, each opening resets all three wheels to 0 and updates their
	/// labels, so partial input is lost when the close-up closes.
	/// </summary>
	public void TapEntranceTenkey()
	{
		if (Session.GetBoolean("テンキーOPEN") == false)
		{
			GetUpScreen.OnUpScreen("EntranceTenkey24", true);
			leftCount = 0;
			centerCount = 0;
			rightCount = 0;
			leftNum.text = leftCount.ToString();
			centerNum.text = centerCount.ToString();
			rightNum.text = rightCount.ToString();
		}

		else
		{
			GetUpScreen.OnUpScreen("EntranceTenkeyOpenSt24", true);
			// The album marker is shown only while the PlayerPrefs key is absent, and TapAlbum
			// sets that key.
			if (PlayerPrefs.HasKey("コレクション_05") == false)
			{
				collectionAlbum.SetActive(true);
			}
		}
	}

	/// <summary>
	/// The check is scheduled only when this wheel reaches its target digit, here 1. The code is
	/// therefore tested whenever any wheel lands on its target, and it passes once all three match.
	/// </summary>
	public void TapTenkeyLeft()
	{
		AudioController.Play("TenkeyInput");
		if (leftCount != 9)
		{
			leftCount++;
			leftNum.text = leftCount.ToString();
			if (leftCount == 1)
			{
				Invoke("TenkeyCheck", 0.1f);
			}
		}
		else
		{
			leftCount = 0;
			leftNum.text = leftCount.ToString();
		}
	}

	public void TapTenkeyCenter()
	{
		AudioController.Play("TenkeyInput");
		if (centerCount != 9)
		{
			centerCount++;
			centerNum.text = centerCount.ToString();
			if (centerCount == 7)
			{
				Invoke("TenkeyCheck", 0.1f);
			}
		}
		else
		{
			centerCount = 0;
			centerNum.text = centerCount.ToString();
		}
	}

	public void TapTenkeyRight()
	{
		AudioController.Play("TenkeyInput");
		if (rightCount != 9)
		{
			rightCount++;
			rightNum.text = rightCount.ToString();
			if (rightCount == 6)
			{
				Invoke("TenkeyCheck", 0.1f);
			}
		}
		else
		{
			rightCount = 0;
			rightNum.text = rightCount.ToString();
		}
	}

	/// <summary>
	/// The solved keypad close-up replaces the current one, and the flag makes TapEntranceTenkey
	/// open the solved view from then on.
	/// </summary>
	public void TenkeyCheck()
	{
		if (leftCount == 1 && centerCount == 7 && rightCount == 6)
		{
			GetUpScreen.SelectUpScreenClose("EntranceTenkeyOpenSt24");
			GetUpScreen.OnUpScreen("EntranceTenkeyOpenSt24", true);
			Session.SetBoolean("テンキーOPEN", true);
			if (PlayerPrefs.HasKey("コレクション_05") == false)
			{
				collectionAlbum.SetActive(true);
			}
		}
	}

	/// <summary>
	/// PlayerPrefs keeps the key across sessions, so the album marker stays hidden in later plays
	/// too.
	/// </summary>
	public void TapAlbum()
	{
		GetUpScreen.SelectUpScreenClose("CollectionAlbum");
		GetUpScreen.OnUpScreen("CollectionAlbum", true);
		PlayerPrefs.SetInt("コレクション_05", 1);
		collectionAlbum.SetActive(false);
		AddToStartCommonTextSend("コレクションしおり", 0.02f);
	}

	public void TapWater()
	{
		base.TapWater();
	}
}
