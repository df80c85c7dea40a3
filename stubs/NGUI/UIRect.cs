// Stand-in for NGUI's UIRect: the base of NGUI's widgets; gives the cached object and transform. Nothing is anchored.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public GameObject cachedGameObject
    {
        get { return gameObject; }
    }

    public Transform cachedTransform
    {
        get { return transform; }
    }

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
    }
}
