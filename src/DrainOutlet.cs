/*
 * Exposes two position tweens, left and right, set in the inspector.
 */
using UnityEngine;

/// <summary>
/// DrainOutlet
/// </summary>
public class DrainOutlet : MonoBehaviour
{
	#region PublicProperty
	public  TweenPosition DrainOutletLeft;
	public  TweenPosition DrainOutletRight;
	#endregion
}
