// Stand-in for NGUI's UILabel and UIFont: the label holds the text it shows and its font.
using UnityEngine;

public class UILabel : UIWidget
{
    private string mText = "";
    private UIFont mFont;

    public string text
    {
        get { return mText; }
        set { mText = value; }
    }

    public UIFont bitmapFont
    {
        get { return mFont; }
        set { mFont = value; }
    }
}

public class UIFont : MonoBehaviour
{
}
