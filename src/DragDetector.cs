/*
 * Passes each input that is a drag on to TouchManager.OnDrag and ignores all others.
 */
using UnityEngine;

public class DragDetector : MonoBehaviour, IGestureDetector
{
    public void Enqueue(CustomInput currentInput)
    {
        if (currentInput.IsDrag)
        {
            TouchManager.Instance.OnDrag(currentInput);
        }
    }
}
