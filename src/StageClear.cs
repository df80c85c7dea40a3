/*
 * Drives the stage-clear screen. EventStart records the clear in PlayerPrefs, shows the panel and
 * plays the first button and background fades. When clearanima is on, the joint panel appears as
 * soon as the background reaches 0.4 alpha; otherwise OnClear plays a third tween to full alpha,
 * and its end shows that panel. Awake must read the fade durations and the animation switch before
 * ClearAnimationInit builds the tweens. A Session flag shared by OnClear and the tween callbacks
 * blocks repeated clear presses. The other handlers play a sound, hide the rectangle ad when an
 * AdManager exists, and fade to another scene or open a URL.
 */
using UnityEngine;
using System.Collections.Generic;

public class StageClear : Singleton<StageClear>
{
	/// <summary>
	/// ここからはシリアライズ
	/// ここからはシリアライズ
	/// </summary>
	[SerializeField]
	private ClearObj clearobj;

	[SerializeField]
	private GameObject
		bgcoll;
	
	[SerializeField]
	private List<GameObject>
		snsicons;
	[SerializeField]
	private GameObject
		jointobj;
	
	// ステージ数
	[SerializeField]
	private StageNumber
		stagenumber;
	
	// コミック画像
	[SerializeField]
	private Comic
		comic;

	[SerializeField]
	private GameObject
		notice;
	/*
	 * ここまでシリアライズ
	 * ここまでシリアライズ
	 * 
	 */
	
	
	public bool IsClearButton
	{
		get
		{
			return clearobj.button.cachedGameObject.activeSelf;
		}
		set
		{
			clearobj.button.cachedGameObject.SetActive(value);
		}
	}
	public bool IsActive
	{
		get
		{
			return clearobj.obj.activeSelf;
		}
		set
		{
			clearobj.obj.SetActive(value);
		}
	}
	public bool IsJointActive
	{
		get
		{
			return jointobj.activeSelf;
		}
		set
		{
			jointobj.SetActive(value);

			// クリアときボタンと矛盾が起きないように両方を見る
			IsClearButton = !value;

			// Showing the joint panel hides the banner, and hiding it leaves the banner as it is.
			if (Singleton<AdManager>.Instance != null)
			{
				if (value == true)
				{
					Singleton<AdManager>.Instance.BannerHide(string.Empty);
				}
			}
		}
	}
	
	void Awake()
	{
		// A stored value such as "0.5,2" gives a random duration between 0.5 and 2, and the
		// default "1,1.5" gives one between 1 and 1.5. A part that fails to parse counts as 0.
		string[] timeSplit = PlayerPrefs.GetString("fadetime", "1,1.5").Split(',');
		float min = 0.0f, max = 0.0f;
		float.TryParse(timeSplit[0], out min);
		float.TryParse(timeSplit[1], out max);
		fadetime = Random.Range(min, max);

		timeSplit = PlayerPrefs.GetString("firstfadetime", "1,1.5").Split(',');
		min = 0.0f; max = 0.0f;
		float.TryParse(timeSplit[0], out min);
		float.TryParse(timeSplit[1], out max);
		firstfadetime = Random.Range(min, max);

		// Only the exact string "on" turns on the shorter sequence, in which the joint panel
		// follows the first fades directly.
		clearanima = PlayerPrefs.GetString("clearanima", "off") == "on";

		// Hiding the joint panel through its setter also turns the clear button's GameObject back
		// on.
		if (IsActive == true) IsActive = false;
		if (IsJointActive == true) IsJointActive = false;
	
		// Must run after the durations above are read, because the tweens copy them into their
		// duration fields.
		ClearAnimationInit();
	}
	
	// クリア
	public void EventStart(System.Action action = null)
	{
		if (!AdManager.IsAd)
		{
			// The notice is shown only when the stored int equals 1; while AdManager.IsAd is true
			// it is left untouched.
			notice.SetActive(PlayerPrefs.GetInt("コレクション追加", 0) == 1);
		}

		Singleton<StageGroup>.Instance.IsObjColl = true;

		ActTransmission.PostData actdata = new ActTransmission.PostData("clearstage", SceneManager.NowSceneID + 1);
		StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, actdata));

		AudioController.Play("MoveAndItemChoise");

		if (action != null)
			action();
		
		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.IconHide();
		}

		// With NowSceneID 0, clearnumber is 1: stage 2 is marked unlocked, stage 1 is marked
		// cleared, and "1" is shown as the stage number.
		int clearnumber = SceneManager.NowSceneID + 1;
		string key = PublicMethod.StringBuild("ステージ", (clearnumber + 1), "_解放");
		PlayerPrefs.SetInt(key, 1);
		string clear_key = PublicMethod.StringBuild("ステージ", clearnumber, "_クリア");
		PlayerPrefs.SetInt(clear_key, 1);

		stagenumber.SetNumber(clearnumber.ToString());
		
		IsActive = true;
		bgcoll.SetActive(true);
		// Plays only tween 0 (button) and tween 1 (first background step); tween 2 is left for
		// OnClear.
		for (int i = 0; i < 2; ++i)
		{
			clearfade[i].enabled = true;
			clearfade[i].PlayForward();
		}
	}
	
	#region ボタンアニメーション
	/// <summary>
	/// Index 0 fades the button, and indices 1 and 2 both fade the background in two steps. The
	/// rest of the class depends on these positions.
	/// </summary>
	private List<TweenAlpha> clearfade = new List<TweenAlpha>();
	private bool clearanima;
	private float
		firstfadetime,
		fadetime;

	private void ClearAnimationInit()
	{
		clearfade.Add(clearobj.button.cachedGameObject.AddComponent<TweenAlpha>());
		for (int i = 0; i < 2; ++i)
		{
			clearfade.Add(clearobj.bg.AddComponent<TweenAlpha>());
		}

		// All tweens start disabled so that nothing plays before EventStart enables them.
		for (int i = 0; i < clearfade.Count; ++i)
		{
			clearfade[i].enabled = false;
		}

		// The button stays invisible and unclickable until its fade to full alpha finishes and the
		// callback re-enables the collider.
		clearobj.bg.GetComponent<UI2DSprite>().alpha = 0.0f;
		clearobj.button.alpha = 0.0f;
		clearobj.button.GetComponent<Collider2D>().enabled = false;
		
		clearfade[0].from = 0.0f;
		clearfade[0].to = 1.0f;
		clearfade[0].duration = firstfadetime;
		clearfade[0].SetOnFinished(() =>
		{
			clearobj.button.GetComponent<Collider2D>().enabled = true;
		});
		
		clearfade[1].from = 0.0f;
		clearfade[1].to = 0.4f;
		clearfade[1].duration = firstfadetime;

		
		// Both branches show the joint panel, reset the clear-button session flag and request the
		// rectangle ad. They differ only in which tween's end triggers this.
		if (clearanima == true)
		{
			clearfade[1].SetOnFinished(() =>
			{
				IsJointActive = true;
				Session.SetBoolean("クリアボタン", false);
				if (Singleton<AdManager>.Instance != null)
				{
					Singleton<AdManager>.Instance.RectangleShow("クリア時レクタングル");
				}
			});
		}
		else
		{
			// Starts where tween 1 stops (0.4), so the background continues to full alpha without
			// a jump.
			clearfade[2].from = clearfade[1].to;
			clearfade[2].to = 1.0f; 
			clearfade[2].duration = fadetime;
			clearfade[2].SetOnFinished(() =>
			{
				IsJointActive = true;
				Session.SetBoolean("クリアボタン", false);
				if (Singleton<AdManager>.Instance != null)
				{
					Singleton<AdManager>.Instance.RectangleShow("クリア時レクタングル");
				}
			});
		}
	}
	#endregion
	
	#region ステージセレクト
	public void OnStageSelect()
	{
		AudioController.Play("MoveAndItemChoise");

		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.RectangleHide();
		}

		FadeManager.SetColor(Color.white);
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly("StageSelect", 0.25f));
	}
	#endregion
	
	#region マニプラ
	public void OnMoreApp()
	{
		if (Singleton<AdManager>.Instance != null)
		{
			AudioController.Play("MoveAndItemChoise");
			Singleton<AdManager>.Instance.MoreAppShow();
		}
	}
	#endregion
	
	#region シェア
	public void OnShare()
	{
		AudioController.Play("MoveAndItemChoise");
	}
	
	public void OnShareClose()
	{
		AudioController.Play("MoveAndItemChoise");
	}
	#endregion
	
	#region 不具合報告
	public void OnReport()
	{
		// IsExclusion is set before the app is left through OpenURL; OnReview and OnLineStamp do
		// the same.
		AdManager.IsExclusion = true;
		AudioController.Play("MoveAndItemChoise");
		
		// The subject built below is escaped before it is appended to the mailto link.
		string address = "support@escape-lab.example";
		//件名
		string subject = PublicMethod.MyEscapeURL("android" + " " + "1.0.6" + " " + "脱出研究所" + "：不具合報告");
		
		string url = "mailto:" + address + "?subject=" + subject;
		
		Application.OpenURL(url);
    }
	#endregion
	#region クリアボタン
	public void OnClear()
	{
		AudioController.Play("MoveAndItemChoise");
		// The flag stays true from the first press until the joint panel appears, so repeated taps
		// only play the sound.
		if(Session.GetBoolean("クリアボタン",false) == true)
		{
			return;
		}
		Session.SetBoolean("クリアボタン",true);
		clearfade[2].enabled = true;
		clearfade[2].PlayForward();
	}
	#endregion
	
	#region ホームボタン
	public void OnHome()
	{
		AudioController.Play("MoveAndItemChoise");

		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.RectangleHide();
		}

		FadeManager.SetColor(Color.white);
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Title", 0.25f));
	}
	#endregion
	
	#region リトライボタン
	public void OnRetry()
	{
		AudioController.Play("MoveAndItemChoise");

		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.RectangleHide();
		}

		FadeManager.SetColor(Color.white);
		// Reloads the current stage by fading to the scene's own name.
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly(SceneManager.NowSceneName, 0.25f));
	}
	#endregion
	
	#region 次へボタン
	public void OnNext()
	{
		AudioController.Play("MoveAndItemChoise");

		if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.RectangleHide();
		}
		
		NextScene();
	}
	
	private void NextScene()
	{
		// Fades to whatever scene SceneManager reports as next. OnNext and OnComic both go through
		// here, but only OnNext hides the rectangle ad first.
		string nextScene = SceneManager.NextSceneName;
		
		FadeManager.SetColor(Color.white);
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly(nextScene, 0.25f));
	}
	#endregion

	#region レビューするボタン
	public void OnReview()
	{
		AdManager.IsExclusion = true;
		//レビューページへ

		Application.OpenURL(PlayerPrefs.GetString("reviewurl"));
    }
	#endregion

	#region 宣伝ボタン
	/// <summary>
	/// ラインストアの宣伝
	/// << 携帯から >>
	/// http://line.me/S/sticker/10167/rv
	/// --
	/// << パソコンから>>
	/// http://line.me/S/sticker/10167
	/// -- 
	/// << 携帯・パソコン共通 >>
	/// http://line.naver.jp/S/sticker/10167
	/// </summary>
	public void OnLineStamp()
	{
		// Logs the visit to the server, then opens a page under the server base URL. The query
		// carries the stored hash, or "none" when no hash is saved.
		ActTransmission.PostData actdata = new ActTransmission.PostData("linestore", 1);
		StartCoroutine(ActTransmission.DataTransmission.LogToServer(false, actdata));
		AdManager.IsExclusion = true;

		string mode = string.Empty;
		mode = "appli";

		string url = PublicMethod.StringBuild(ServerExamination.BaseURL, "webview/linestamp/linestamp.php");
		url = PublicMethod.StringBuild(url, "?aid=", "10167", "&os=", "android", "&hash=", PlayerPrefs.GetString("hash", "none"), "&viewtype=inline", "&mode=", mode);
		Application.OpenURL(url);
	}
	#endregion

	#region ステージ１の成果物
	public void OnComic()
	{
		AudioController.Play("MoveAndItemChoise");
		NextScene();
	}
	#endregion

	[System.Serializable]
	public struct StageNumber
	{
		public UISprite sprite;
		public UILabel label;

		/// <summary>
		/// The sprite wins when both are assigned, and the label is used only when no sprite is
		/// set. With neither assigned, nothing changes.
		/// </summary>
		public void SetNumber(string number)
		{
			if (sprite != null)
			{
				sprite.spriteName = number;
			}
			else if (label != null)
			{
				label.text = number;
			}
		}
	}

	[System.Serializable]
	public struct ClearObj
	{
		public GameObject obj;
		public GameObject bg;
		public UI2DSprite button;
	}

	[System.Serializable]
	private struct Comic
	{
		public GameObject body;
		public List<GameObject> pages;
	}
}
