/*
 * Extension methods on engine and NGUI components: switch a component's object on or off, set a sprite's
 * alpha, and switch a widget's collider. Also declares the ExtensionMethods namespace that GameManager10/11 import.
 */
using UnityEngine;

public static class ComponentExtensions
{
    public static void SetActive(this Component component, bool value)
    {
        component.gameObject.SetActive(value);
    }

    public static void SetColor(this SpriteRenderer renderer, float alpha)
    {
        Color color = renderer.color;
        color.a = alpha;
        renderer.color = color;
    }

    public static void ColliderOn(this UIWidget widget)
    {
        widget.GetComponent<Collider2D>().enabled = true;
    }

    public static void ColliderOff(this UIWidget widget)
    {
        widget.GetComponent<Collider2D>().enabled = false;
    }
}

namespace ExtensionMethods
{
    internal static class Namespace
    {
    }
}
