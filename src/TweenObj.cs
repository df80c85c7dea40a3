/*
 * Attaches to an object but does nothing, since its Start method is empty.
 */
using UnityEngine;

public class TweenObj : MonoBehaviour
{
    void Start()
    {
    }
}
