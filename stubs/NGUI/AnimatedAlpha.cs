// Stand-in for NGUI's AnimatedAlpha: holds an alpha and passes it each frame to a widget on the same object.
using UnityEngine;

public class AnimatedAlpha : MonoBehaviour
{
    public float alpha = 1f;

    protected void Update()
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = alpha;
    }
}
