// Stand-in for the Unity engine (UnityEngine): simulated Time, Debug to the console,
// Application, Screen, PlayerPrefs saved as a file, JsonUtility and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    /// <summary>
    /// Stands in for Unity's core statics without an engine: time advances by a fixed simulated
    /// frame step, logs go to the console, preferences live in a JSON file under
    /// persistentDataPath, and resources come from registered assets or JSON files.
    /// </summary>
    public static class Time
    {
        internal static bool inFixed;
        internal static float frameStep = 1f / 30f;
        static float scale = 1f;
        public static float timeScale { get { return scale; } set { scale = Math.Max(0, value); } }
        public static float time { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        /// <summary>
        /// deltaTime is the fixed frame step times timeScale, not the measured frame time Unity
        /// gives; at 30 fps and timeScale 0.5 it is 1/60.
        /// </summary>
        public static float deltaTime { get { return inFixed ? fixedDeltaTime : frameStep * scale; } }
        public static float unscaledDeltaTime { get { return frameStep; } }
        public static float unscaledTime { get; internal set; }
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        internal static TextWriter Out { get { return Console.Out; } }
        public static void Log(object message) { Out.WriteLine(message); }
        public static void LogWarning(object message) { Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Out.WriteLine("Error: " + message); }
        public static void LogException(Exception e) { Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message); }
    }

    public enum RuntimePlatform { WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string identifier { get { return "com.fishgame.grow"; } }
        public static string persistentDataPath
        {
            get
            {
                var p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(p)) p = Path.Combine(Directory.GetCurrentDirectory(), "PersistentData");
                Directory.CreateDirectory(p);
                return p;
            }
        }
        /// <summary>
        /// Unlike Unity's, Quit does not stop the player at once; it only sets the flag that the
        /// host loop checks.
        /// </summary>
        public static void Quit()
        {
            Debug.Log("Application.Quit");
            Player.quitRequested = true;
        }
    }

    public struct Resolution { public int width, height; }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;
        public static Resolution currentResolution { get { return new Resolution { width = 720, height = 1280 }; } }
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w; height = h;
            Debug.Log("Screen.SetResolution " + w + "x" + h);
        }
    }

    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, int> ints = new(); public Dictionary<string, float> floats = new(); public Dictionary<string, string> strings = new(); }
        static Store store;
        static string loadedFrom;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
        static Store S
        {
            get
            {
                var path = FilePath;
                if (store == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    store = File.Exists(path) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(path)) : new Store();
                }
                return store;
            }
        }
        static void Drop(string key) { S.ints.Remove(key); S.floats.Remove(key); S.strings.Remove(key); }
        public static int GetInt(string key, int defaultValue = 0) { return S.ints.TryGetValue(key, out var v) ? v : defaultValue; }
        public static float GetFloat(string key, float defaultValue = 0f) { return S.floats.TryGetValue(key, out var v) ? v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { return S.strings.TryGetValue(key, out var v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { Drop(key); S.ints[key] = value; }
        public static void SetFloat(string key, float value) { Drop(key); S.floats[key] = value; }
        public static void SetString(string key, string value) { Drop(key); S.strings[key] = value; }
        public static void Save() { if (store != null) File.WriteAllText(loadedFrom, JsonConvert.SerializeObject(store)); }
    }

    /// <summary>Unity's serialization rules for JSON: public or [SerializeField] fields only.</summary>
    internal class FieldsResolver : DefaultContractResolver
    {
        internal static readonly JsonSerializerSettings Settings = new JsonSerializerSettings { ContractResolver = new FieldsResolver() };

        /// <summary>The serialized fields; with everyStandInField, all fields the stand-in's own types declare too.</summary>
        internal static IEnumerable<FieldInfo> Fields(Type type, bool everyStandInField = false)
        {
            for (var t = type; t != null && t != typeof(object) && t != typeof(Object); t = t.BaseType)
            {
                bool standIn = everyStandInField && t.Assembly == typeof(FieldsResolver).Assembly;
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((standIn || f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsNotSerialized && !f.IsInitOnly
                        && !typeof(Delegate).IsAssignableFrom(f.FieldType))
                        yield return f;
            }
        }

        protected override IList<JsonProperty> CreateProperties(Type type, MemberSerialization memberSerialization)
        {
            var list = new List<JsonProperty>();
            foreach (var f in Fields(type))
            {
                var p = CreateProperty(f, memberSerialization);
                p.Readable = p.Writable = true;
                if (typeof(Object).IsAssignableFrom(f.FieldType)) p.Converter = ResourceRef.Instance;
                else if (ElementType(f.FieldType) is Type e && typeof(Object).IsAssignableFrom(e)) p.ItemConverter = ResourceRef.Instance;
                list.Add(p);
            }
            return list;
        }

        internal static Type ElementType(Type t)
        {
            if (t.IsArray) return t.GetElementType();
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return t.GetGenericArguments()[0];
            return null;
        }
    }

    /// <summary>A string in an Object-typed field names another resource path.</summary>
    internal class ResourceRef : JsonConverter
    {
        internal static readonly ResourceRef Instance = new ResourceRef();
        public override bool CanConvert(Type objectType) { return typeof(Object).IsAssignableFrom(objectType); }
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var token = JToken.Load(reader);
            if (token.Type != JTokenType.String) return null;
            var found = Resources.Load((string)token, objectType);
            if (found == null) Debug.LogWarning("Resource not found: " + token);
            return found;
        }
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer) { writer.WriteValue(value == null ? null : ((Object)value).name); }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// An Object reference is written as its name, where Unity's JsonUtility writes an
        /// instanceID.
        /// </summary>
        public static string ToJson(object obj) { return JsonConvert.SerializeObject(obj, FieldsResolver.Settings); }
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset under a path, as the project's Resources folder would hold it.</summary>
        public static void Register(string path, Object asset) { assets[path] = asset; }

        public static Object Load(string path) { return Load(path, typeof(Object)); }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
        /// <summary>
        /// Unlike Unity, which loads any asset in a Resources folder, this finds only registered
        /// assets or, for ScriptableObject types, a JSON file under the build directory's Resources
        /// folder.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            if (assets.TryGetValue(path, out var asset))
            {
                if (type.IsInstanceOfType(asset)) return asset;
                var go = asset as GameObject ?? (asset as Component)?.gameObject;
                if (go != null && type == typeof(GameObject)) return go;
                if (go != null && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return null;
            }
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file) || !typeof(ScriptableObject).IsAssignableFrom(type)) return null;
            var loaded = (Object)JsonConvert.DeserializeObject(File.ReadAllText(file), type, FieldsResolver.Settings);
            loaded.name = Path.GetFileName(path);
            assets[path] = loaded;
            return loaded;
        }
    }
}

// A script's using directive names this namespace, so it holds a type; nothing calls it.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
