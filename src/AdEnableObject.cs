using UnityEngine;

/// <summary>
/// AD有効無効わけ
/// </summary>
public class AdEnableObject : MonoBehaviour
{
	#region Function UnityEngine

	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start()
	{
		if (AdManager.IsAd == false)
		{
			//Adなしの場合削除
			gameObject.SetActive(false);
		}
	}

	#endregion
}
