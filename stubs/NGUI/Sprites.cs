// Stand-in for NGUI's sprite widgets (UIBasicSprite, UISprite, UI2DSprite, UITexture): each holds the image it shows and its fill.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    private float mFillAmount = 1f;

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = value; }
    }
}

public class UISprite : UIBasicSprite
{
    private string mSpriteName;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UI2DSprite : UIBasicSprite
{
    private Sprite mSprite;

    public Sprite sprite2D
    {
        get { return mSprite; }
        set { mSprite = value; }
    }
}

public class UITexture : UIBasicSprite
{
    private Texture mTexture;

    public Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }
}
