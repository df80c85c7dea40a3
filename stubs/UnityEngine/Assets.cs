// Stand-in for the Unity engine's assets: ScriptableObject, TextAsset, Texture, Texture2D, Sprite, AnimationCurve.
// Nothing is drawn: a texture is a blank image of its size.
namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        internal void Enable()
        {
            System.Reflection.MethodInfo m = Engine.FindMethod(GetType(), "OnEnable");
            m?.Invoke(this, null);
        }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public FilterMode filterMode { get; set; }
        public virtual int width { get; protected set; }
        public virtual int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
        public void Apply() { }
        /// <summary>
        /// Copies nothing here; Unity reads the screen's pixels into the texture.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return new Sprite { texture = texture, name = texture?.name };
        }
    }

    public class AnimationCurve
    {
        /// <summary>
        /// Returns the time unchanged here; Unity evaluates the curve's keys at it.
        /// </summary>
        public float Evaluate(float time) { return time; }
    }
}
