/*
 * Init gives shatterObj's tween a 3 second duration after a 0.5 second delay and leaves
 * shatterObjOpen unchanged.
 */
using UnityEngine;

public class Shatter : MonoBehaviour
{
	public TweenPosition shatterObj;
	public TweenPosition shatterObjOpen;

	public void Init()
	{
		shatterObj.duration = 3f;
		shatterObj.delay = 0.5f;
	}
}
