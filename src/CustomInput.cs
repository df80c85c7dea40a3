/*
 * One frame of the finger: pressed this frame, released this frame, or held down (a drag), and where it is
 * on the screen.
 */
using UnityEngine;

public class CustomInput
{
    public CustomInput(bool isdown, bool isup, bool isdrag, Vector3 position)
    {
        IsDown = isdown;
        IsUp = isup;
        IsDrag = isdrag;
        Position = position;
    }

    public bool IsDown { get; private set; }

    public bool IsUp { get; private set; }

    public bool IsDrag { get; private set; }

    public Vector3 Position { get; private set; }
}
