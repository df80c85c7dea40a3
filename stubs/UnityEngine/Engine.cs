// The engine stand-in's own loop (not a Unity API): the object list, frames on virtual time, the lifecycle messages,
// coroutines, Invoke, deferred Destroy and scene loading. The host (Player/) fills Scenes and drives Frame/Run.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The screen output: scene loads, opened URLs, shown ads.</summary>
        public static TextWriter Output = Console.Out;
        /// <summary>Scene builders by scene name; Application.LoadLevel asks them.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>Errors logged with Debug.LogError or thrown by a script, as the console would show them.</summary>
        public static readonly List<string> Errors = new List<string>();
        /// <summary>
        /// Every frame advances virtual time by this fixed step, so Time.deltaTime never varies
        /// here, unlike Unity, where it follows the real length of each frame.
        /// </summary>
        public const float FrameStep = 1f / 30f;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool building;
        static string pendingScene;
        internal static int frame;

        static readonly List<(float At, Action Action)> timers = new List<(float At, Action Action)>();

        class Invocation { public MonoBehaviour Owner; public string Method; public float At; }

        /// <summary>Runs an engine-side action after that much virtual time (clip events and the like).</summary>
        public static void After(float seconds, Action action) { timers.Add((Time.time + seconds, action)); }

        public static void Print(string line) { Output.WriteLine(line); }

        /// <summary>Lets the web requests already started finish (each ends by its time-out at the latest).</summary>
        public static void FinishRequests()
        {
            System.Threading.Tasks.Task.WaitAll(WWW.started.ToArray());
            WWW.started.Clear();
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static List<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

        /// <summary>The live root objects, in creation order.</summary>
        public static List<GameObject> Roots() { return Live().Where(g => g.transform.parent == null).ToList(); }

        // ---------------------------------------------------------------- lifecycle

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(x => x.Name == name).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message by name, as Unity does; a coroutine message is started. Returns false when there is none.</summary>
        public static bool Call(MonoBehaviour target, string name, params object[] args)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] call = ps.Select((p, i) => i < args.Length ? args[i] : p.HasDefaultValue ? p.DefaultValue : null).ToArray();
            try
            {
                object result = m.Invoke(target, call);
                // Any message that returns an IEnumerator is started as a coroutine here, Update
                // included, whereas Unity refuses to run Update as a coroutine and logs an error.
                if (result is IEnumerator routine) StartCoroutine(target, routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(target.GetType().Name + "." + name + ": " + e.InnerException);
            }
            return true;
        }

        static void Awaken(MonoBehaviour m)
        {
            if (m.awoken) return;
            m.awoken = true;
            Call(m, "Awake");
        }

        static void Enable(MonoBehaviour m)
        {
            if (m.enabledCalled || !m.enabled || m.destroyed) return;
            m.enabledCalled = true;
            Call(m, "OnEnable");
        }

        static void Disable(MonoBehaviour m)
        {
            if (!m.enabledCalled) return;
            m.enabledCalled = false;
            Call(m, "OnDisable");
        }

        internal static void ComponentAdded(Component c)
        {
            if (building || !(c is MonoBehaviour m) || !c.gameObject.activeInHierarchy) return;
            Awaken(m);
            Enable(m);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (building || !(b is MonoBehaviour m) || !b.gameObject.activeInHierarchy) return;
            Awaken(m);
            if (m.enabled) Enable(m); else Disable(m);
        }

        internal static void HierarchyChanged(GameObject go, bool before)
        {
            if (building || go.destroyed || before == go.activeInHierarchy) return;
            Activate(go, go.activeInHierarchy);
        }

        static void Activate(GameObject go, bool on)
        {
            if (!go.activeSelf) return;
            foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (on) { Awaken(m); Enable(m); }
                else { Disable(m); StopCoroutines(m, c => true); }
            }
            foreach (Transform child in go.transform.children.ToList()) Activate(child.gameObject, on);
        }

        // ---------------------------------------------------------------- frames

        /// <summary>Runs one frame: time, Start, Update, Invoke, coroutines, destroys, then a pending scene load.</summary>
        public static void Frame()
        {
            frame++;
            Time.Advance(FrameStep);
            List<MonoBehaviour> running = Live().Where(g => g.activeInHierarchy)
                .SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in running)
            {
                if (m.started || !m.enabled || m.destroyed || !m.gameObject.activeInHierarchy) continue;
                m.started = true;
                Call(m, "Start");
            }
            foreach (MonoBehaviour m in running)
                if (m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Call(m, "Update");
            foreach (Invocation i in invokes.Where(i => i.At <= Time.time + 0.0001f).ToList())
            {
                invokes.Remove(i);
                if (!i.Owner.destroyed) Call(i.Owner, i.Method);
            }
            foreach (var t in timers.Where(t => t.At <= Time.time + 0.0001f).ToList())
            {
                timers.Remove(t);
                t.Action();
            }
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.Ready()) c.Step();
            coroutines.RemoveAll(c => c.done);
            FlushDestroy();
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
        }

        /// <summary>Runs frames for that much virtual time.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - 0.0001f) Frame();
        }

        // ---------------------------------------------------------------- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            if (routine == null) return null;
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(owner, routine, methodName);
            coroutines.Add(c);
            c.Step();
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (Coroutine c in coroutines.Where(c => c.Owner == (object)owner && which(c)).ToList()) c.done = true;
        }

        internal static void Invoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Invocation { Owner = owner, Method = method, At = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.Owner == (object)owner && (method == null || i.Method == method));
        }

        // ---------------------------------------------------------------- destroy

        internal static void QueueDestroy(Object obj) { destroyQueue.Add(obj); }

        static void FlushDestroy()
        {
            List<Object> queue = destroyQueue.ToList();
            destroyQueue.Clear();
            foreach (Object o in queue)
            {
                if (o is GameObject go) DestroyNow(go);
                else if (o is Component c && !c.destroyed) DestroyComponent(c);
            }
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour m)
            {
                Disable(m);
                StopCoroutines(m, x => true);
                CancelInvoke(m, null);
                if (m.awoken) Call(m, "OnDestroy");
            }
            c.destroyed = true;
            c.gameObject.components.Remove(c);
        }

        static void DestroyNow(GameObject go)
        {
            if (go.destroyed) return;
            if (go.activeInHierarchy) Activate(go, false);
            MarkDestroyed(go);
            go.transform.parent?.children.Remove(go.transform);
        }

        static void MarkDestroyed(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToList()) MarkDestroyed(child.gameObject);
            foreach (Component c in go.components.ToList())
            {
                if (c is MonoBehaviour m)
                {
                    StopCoroutines(m, x => true);
                    CancelInvoke(m, null);
                    if (m.awoken) Call(m, "OnDestroy");
                }
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        // ---------------------------------------------------------------- scenes

        public static string LoadedScene { get; private set; }

        internal static void RequestLoad(string scene) { pendingScene = scene; }

        /// <summary>Loads a scene now: destroys what is not kept, builds the new one with its builder, then wakes it.</summary>
        public static void LoadScene(string scene)
        {
            if (!Scenes.TryGetValue(scene, out Action build))
            {
                Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            foreach (GameObject go in Roots().Where(g => !g.IsPersistent())) DestroyNow(go);
            objects.RemoveAll(g => g.destroyed);
            LoadedScene = scene;
            Time.LevelLoaded();
            Print("scene: " + scene);
            Build(build);
        }

        /// <summary>Creates objects without waking them, then wakes every new active object as a scene load does.</summary>
        public static void Build(Action build)
        {
            int first = objects.Count;
            building = true;
            try { build(); }
            finally { building = false; }
            foreach (GameObject go in objects.Skip(first).Where(g => g.transform.parent == null || objects.IndexOf(g.transform.parent.gameObject) < first).ToList())
                if (go.activeInHierarchy) Activate(go, true);
        }

        /// <summary>Ends everything, kept objects included, and resets time: a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Roots()) DestroyNow(go);
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            timers.Clear();
            destroyQueue.Clear();
            Errors.Clear();
            pendingScene = null;
            LoadedScene = null;
            Time.Reset();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Routine;
        internal readonly string MethodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        int waitFrame;
        float resumeAt;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Owner = owner;
            Routine = routine;
            MethodName = methodName;
            stack.Push(routine);
        }

        internal bool Ready()
        {
            if (Owner.destroyed || !Owner.gameObject.activeInHierarchy) { done = true; return false; }
            switch (waiting)
            {
                case WaitForSeconds w: return Time.time >= resumeAt - 0.0001f;
                case Coroutine c: return c.done;
                case WWW www: return www.isDone;
                default: return Engine.frame > waitFrame;
            }
        }

        internal void Step()
        {
            while (!done)
            {
                if (stack.Count == 0) { done = true; return; }
                IEnumerator top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Debug.LogError(Owner.GetType().Name + " coroutine: " + e);
                    done = true;
                    return;
                }
                if (!moved) { stack.Pop(); continue; }
                object current = top.Current;
                if (current is IEnumerator nested) { stack.Push(nested); continue; }
                waiting = current;
                waitFrame = Engine.frame;
                if (current is WaitForSeconds w) resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
