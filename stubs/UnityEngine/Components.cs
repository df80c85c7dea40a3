// Stand-in for the Unity engine's built-in components: renderers, 2D colliders, Animator, Animation, Camera, ParticleSystem.
// They hold the values the scripts set and read; nothing is drawn, simulated or animated.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
    }

    public class SpriteRenderer : Renderer
    {
        public Color color { get; set; } = Color.white;
    }

    /// <summary>A tap reaches its object only while it is enabled (the host checks it).</summary>
    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    /// <summary>Records the state it was told to play; half a second later the clip's animation event reaches the
    /// object's scripts as the message OnAnimationEvent (AddEventDelegate runs what the stage registered).</summary>
    public class Animator : Behaviour
    {
        public const float ClipLength = 0.5f;

        public string state { get; private set; }

        public void Play(string stateName)
        {
            state = stateName;
            GameObject go = gameObject;
            Engine.After(ClipLength, () => { if (go != null && go.activeInHierarchy) go.SendMessage("OnAnimationEvent"); });
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }
        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                return go != null ? go.GetComponent<Camera>() : null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; set; }
    }
}
