using UnityEngine;

/// <summary>
/// カメラ機能オブジェクト
/// </summary>
public class CameraObj : MonoBehaviour
{
	#region SerializeField

	/// <summary>
	/// オブジェクト自体
	/// </summary>
	[SerializeField]
	private GameObject obj;

	/// <summary>
	/// スクリーンショット読み込み先
	/// </summary>
	[SerializeField]
	private UI2DSprite screenshot;
	#endregion

	#region Variable

	/// <summary>
	/// サイズの大きさ
	/// </summary>
	private int size = 480;
	#endregion

	#region Property
	
	/// <summary>
	/// Gets or sets a value indicating whether this instance is active.
	/// </summary>
	/// <value><c>true</c> if this instance is active; otherwise, <c>false</c>.</value>
	public bool IsActive
	{
		get
		{
			return obj.activeSelf;
		}
		set
		{
			obj.SetActive(value);
		}
	}
	
	/// <summary>
	/// Gets the get screen shot.
	/// </summary>
	/// <value>The get screen shot.</value>
	public UI2DSprite GetScreenShot
	{
		get
		{
			return screenshot;
		}
	}
	
	#endregion

	#region Function UnityEngine
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake()
	{
		if(IsActive)
            IsActive = false;
	}

	#endregion

	#region Function Base
	
	/// <summary>
	/// Raises the screen shot event.
	/// </summary>
	public void OnScreenShot()
    {
        StartCoroutine(ScreenShot.ITakeScreenShot(() =>
        {
            IsActive = true;

            var scrtex = ScreenShot.LoadScreenShot(size) as Texture2D;

            var screebunbai = (int)((float)size / (float)Mathf.Max(Screen.width, Screen.height) * Screen.width);

            Sprite sprt = Sprite.Create(scrtex, new Rect(0, 0, screebunbai, size-100), Vector2.zero, 100);
            sprt.texture.filterMode = FilterMode.Point;
            sprt.texture.Apply();
            GetScreenShot.sprite2D = sprt;
            GetScreenShot.MakePixelPerfect();
        }, size));
    }

	/// <summary>
	/// Raises the close event.
	/// </summary>
	public void OnClose()
	{
		IsActive = false;
	}

	/// <summary>
	/// Raises the clip board copy event.
	/// </summary>
	public void OnClipBoardCopy()
	{
		ClipBoardHelper.ClipBoard = "テスト1";
	}

	#endregion
}
