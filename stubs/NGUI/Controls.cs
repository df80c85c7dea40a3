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
    public Color defaultColor { get; set; } = Color.white;
}

public class UIButton : UIButtonColor
{
}

public class UIInput : MonoBehaviour
{
    public string value { get; set; } = "";
}

public class UIGrid : UIWidgetContainer
{
}
