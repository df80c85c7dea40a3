/*
 * Under the GameManager object. An effect laid over a room's background: SetPoint gives it the background
 * sprite and the effect moves to it.
 */
using UnityEngine;

public class BackGroundEffect : MonoBehaviour
{
    private SpriteRenderer point;

    public void SetPoint(SpriteRenderer point)
    {
        this.point = point;
        transform.position = point.transform.position;
    }
}
