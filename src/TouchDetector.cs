/*
 * Forwards each input to the TouchManager singleton: a press starts a touch and a release ends it.
 * An input flagged as both reports the start first, then the end.
 */
using UnityEngine;
using System;

public class TouchDetector : MonoBehaviour, IGestureDetector
{
    public void Enqueue(CustomInput currentInput)
    {
        if (currentInput.IsDown)
        {
            TouchManager.Instance.OnTouchStart(currentInput);
        }

        if (currentInput.IsUp)
        {
            TouchManager.Instance.OnTouchEnd(currentInput);
        }
    }
}

public class CustomInputEventArgs : EventArgs
{
    public CustomInputEventArgs(CustomInput input)
    {
        Input = input;
    }

    /// <summary>
    /// Set only by the constructor, so handlers always read the input the event was raised with.
    /// </summary>
    public CustomInput Input
    {
        get;
        private set;
    }
}
