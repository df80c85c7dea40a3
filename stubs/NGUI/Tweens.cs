// Stand-in for NGUI's tweens (TweenPosition, TweenAlpha, TweenRotation, TweenScale, TweenWidth, TweenHeight, TweenColor):
// each moves its value from `from` to `to` as UITweener's factor runs and applies it to its target.
using UnityEngine;

// Moves transform.localPosition.
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f)
    {
        transform.localPosition = Lerp(from, to, f);
    }
}

// Fades the alpha of a widget on the same object, if there is one.
public class TweenAlpha : UITweener
{
    public float from = 0f;
    public float to = 1f;
    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            mValue = value;
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null) widget.alpha = value;
        }
    }

    protected override void OnUpdate(float f)
    {
        value = Mathf.Lerp(from, to, f);
    }
}

// Turns transform.localRotation through the Euler angles from..to.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float f)
    {
        transform.localRotation = Quaternion.Euler(Lerp(from, to, f));
    }
}

// Scales transform.localScale.
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float f)
    {
        transform.localScale = Lerp(from, to, f);
    }
}

// Holds the width it would give a widget.
public class TweenWidth : UITweener
{
    public int from = 100;
    public int to = 100;
    public int value = 100;

    protected override void OnUpdate(float f)
    {
        value = (int)System.Math.Round(Mathf.Lerp(from, to, f));
    }
}

// Holds the height it would give a widget.
public class TweenHeight : UITweener
{
    public int from = 100;
    public int to = 100;
    public int value = 100;

    protected override void OnUpdate(float f)
    {
        value = (int)System.Math.Round(Mathf.Lerp(from, to, f));
    }
}

// Holds the color it would give a widget.
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;
    public Color value = Color.white;

    protected override void OnUpdate(float f)
    {
        value = new Color(Mathf.Lerp(from.r, to.r, f), Mathf.Lerp(from.g, to.g, f), Mathf.Lerp(from.b, to.b, f),
            Mathf.Lerp(from.a, to.a, f));
    }
}
