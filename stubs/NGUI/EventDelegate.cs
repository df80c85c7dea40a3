// Stand-in for NGUI's EventDelegate: wraps one callback that a tween calls when it finishes.
public class EventDelegate
{
    public delegate void Callback();

    private Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public void Execute()
    {
        if (mCallback != null) mCallback();
    }
}
