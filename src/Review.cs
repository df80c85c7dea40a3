using UnityEngine;

/// <summary>
/// レビュー案内
/// </summary>
public class Review : MonoBehaviour 
{
	#region SerializeField
	
	/// <summary>
	/// オブジェクト
	/// </summary>
	[SerializeField]
	private GameObject obj;
	#endregion

	#region Variable

	/// <summary>
	/// レビューを行うURL
	/// </summary>
	private string url;
	#endregion
	
	#region Function UnityEngine
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start () 
	{
		url = PlayerPrefs.GetString("reviewurl");
	}

	#endregion

	#region Function Base
	
	/// <summary>
	/// Raises the review event.
	/// </summary>
	public void OnReview()
	{
		PlayerPrefs.SetInt("レビュー", 1);
		Application.OpenURL(url);
		
		obj.SetActive(false);
	}

	/// <summary>
	/// Raises the later review event.
	/// </summary>
	public void OnLaterReview()
	{
		obj.SetActive(false);
	}

	#endregion
}
