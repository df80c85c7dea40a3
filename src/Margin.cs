/*
 * Four serialisable float edge margins, editable in the Unity inspector.
 */
using UnityEngine;

/// <summary>
/// 余白
/// </summary>
[System.Serializable]
public class Margin
{
    public float left;
    public float top;
    public float right;
    public float bottom;
}
