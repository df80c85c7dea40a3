// The host's part of the engine: taps as NGUI delivers them, the finger for flicks, virtual time, and the screen as text.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

namespace Player
{
    public static class Host
    {
        /// <summary>Starts the program at a scene: the kept objects and the scene are built, and the first frame runs.</summary>
        public static void Start(string scene)
        {
            SceneRegistry.Register();
            Engine.LoadScene(scene);
            Engine.Frame();
        }

        /// <summary>The active object of that name that a tap can reach, or null.</summary>
        public static GameObject Find(string name)
        {
            var found = Engine.Roots().SelectMany(r => r.GetComponentsInChildren<Transform>(false))
                .Select(t => t.gameObject).Where(g => g.name == name).ToList();
            return found.FirstOrDefault(Tappable) ?? found.FirstOrDefault();
        }

        static bool Tappable(GameObject go)
        {
            Collider2D collider = go.GetComponent<Collider2D>();
            return collider == null || collider.enabled;
        }

        /// <summary>Sends METHOD to the object, as NGUI does for a tapped collider or a button message; then one frame runs.</summary>
        public static string Tap(string name, string method = "OnClick")
        {
            GameObject go = Find(name);
            string said = null;
            if (go == null) said = "no active object " + name;
            else if (!Tappable(go)) said = name + " does not react (its collider is off)";
            else
            {
                bool any = false;
                foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>())
                    any |= Engine.Call(m, method);
                if (!any) said = name + " has no " + method;
            }
            Engine.Frame();
            return said;
        }

        /// <summary>A finger pressed mid-screen, moved 120 pixels that way over a few frames and lifted.</summary>
        public static void Flick(string direction)
        {
            Vector3 start = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            Vector3 step;
            switch (direction)
            {
                case "up": step = new Vector3(0, 40, 0); break;
                case "down": step = new Vector3(0, -40, 0); break;
                case "left": step = new Vector3(-40, 0, 0); break;
                case "right": step = new Vector3(40, 0, 0); break;
                default: throw new ArgumentException("flick up|down|left|right");
            }
            Input.SetMouse(true, start);
            Engine.Frame();
            for (int i = 1; i <= 3; i++)
            {
                Input.SetMouse(true, start + step * i);
                Engine.Frame();
            }
            Input.SetMouse(false, start + step * 3);
            Engine.Frame();
        }

        public static void Wait(float seconds) { Engine.Run(seconds); }

        /// <summary>The scene's name and its active objects as an indented tree, with label text and sprite names.</summary>
        public static string Show()
        {
            var sb = new StringBuilder();
            sb.AppendLine("scene " + Application.loadedLevelName);
            foreach (GameObject root in Engine.Roots().Where(r => r.activeSelf)) Describe(root, 1, sb);
            return sb.ToString();
        }

        static void Describe(GameObject go, int depth, StringBuilder sb)
        {
            sb.Append(' ', depth * 2).Append(go.name);
            foreach (Component c in go.GetComponents<Component>())
            {
                string text = Property(c, "text");
                if (!string.IsNullOrEmpty(text)) sb.Append(" \"").Append(text.Replace("\n", "\\n")).Append('"');
                string sprite = Property(c, "spriteName");
                if (!string.IsNullOrEmpty(sprite)) sb.Append(" [").Append(sprite).Append(']');
            }
            sb.AppendLine();
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf) Describe(child.gameObject, depth + 1, sb);
        }

        static string Property(Component c, string name)
        {
            if (c is Transform) return null;
            PropertyInfo p = c.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            return p != null && p.PropertyType == typeof(string) && p.GetIndexParameters().Length == 0 ? p.GetValue(c) as string : null;
        }
    }
}
