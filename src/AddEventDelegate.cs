/*
 * Sits on an Animator's object. The stages register callbacks with AddEvent; the clip's animation event
 * calls OnAnimationEvent, which runs every registered callback in the order they were added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AddEventDelegate : MonoBehaviour
{
    private List<Action> events = new List<Action>();

    public void AddEvent(Action action)
    {
        events.Add(action);
    }

    /// <summary>
    /// Target of the animation event.
    /// </summary>
    public void OnAnimationEvent()
    {
        foreach (Action action in events.ToArray())
        {
            action();
        }
    }
}
