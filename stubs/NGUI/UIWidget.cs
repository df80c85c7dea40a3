// Stand-in for NGUI's UIWidget: a drawn UI element; holds its color and alpha (nothing is rendered).
using UnityEngine;

public class UIWidget : UIRect
{
    public Color color { get; set; } = Color.white;

    public float alpha { get; set; } = 1f;

    public virtual void MakePixelPerfect()
    {
    }
}
