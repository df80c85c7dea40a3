using UnityEngine;

/// <summary>
/// ヒントで表示する矢印の指す位置を変えスクリプト
/// </summary>
public class HintArrow : MonoBehaviour
{
	#region SerializeField

	/// <summary>
	/// ヒント時、操作していいエリアを示す天の子に持たせる矢印オブジェクト
	/// </summary>
	[SerializeField]
	private Transform hintarrow;
	
	/// <summary>
	/// ヒント時、操作していいエリア
	/// </summary>
	[SerializeField]
	private Transform[] hintarrow_point;
	
	#endregion
	
	#region Variable

	/// <summary>
	/// 上の配列の指定用
	/// </summary>
	private int count;

	/// <summary>
	/// 最大値
	/// </summary>
	private int maxpoint;
	
    /// <summary>
    /// ヒントキャッシュ用GameObject
    /// </summary>
    private GameObject cachegameobj;

	#endregion
	
	#region Property
	
	/// <summary>
	/// Gets the arrow sprite.
	/// </summary>
	/// <value>The arrow sprite.</value>
	public UISprite ArrowSprite
	{
		get;
		private set;
	}
	
	/// <summary>
	/// Gets or sets a value indicating whether this instance is arrow active.
	/// </summary>
	/// <value><c>true</c> if this instance is arrow active; otherwise, <c>false</c>.</value>
	public bool IsArrowActive
	{
		get
		{
			return cachegameobj.activeSelf;
		}
		set
		{
			cachegameobj.SetActive(value);
		}
	}
	#endregion
	
    #region Function UnityEngine

    /// <summary>
    /// Awake this instance.
    /// </summary>
    private void Awake()
    {
        cachegameobj = hintarrow.gameObject;
		
        IsArrowActive = false;

        ArrowSprite = hintarrow.GetComponent<UISprite>();
		
		//配列の長さ
		maxpoint = hintarrow_point.Length - 1;
    }

    /// <summary>
    /// Start this instance.
    /// </summary>
	private void Start()
    {
    }

    #endregion
	
	#region Function Base

	/// <summary>
	/// 配列に入っているアイテム番号を変える
	/// </summary>
	public System.Collections.IEnumerator SetPoint()
	{
		if (count <= maxpoint)
		{
			SetPoint(count);
			count++;
		}
		yield return null;
	}
	
	/// <summary>
	/// IDを指定し矢印の指す方向を変える
	/// </summary>
	/// <param name="pointid">Pointid.</param>
	public void SetPoint(int pointid)
	{
		if (pointid <= maxpoint)
		{
			IsArrowActive = true;
			hintarrow.parent = hintarrow_point[pointid];
			hintarrow.localPosition = Vector3.zero;
			hintarrow.localRotation = Quaternion.identity;
		}
	}
    
    /// <summary>
    /// 矢印のアクティブ状態を変える
    /// </summary>
    public System.Collections.IEnumerator IHintArrowInActive()
    {
        yield return null;
        IsArrowActive = false;
    }

    #endregion
}
