using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// タイトル画面マネージャー
/// </summary>
public class TitleManager : MonoBehaviour
{
	#region Serializable
	
	/// <summary>
	/// Opening
	/// </summary>
	[Serializable]
	private struct Opening
	{
		/// <summary>
		/// オープニングBody 例/Frame
		/// </summary>
		[SerializeField]
		public GameObject body;
		
		/// <summary>
		/// ページリスト 例/Page1,2,3….
		/// </summary>
		[SerializeField]
		public List<GameObject> pages;
		
		/// <summary>
		/// ボタンリスト 例/NextButton,Skipbutton…
		/// </summary>
		[SerializeField]
		public List<GameObject> buttons;
		
		/// <summary>
		/// 情報ラベルリスト 例/Next,NextToCloseLabel
		/// </summary>
		[SerializeField]
		public List<GameObject> closelabels;
	}
	#endregion
	
	#region SerializeField

	/// <summary>
	/// アクトパッケージ
	/// </summary>
	[SerializeField]
	private ActPackage actpackage;
	
	/// <summary>
	/// エスケープ関係バナー
	/// </summary>
	[SerializeField]
	private AdEscapeBaner escape;

	/// <summary>
	/// タイトルの外枠
	/// </summary>
	[SerializeField]
	private GameObject title_body;
	
	/// <summary>
	/// お知らせオブジェクト
	/// </summary>
	[SerializeField]
    private GameObject notification;
	
	/// <summary>
	/// オープニング
	/// </summary>
	[SerializeField]
	private Opening opening;
	
	#endregion
	
	#region Variable

	/// <summary>
	/// オープニングのページ数
	/// </summary>
	private int op_pagecount;
	
	#endregion
	
	#region Function UnityEngine

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		op_pagecount = 0;

        if(title_body.activeSelf)
		    title_body.SetActive(false);

        notification.SetActive(PlayerPrefs.GetInt("コレクション追加", 0) == 1);
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	IEnumerator Start()
	{
		AudioController.PlayMusic("Title");
		OpeningEnd();
		yield return null;
	}

    #endregion
	
	#region Function Base

	/// <summary>
	/// Openings the start.
	/// </summary>
	private void OpeningStart()
	{
		opening.pages[op_pagecount].SetActive(true);

		if (PlayerPrefs.GetInt("オープニング", 0) == 1)
		{
			opening.buttons[1].SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("オープニング", 1);
		}
	}

	/// <summary>
	/// Raises the page next event.
	/// </summary>
	public void OnPageNext()
	{
		AudioController.Play("MoveAndItemChoise");
		opening.buttons[0].SetActive(false);
		op_pagecount++;
		
		if (op_pagecount < opening.pages.Count)
		{
			opening.pages[op_pagecount - 1].SetActive(false);
			opening.pages[op_pagecount].SetActive(true);

			if (op_pagecount == opening.pages.Count - 1)
			{
				opening.closelabels[0].SetActive(false);
				opening.closelabels[1].SetActive(true);
			}
		}
		else
		{
			OpeningEnd();
		}		
	}
	
	/// <summary>
	/// Pages the tween finish.
	/// </summary>
	public void PageTweenFinish()
	{
		opening.buttons[0].SetActive(true);		
	}
	
	/// <summary>
	/// Raises the skip event.
	/// </summary>
	public void OnSkip()
	{
		AudioController.Play("MoveAndItemChoise");
		opening.buttons.ForEach(item => item.SetActive(false));
		StartCoroutine(IOpeningEnd());
	}

	/// <summary>
	/// Openings the end.
	/// </summary>
	public void OpeningEnd()
	{
		StartCoroutine(IOpeningEnd());		
	}
	
	/// <summary>
	/// Is the openingend.
	/// </summary>
	/// <returns>The openingend.</returns>
	private IEnumerator IOpeningEnd()
	{
		yield return StartCoroutine(Singleton<FadeManager>.Instance.TransFade(1f, delegate
		{
			opening.body.SetActive(false);
			title_body.SetActive(true);
		}, Color.white, 0f));
		
		if (actpackage.EnableDisplay())
		{
			actpackage.Display();
		}
		else if (Singleton<AdManager>.Instance != null)
		{
			Singleton<AdManager>.Instance.BannerShow("上段バナー");
			Singleton<AdManager>.Instance.BannerShow("下段バナー");
		}
	}
	
	/// <summary>
	/// Raises the act package close event.
	/// </summary>
	public void OnActPackageClose()
	{
		AudioController.Play("MoveAndItemChoise");
		actpackage.Close();
		escape.Show();
	}

	/// <summary>
	/// Raises the tap sound event.
	/// </summary>
	public void OnTapSound()
	{
		AudioController.Play("MoveAndItemChoise");
	}

	/// <summary>
	/// Raises the start event.
	/// </summary>
	public void OnStart()
	{
		escape.Hide();
		OnTapSound();
		Singleton<FadeManager>.Instance.NowLoadingLabel.SetActive(true);
		FadeManager.SetColor(Color.white);
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Opening", 0.25f));
	}
	
	/// <summary>
	/// Raises the select event.
	/// </summary>
	public void OnSelect()
	{
		escape.Hide();
		OnTapSound();
		FadeManager.SetColor(Color.white);
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly("StageSelect", 0.25f));
	}
	
	/// <summary>
	/// Raises the collection event.
	/// </summary>
	public void OnCollection()
	{
		PlayerPrefs.SetInt("コレクション追加", 0);
		escape.Hide();
		OnTapSound();
		FadeManager.SetColor(Color.white);
		StartCoroutine(Singleton<FadeManager>.Instance.Darkly("Collection", 0.25f));
	}
	
	/// <summary>
	/// Raises the review event.
	/// </summary>
	public void OnReview()
	{
		Application.OpenURL(PlayerPrefs.GetString("reviewurl"));
	}
    #endregion
}
