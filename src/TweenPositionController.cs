/*
 * Holds the left and right TweenPosition pairs for the entrance and the washroom, assigned in the
 * Inspector, and exposes each pair through a read-only property for other scripts to play.
 */
using UnityEngine;
using System;

public class TweenPositionController : MonoBehaviour
{
    [Serializable]
    public class Entrance
    {
        public TweenPosition left, right;

    }
    [SerializeField] Entrance entrance;

    [Serializable]
    public class WashRoom
    {
        public TweenPosition left, right;
    }
    [SerializeField] WashRoom washRoom;

    public Entrance GetEntrance
    {
        get { return entrance; }
    }

    public WashRoom GetWashRoom
    {
        get { return washRoom; }
    }
}
