/*
 * Holds two Inspector-assigned object references and has no behaviour of its own.
 */
using UnityEngine;

public class Wall : MonoBehaviour
{
    public GameObject wallOn;

    public GameObject wallOff;

}
