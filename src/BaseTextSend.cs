using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// テキスト送りスクリプト
/// </summary>
[Serializable]
public class BaseTextSend
{
	#region SerializeField

	/// <summary>
	/// テキストウィンドウ
	/// </summary>
	[SerializeField]
	protected GameObject textwindow;

	/// <summary>
	/// 送り文字
	/// </summary>
	[SerializeField]
	protected UILabel text_label;
	#endregion

	#region Variable

	/// <summary>
	/// キャッシュテキスト
	/// </summary>
    private string cache_text = string.Empty;

	#endregion

	#region Property

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="BaseTextSend"/> is active.
	/// </summary>
	/// <value><c>true</c> if is active; otherwise, <c>false</c>.</value>
	public bool IsActive
	{
		get
		{
			return textwindow.activeSelf;
		}
		set
		{
			textwindow.SetActive(value);
		}
	}
	
	/// <summary>
	/// テキストフォント
	/// </summary>
	/// <value>The text font.</value>
	public UIFont TextFont
	{
		set
		{
			text_label.bitmapFont = value;
		}
	}

	/// <summary>
	/// Gets or sets the text label.
	/// </summary>
	/// <value>The text label.</value>
	public string TextLabel
	{
		get
		{
			return text_label.text;
		}
		set
		{
			text_label.text = value;
		}
	}
	
	/// <summary>
	/// Gets a value indicating whether this instance is send stop.
	/// </summary>
	/// <value><c>true</c> if this instance is send stop; otherwise, <c>false</c>.</value>
	public bool IsSendStop
    {
		get;
		private set;
    }

	#endregion

	#region Function Base

	/// <summary>
	/// テキストセット
	/// </summary>
	/// <param name="textdata">テキスト</param>
	/// <param name="send">送ったテキストにするか</param>
	/// <param name="action">終了時呼ぶアクション</param>
	/// <param name="show_interval">始まる送り文字までの秒数</param>
	/// <param name="delete_interval">テキストが消えるまでの秒数</param>
	/// <param name="send_interval">１秒あたり文字出る数</param>
	/// <param name="active">テキストウィンドウの有無(トラフィックライト型のみ）</param>
	/// <returns>The text.</returns>
	public virtual IEnumerator SetText(string textdata, bool send, Action action, float show_interval, float delete_interval, float send_interval = 0.050f, bool active = false)
    {
		if (string.IsNullOrEmpty(textdata))
		{
			yield break;
		}

        cache_text = textdata;
		IsSendStop = false;

		if (textwindow.activeSelf == false)
		{
		    textwindow.SetActive(true);
		}

		yield return new WaitForSeconds(show_interval);

		var last = textdata[textdata.Length - 1].ToString();

        if (send)
        {
			text_label.text = string.Empty;
			//#1つ前の要素
			//1要素進むインターバル時間（秒）
            for (int i = 0; i < textdata.Length; i++)
            {
				//可読チェック
				if(IsSendStop)
				{
					IsSendStop = false;
					yield break;
				}

				var wait = textdata[i].ToString() == "$";
                if (wait)
                {
                    //不要な要素削除
                    textdata.Replace("$", string.Empty);
                    yield return new WaitForSeconds(1.0f);
                }
                else if (textdata[i].ToString() != "#")
                {
                    //表示要素追加
			        text_label.text += textdata[i];
                    yield return new WaitForSeconds(send_interval);
                }
            }
        }
        else
        {
            text_label.text = textdata;
        }

        if (last != "#")
        {
            //非表示要素
            yield return new WaitForSeconds(delete_interval);
        }
        else
        {
            yield return new WaitForSeconds(0.1f);
        }
        //テキストを非表示にする
        text_label.text = active == false ? string.Empty :text_label.text;

		if (textwindow.activeSelf)
        {
		    textwindow.SetActive(active);
        }

		if (action != null)
        {
		    action();
        }
		
		yield return null;
	}

	/// <summary>
	/// テキスト送りを飛ばし全テキストを表示する
	/// </summary>
	/// <param name="action">The action.</param>
	public void SetTextButton(Action action)
	{
		if (string.IsNullOrEmpty(cache_text))
		{
            return;
		}

		IsSendStop = true;

		text_label.text = cache_text.Replace("$", string.Empty).Replace("#", string.Empty);

		if (action != null)
		{
			action();
		}
	}

	#endregion
}
