using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Hintを表示する
/// </summary>
[RequireComponent(typeof(WebViewObject))]
public class HintWebView : MonoBehaviour
{
	#region SerializeField

	/// <summary>
	/// フレーム
	/// </summary>
	[SerializeField]
	private GameObject frame;

	/// <summary>
	/// 拡大縮小表示
	/// </summary>
	[SerializeField]
	private bool isanswer = true;
	#endregion
	
	#region Variable

	/// <summary>
	/// 表示時デリゲート
	/// </summary>
	public Func<IEnumerator> show_delegate;

	/// <summary>
	/// 非表示時デリゲート
	/// </summary>
	public Func<IEnumerator> hide_delegate;

	/// <summary>
	/// WebView
	/// </summary>
	private WebViewObject webviewobj;

	/// <summary>
	/// 初期化処理
	/// </summary>
	private bool isinit;

	/// <summary>
	/// uGUIエスケープアイコンからの上距離
	/// </summary>
	private int top;
	#endregion
	
	#region Property
	
	/// <summary>
	/// Gets a value indicating whether this instance is visibility.
	/// </summary>
	/// <value><c>true</c> if this instance is visibility; otherwise, <c>false</c>.</value>
	public bool IsVisibility
	{
		get
		{
			return IsView;
		}
		set
		{
			IsView = value;

			if (webviewobj != null)
            {
				webviewobj.SetVisibility(value);
            }
			else
			{
				IsView = false;
			}

			if (frame != null)
			{
				frame.SetActive(IsView);
			}
		}
	}

	/// <summary>
	/// WebViewが表示中か？
	/// </summary>
	/// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
	public static bool IsView { get; private set; }

	#endregion

	#region Function UnityEngine
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		webviewobj = gameObject.GetComponent<WebViewObject>();

		if (webviewobj != null)
		{
			webviewobj.Init(msg =>
			{
				Debug.Log(string.Format("CallFromJS[{0}]", msg));
			});
		}

		if (frame != null)
		{
			frame.SetActive(false);
		}
	}

	/// <summary>
    /// Start this instance.
    /// </summary>
    private void Start()
	{
		//uGUIのエスケープアイコンの位置に合わせる
		var cam = GameObject.FindGameObjectWithTag("UICamera").GetComponent<Camera>();
		var pos = cam.WorldToScreenPoint(transform.position);
        top = Mathf.CeilToInt(Screen.height - pos.y);
	}
	#endregion
	
	#region Function Base
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	/// <param name="id">stageId</param>
	public void Init(int id)
	{
		if (webviewobj != null && !isinit)
        {
			try
			{
                var baseurl = PublicMethod.StringBuild(new object[]
                {
					ServerExamination.BaseURL,
					"hint.php",
					"?os=",
					"android",
                    "&stage=",
                    id,
					"&adenable=",
					AdManager.IsAd ? "adon" : "adoff",
					"&answer=",
					isanswer ? "on" : "off",
				});
                
				webviewobj.LoadURLWithData(baseurl);

				try
				{
					isinit = true;
					webviewobj.SetMargins(0, top, 0, 0);
				}
				catch (Exception)
				{
                    //もしものとき
				}
			}
			catch (Exception)
			{
                //もしものとき
			}
        }
	}

	/// <summary>
	/// Raises the show event.
	/// </summary>
	public void Show()
	{
		IsVisibility = true;
		
		if (show_delegate != null)
		{
			StartCoroutine(IShowEventStart());
		}
	}

	/// <summary>
	/// Is the show event start.
	/// </summary>
	/// <returns>The show event start.</returns>
	private IEnumerator IShowEventStart()
	{
		yield return StartCoroutine(show_delegate());
	}
	
	/// <summary>
	/// Raises the hide event.
	/// </summary>
	public void Hide()
	{
		StartCoroutine(IHideEventStart());
	}

	/// <summary>
	/// Is the hide event start.
	/// </summary>
	/// <returns>The hide event start.</returns>
	private IEnumerator IHideEventStart()
	{
		if (hide_delegate != null)
		{
			yield return StartCoroutine(hide_delegate());
		}

		IsVisibility = false;
	}

	#endregion
}
