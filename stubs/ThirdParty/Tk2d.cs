// Stand-in for 2D Toolkit's tk2dCameraAnchor and tk2dBaseSprite.Anchor: the anchor holds the camera, offset and point it is
// given; nothing is positioned.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
    public Camera AnchorCamera { get; set; }

    public Vector2 AnchorOffsetPixels { get; set; }

    public tk2dBaseSprite.Anchor AnchorPoint { get; set; }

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
