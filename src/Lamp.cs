/*
 * Holds a reference to the lamp's light object and has no behaviour of its own.
 */
using UnityEngine;

/// <summary>
/// 電球のオン
/// </summary>
public class Lamp : MonoBehaviour
{
	public GameObject lampObj; //ライト

}
