using UnityEngine;

public class ArrowSwitch : MonoBehaviour
{
	/// <summary>
	/// ArrowShow
	/// </summary>
	public void ArrowShow()
	{
		gameObject.SetActive(true);
	}

	/// <summary>
	/// ArrowHide
	/// </summary>
	public void ArrowHide()
	{
		gameObject.SetActive(false);
	}
}
