// Stand-in for NGUI's UITweener: the base of the tweens. While enabled it moves a factor between 0 and 1 on the frames
// (after `delay`, over `duration` seconds, forward or reverse), lets the subclass apply it, and at the end disables
// itself and calls its onFinished callbacks. The factor passes through animationCurve when one is set.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float delay;
    public float duration = 1f;
    public AnimationCurve animationCurve;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float factor;
    private bool forward = true;
    private bool playStarted;
    private float delayLeft;

    public float tweenFactor
    {
        get { return factor; }
    }

    protected void Update()
    {
        if (!playStarted)
        {
            playStarted = true;
            delayLeft = delay;
        }
        if (delayLeft > 0f)
        {
            delayLeft -= Time.deltaTime;
            return;
        }

        float step = duration > 0f ? Time.deltaTime / duration : 1f;
        factor += forward ? step : -step;
        bool finished = forward ? factor >= 1f : factor <= 0f;
        if (finished) factor = forward ? 1f : 0f;
        Sample();

        if (finished)
        {
            enabled = false;
            // A callback may replace the list or play this tween again, so run a copy.
            List<EventDelegate> calls = new List<EventDelegate>(onFinished);
            foreach (EventDelegate call in calls)
            {
                call.Execute();
            }
        }
    }

    private void Sample()
    {
        OnUpdate(animationCurve != null ? animationCurve.Evaluate(factor) : factor);
    }

    // Applies the value for factor f (0 = from, 1 = to).
    protected abstract void OnUpdate(float f);

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    public void Play(bool forward)
    {
        this.forward = forward;
        playStarted = false;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        playStarted = false;
        factor = forward ? 0f : 1f;
        Sample();
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished = new List<EventDelegate>();
        onFinished.Add(new EventDelegate(del));
    }

    protected static Vector3 Lerp(Vector3 a, Vector3 b, float f)
    {
        return a + (b - a) * f;
    }
}
