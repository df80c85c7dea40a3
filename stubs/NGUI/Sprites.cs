// Stand-in for NGUI's sprite widgets (UIBasicSprite, UISprite, UI2DSprite, UITexture): each holds the image it shows and its fill.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public float fillAmount { get; set; } = 1f;
}

public class UISprite : UIBasicSprite
{
    public string spriteName { get; set; }
}

public class UI2DSprite : UIBasicSprite
{
    public Sprite sprite2D { get; set; }
}

public class UITexture : UIBasicSprite
{
    public Texture mainTexture { get; set; }
}
