// Stand-in for NGUI's UIWidget: a drawn UI element; holds its color and alpha (nothing is rendered).
using UnityEngine;

public class UIWidget : UIRect
{
    private Color mColor = Color.white;
    private float mAlpha = 1f;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = value; }
    }

    public virtual void MakePixelPerfect()
    {
    }
}
