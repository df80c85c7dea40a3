// Stand-in for NGUI's UILabel and UIFont: the label holds the text it shows and its font.
using UnityEngine;

public class UILabel : UIWidget
{
    public string text { get; set; } = "";

    public UIFont bitmapFont { get; set; }
}

public class UIFont : MonoBehaviour
{
}
