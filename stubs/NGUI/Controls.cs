// Stand-in for NGUI's controls (UIWidgetContainer, UIButtonColor, UIButton, UIInput, UIGrid): they hold the values set on them.
// Taps are delivered by the host, not by these classes.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}

public class UIButtonColor : UIWidgetContainer
{
    public Color hover = Color.white;
    public Color pressed = Color.white;
    private Color mDefaultColor = Color.white;

    public Color defaultColor
    {
        get { return mDefaultColor; }
        set { mDefaultColor = value; }
    }
}

public class UIButton : UIButtonColor
{
}

public class UIInput : MonoBehaviour
{
    private string mValue = "";

    public string value
    {
        get { return mValue; }
        set { mValue = value; }
    }
}

public class UIGrid : UIWidgetContainer
{
}
