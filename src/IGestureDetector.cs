/*
 * A gesture detector: TouchManager hands it each frame's input.
 */
public interface IGestureDetector
{
    void Enqueue(CustomInput currentInput);
}
