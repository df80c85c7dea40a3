using System;
using UnityEngine;

/// <summary>
/// NGUIのボタン情報
/// </summary>
public class NGUIButtons : MonoBehaviour 
{
	#region Serialize
	/// <summary>
	/// ボタン
	/// </summary>
	[SerializeField]
	private UIButton button;
	
	/// <summary>
	/// ボタン上に表示するテキスト
	/// </summary>
	[SerializeField]
	private UILabel label;
	
	#endregion
	
	#region Function Base
	/// <summary>
	/// 色を指定する
	/// </summary>
	/// <param name="color">Color.</param>
	/// <param name="mode">Mode.</param>
	public void SetColor(Color color, ColorMode mode = ColorMode.Nomal)
	{
		if (button != null)
		{
			button.defaultColor = color;
			
			if (mode.HasFlag(ColorMode.Hover))
			{
				button.hover = color;
			}
			
			if (mode.HasFlag(ColorMode.Pressed))
			{
				button.pressed = color;
			}
		}

		if (label != null)
		{
			label.color = color;
		}
	}
	
	[Flags]
	public enum ColorMode
	{
		/// <summary>
		/// すべて
		/// </summary>
		All = 7,

		/// <summary>
		/// 通常
		/// </summary>
		Nomal = 1,
		
		/// <summary>
		/// ホヴァ
		/// </summary>
		Hover = 2,
		
		/// <summary>
		/// クリック時
		/// </summary>
		Pressed = 4
	}
	#endregion
}
