// Stand-in for the Unity engine's static services: Time (virtual), Debug (standard error), Application (scene loads,
// the device's browser), PlayerPrefs (persisted to a file), Resources (files beside the program), Screen, Random, Input.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float timeSinceLevelLoad { get; private set; }
        public static float deltaTime { get { return Engine.FrameStep; } }

        internal static void Advance(float step) { time += step; timeSinceLevelLoad += step; }
        internal static void LevelLoaded() { timeSinceLevelLoad = 0f; }
        internal static void Reset() { time = 0f; timeSinceLevelLoad = 0f; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
        public static void LogError(object message)
        {
            Engine.Errors.Add(message?.ToString());
            Console.Error.WriteLine("error: " + message);
        }
    }

    public static class Application
    {
        /// <summary>The device's browser or mailer: prints the URL on the screen output.</summary>
        public static void OpenURL(string url) { Engine.Print("open: " + url); }

        public static string loadedLevelName { get { return Engine.LoadedScene; } }

        /// <summary>Loads the scene at the end of this frame, as the engine does.</summary>
        public static void LoadLevel(string name) { Engine.RequestLoad(name); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed here, unlike Unity, which reports the actual screen resolution.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 1136; } }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
        /// <summary>
        /// The result can equal min but never max here, unlike Unity's float Range, where both ends
        /// are inclusive.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    /// <summary>The first finger as the mouse: the host presses, moves and releases it (SetMouse) before a frame.</summary>
    public static class Input
    {
        static bool pressed, wasPressed;
        static int changedFrame = -1;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>The host's finger (not a Unity API): takes effect in the next frame.</summary>
        public static void SetMouse(bool down, Vector3 position)
        {
            wasPressed = pressed;
            pressed = down;
            mousePosition = position;
            changedFrame = Engine.frame + 1;
        }

        static bool ThisFrame { get { return changedFrame == Engine.frame; } }
        public static bool GetMouseButton(int button) { return button == 0 && pressed; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && pressed && !wasPressed && ThisFrame; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !pressed && wasPressed && ThisFrame; }
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> Ints { get; set; } = new Dictionary<string, int>();
            public Dictionary<string, float> Floats { get; set; } = new Dictionary<string, float>();
            public Dictionary<string, string> Strings { get; set; } = new Dictionary<string, string>();
        }

        static Store store;
        static string loadedFrom;

        /// <summary>The file the values live in: PLAYERPREFS_PATH, or playerprefs.json beside the program.</summary>
        public static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("PLAYERPREFS_PATH")
                    ?? Path.Combine(AppContext.BaseDirectory, "playerprefs.json");
            }
        }

        static Store Data
        {
            get
            {
                if (store == null || loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    store = File.Exists(loadedFrom)
                        ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
                }
                return store;
            }
        }

        public static void Save() { File.WriteAllText(FilePath, JsonSerializer.Serialize(Data)); }

        static void Remove(string key)
        {
            Data.Ints.Remove(key);
            Data.Floats.Remove(key);
            Data.Strings.Remove(key);
        }

        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue)
        {
            return Data.Ints.TryGetValue(key, out int v) ? v : defaultValue;
        }

        public static float GetFloat(string key) { return GetFloat(key, 0f); }
        public static float GetFloat(string key, float defaultValue)
        {
            return Data.Floats.TryGetValue(key, out float v) ? v : defaultValue;
        }

        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue)
        {
            return Data.Strings.TryGetValue(key, out string v) ? v : defaultValue;
        }

        /// <summary>
        /// Each setter writes the file at once, unlike Unity, which writes on Save or when the
        /// application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Remove(key); Data.Ints[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Remove(key); Data.Floats[key] = value; Save(); }
        public static void SetString(string key, string value) { Remove(key); Data.Strings[key] = value; Save(); }

        public static bool HasKey(string key)
        {
            return Data.Ints.ContainsKey(key) || Data.Floats.ContainsKey(key) || Data.Strings.ContainsKey(key);
        }

        public static void DeleteAll() { store = new Store(); loadedFrom = FilePath; Save(); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

        public static T Load<T>(string path) where T : Object
        {
            // Only JSON-filled assets are cached, so each TextAsset load makes a new object,
            // unlike Unity, which returns the already loaded asset.
            if (cache.TryGetValue(path, out Object cached) && cached is T hit) return hit;
            string file = Path.Combine(Root, path);
            if (typeof(TextAsset).IsAssignableFrom(typeof(T)))
                return File.Exists(file + ".txt") ? (T)(Object)new TextAsset(File.ReadAllText(file + ".txt")) { name = Path.GetFileName(path) } : null;
            if (!File.Exists(file + ".json")) return null;
            var asset = (T)Activator.CreateInstance(typeof(T), true);
            asset.name = Path.GetFileName(path);
            using (JsonDocument json = JsonDocument.Parse(File.ReadAllText(file + ".json")))
                Fill(asset, json.RootElement);
            cache[path] = asset;
            if (asset is ScriptableObject so) so.Enable();
            return asset;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            // Every type but TextAsset gives an empty array here, unlike Unity's LoadAll, which
            // loads assets of any type.
            if (!Directory.Exists(dir) || !typeof(TextAsset).IsAssignableFrom(typeof(T))) return new T[0];
            return Directory.GetFiles(dir, "*.txt").OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)(Object)new TextAsset(File.ReadAllText(f)) { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
        }

        /// <summary>Fills the serialized fields as Unity's serializer does: a field of a [Serializable] class is never null.</summary>
        static void Fill(object target, JsonElement json)
        {
            for (Type t = target.GetType(); t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public readonly and [NonSerialized] fields are filled here too, unlike
                    // Unity's serializer, which skips them.
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    if (json.ValueKind == JsonValueKind.Object && json.TryGetProperty(f.Name, out JsonElement value))
                        f.SetValue(target, Convert(value, f.FieldType));
                    else if (f.GetValue(target) == null && IsSerializableClass(f.FieldType))
                        f.SetValue(target, Activator.CreateInstance(f.FieldType, true));
                }
        }

        static bool IsSerializableClass(Type t)
        {
            return t.IsClass && t.GetCustomAttribute<SerializableAttribute>() != null && !typeof(Object).IsAssignableFrom(t);
        }

        static object Convert(JsonElement value, Type type)
        {
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (JsonElement e in value.EnumerateArray()) list.Add(Convert(e, type.GetGenericArguments()[0]));
                return list;
            }
            if (type.IsArray)
            {
                JsonElement[] items = value.EnumerateArray().ToArray();
                Array array = Array.CreateInstance(type.GetElementType(), items.Length);
                for (int i = 0; i < items.Length; i++) array.SetValue(Convert(items[i], type.GetElementType()), i);
                return array;
            }
            if (type.IsClass && type != typeof(string))
            {
                object o = Activator.CreateInstance(type, true);
                Fill(o, value);
                return o;
            }
            return value.Deserialize(type);
        }
    }
}
