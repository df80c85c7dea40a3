/*
 * Slides a window between two stored local positions and plays a sound. points[1] is where it
 * rests when IsClose is true and points[0] otherwise, so points needs at least two entries. Init
 * fixes the starting state and aims the tween away from it; OpenToClose then toggles IsClose and
 * plays the tween forward or back.
 */
using UnityEngine;
using System.Collections.Generic;

public class TweenWindow : MonoBehaviour
{
    public enum State
    {
        Open, Close,
    }

    [SerializeField] TweenPosition tweenpos;

    [SerializeField] List<Vector3> points;

    public bool IsClose { get; private set; }

    Transform cache_transform;
    public Transform WindowTransform
    {
        get { if (cache_transform == null) cache_transform = tweenpos.transform; return cache_transform; }
    }

    State state;

    public void Init(State _state)
    {
        state = _state;
        // Example: Init(Close) places the window at points[1] and sets the tween from points[1] to
        // points[0], so playing it forward opens the window.
        IsClose = state == State.Close ? true : false;
        WindowTransform.localPosition = points[IsClose ? 1 : 0];
        tweenpos.from = points[IsClose ? 1 : 0];
        tweenpos.to = points[IsClose ? 0 : 1];
    }

    public void OpenToClose()
    {
        IsClose = !IsClose;
        // Both sounds are stopped first so a quick repeat does not overlap them.
        AudioController.Stop("窓開ける");
        AudioController.Stop("窓しめる");
        
        switch (state)
        {
            case State.Close: 
                AudioController.Play(IsClose ? "窓しめる" : "窓開ける");
                // Forward leaves the Init state and reverse returns to it, so the direction is
                // forward whenever IsClose now differs from that state.
                tweenpos.Play(!IsClose);
                break;
            case State.Open:
                AudioController.Play(IsClose ? "窓しめる" : "窓開ける");
                tweenpos.Play(IsClose);
                break;
        }

    }

    public void RePosition()
    {
        AudioController.Stop("窓開ける", 0.1f);
        AudioController.Stop("窓しめる", 0.1f);
        // Stops the tween and snaps the window to the rest position for IsClose, ending any
        // half-played slide.
        tweenpos.enabled = false;
        WindowTransform.localPosition = points[IsClose ? 1 : 0];
    }

    public void SetOnFinished(EventDelegate.Callback callback)
    {
        tweenpos.SetOnFinished(callback);
    }
}
