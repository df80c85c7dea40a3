/*
 * The direction of a flick, from where the finger went down to where it was lifted.
 */
using System;

public class FlickEventArgs : EventArgs
{
    public enum Direction4
    {
        Up,
        Down,
        Left,
        Right,
    }

    public FlickEventArgs(Direction4 direction)
    {
        Direction = direction;
    }

    public Direction4 Direction { get; private set; }
}
