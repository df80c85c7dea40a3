/*
 * Lights one of two decoration sprites for a right or wrong answer, then restores the original
 * sprite names 0.25 seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DecoAnswer : MonoBehaviour
{
	[SerializeField]
	List<UISprite> decos;

	List<string> deco_names = new List<string>();

    // Use this for initialization
    void Start ()
	{
		// The original names are captured once here, so every later reset restores these.
		deco_names = decos.Select(item => item.spriteName).ToList();
		Init();
	}

	public void Init()
	{
		for (int i = 0; i < decos.Count; i++)
		{
			decos[i].spriteName = deco_names[i];
		}
	}

	public void Play(bool isanswer)
	{
		Init();
		this.StopCoroutine("IWait");

		// A right answer lights index 1 (_off becomes _on) and dims index 0; a wrong answer does
		// the reverse.
		int on = isanswer ? 1 : 0;
		int off = isanswer ? 0 : 1;

		decos[on].spriteName = deco_names[on].Replace("_off","_on");
		decos[off].spriteName = deco_names[off].Replace("_on", "_off");

		this.StartCoroutine("IWait");
	}

	IEnumerator IWait()
	{
		yield return new WaitForSeconds(0.25f);

		Init();
	}
}
