using UnityEngine;
using System;

/// <summary>
/// テキスト情報
/// </summary>
[Serializable]
public class TextContents
{
	#region SerializeField

	/// <summary>
	/// 名前欄
	/// </summary>
	[SerializeField]
	private string 名前欄;
	
	/// <summary>
	/// テキスト
	/// </summary>
	[TextArea(1,5)]	
	[SerializeField]
	private string 内容;
	
	#endregion

	#region Constructor
	
	/// <summary>
	/// Initializes a new instance of the <see cref="TextContents"/> class.
	/// </summary>
	public TextContents()
	{
	}
	
	/// <summary>
	/// Initializes a new instance of the <see cref="TextContents"/> class.
	/// </summary>
	/// <param name="name">名前</param>
	/// <param name="contents">テキスト</param>
	public TextContents(string name, string contents)
	{
		名前欄 = name;
		内容 = contents;
	}
	
	#endregion

	/// <summary>
	/// Set the name and contents.
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="contents">Contents.</param>
	public void Set(string name, string contents)
	{
		名前欄 = name;
		内容 = contents;
	}

	#region Proeprty

	/// <summary>
	/// Gets the name.
	/// </summary>
	/// <value>The name.</value>
	public string Name
	{
		get
		{
			return 名前欄;
		}
	}
	
	/// <summary>
	/// Gets the contents.
	/// </summary>
	/// <value>The contents.</value>
	public string Contents
	{
		get
		{
			return 内容;
		}
	}

	#endregion
}
