// Stand-in for 2D Toolkit's tk2dCameraAnchor and tk2dBaseSprite.Anchor: the anchor holds the camera, offset and point it is
// given; nothing is positioned.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
    private Camera mCamera;
    private Vector2 mOffset;
    private tk2dBaseSprite.Anchor mPoint = tk2dBaseSprite.Anchor.MiddleCenter;

    public Camera AnchorCamera
    {
        get { return mCamera; }
        set { mCamera = value; }
    }

    public Vector2 AnchorOffsetPixels
    {
        get { return mOffset; }
        set { mOffset = value; }
    }

    public tk2dBaseSprite.Anchor AnchorPoint
    {
        get { return mPoint; }
        set { mPoint = value; }
    }

    public void ForceUpdateTransform()
    {
    }
}

public class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor
    {
        MiddleCenter,
    }
}
