/*
 * Helpers for NGUI widgets.
 */
using UnityEngine;

public static class NGUIExtention
{
    public static void SetColor(this UIWidget widget, Color color)
    {
        widget.color = color;
    }
}
