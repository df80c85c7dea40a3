/*
 * Holds references to the entrance keypad's unlocked and locked objects.
 */
using UnityEngine;

public class EntranceTenkey : MonoBehaviour
{
    public GameObject entranceTenkeyOpen; //入口のテンキロック解除
    public GameObject entranceTenkeyClose; //入口のテンキロック
}
