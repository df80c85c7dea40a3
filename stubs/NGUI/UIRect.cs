// Stand-in for NGUI's UIRect: the base of NGUI's widgets; gives the cached object and transform and keeps an anchor.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    private GameObject anchorTarget;
    private int anchorLeft, anchorBottom, anchorRight, anchorTop;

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
        anchorTarget = go;
        anchorLeft = left;
        anchorBottom = bottom;
        anchorRight = right;
        anchorTop = top;
    }
}
