using UnityEngine;

/// <summary>
/// テキストウィンドウ
/// </summary>
[System.Serializable]
public class GUITextWindow
{
	#region SerializeField

	[SerializeField]
	private Animation anima;
	
	/// <summary>
	/// しゃべるテキスト
	/// </summary>
	[SerializeField]
	private UILabel send_label;
	#endregion

	#region Property

	/// <summary>
	/// Gets or sets the send label text.
	/// </summary>
	/// <value>The send label text.</value>
	public string SendLabel
	{
		get
		{
			return send_label.text;
		}
		set
		{
			send_label.text = value;
			
			if (!string.IsNullOrEmpty(send_label.text) && !anima.isPlaying)
			{
				anima.Play();
			}
		}
	}

	#endregion
}
