using UnityEngine;

/// <summary>
/// Act広告の確認画面
/// </summary>
public class ActAdConfirmation : MonoBehaviour
{
	#region SerializeField

	/// <summary>
	/// 背景
	/// </summary>
	[SerializeField]
	private UI2DSprite bg;
	
	#endregion

	#region Variable

	/// <summary>
	/// アクセスの有無
	/// </summary>
	private bool isopenurl;
	
	/// <summary>
	/// ベースゲームマネージャー
	/// </summary>
	private BaseGameManager manager;

	#endregion
	
	#region Property

	/// <summary>
	/// Gets a value indicating whether this instance is active.
	/// </summary>
	/// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
	public bool IsActive
	{
		get
		{
			return gameObject.activeSelf;
		}
		set
		{
			if (value == false)
			{
				isopenurl = false;
			}
			
			gameObject.SetActive(value);
		}
	}

	#endregion

	#region Function UnityEngine

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		manager = Singleton<BaseGameManager>.Instance;
	}

	#endregion

	#region Function Base
	
	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		if (Singleton<UIManager>.Instance != null)
		{
			bg.SetAnchor(Singleton<UIManager>.Instance.gameObject, 0, 0, 0, 0);
		}
	}

	/// <summary>
	/// Raises the yes event.
	/// </summary>
	public void OnYes()
	{
		if (isopenurl)
		{
			return;
		}
		
		isopenurl = true;
		
		AudioObject audioobj = AudioController.Play("MoveAndItemChoise");
		CoroutineCommon.CallWaitForSeconds(audioobj.clipLength, () => CommonWebView.OnOpenURL());
	}

	/// <summary>
	/// Close this instance.
	/// </summary>
	public void OnClose()
	{
		if (isopenurl)
		{
			return;
		}
		
		AudioController.Play("MoveAndItemChoise");
		
		CommonWebView.onimage = false;
		CommonWebView.Hide();
		
		if (manager != null)
		{
			manager.EscapeIconClose();
		}
		
		IsActive = false;
	}

	#endregion
}
