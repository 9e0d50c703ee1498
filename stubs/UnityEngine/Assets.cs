// Stand-in for Unity's assets and storage (not Unity's code): blank Sprite/AudioClip placeholders,
// Resources (ScriptableObjects from Resources/<path>.json, prefabs the host registers), JsonUtility
// (System.Text.Json), PlayerPrefs (a JSON file), Debug, Application and SceneManager.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public static class Resources
    {
        static readonly Dictionary<string, Object> placeholders = new Dictionary<string, Object>();

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        internal static Object Load(string path, Type type)
        {
            if (type == typeof(GameObject)) return Engine.Prefab(path);
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                // A ScriptableObject whose JSON file is absent makes File.ReadAllText throw here,
                // unlike Unity, where Resources.Load gives null.
                var asset = (Object)JsonUtility.FromJson(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")), type);
                asset.name = path;
                return asset;
            }
            string key = type.Name + ":" + path;
            if (!placeholders.TryGetValue(key, out var o))
            {
                // Any other type gets a blank object cached per type and path, so a missing asset
                // is never null here, unlike Unity.
                placeholders[key] = o = (Object)Activator.CreateInstance(type);
                o.name = path;
            }
            return o;
        }
    }

    public static class JsonUtility
    {
        class ByName : JsonConverterFactory
        {
            public override bool CanConvert(Type t) => typeof(Object).IsAssignableFrom(t) && !typeof(ScriptableObject).IsAssignableFrom(t);
            public override JsonConverter CreateConverter(Type t, JsonSerializerOptions o) => (JsonConverter)Activator.CreateInstance(typeof(Named<>).MakeGenericType(t));
        }

        class Named<T> : JsonConverter<T> where T : Object
        {
            public override T Read(ref Utf8JsonReader r, Type t, JsonSerializerOptions o) => (T)Resources.Load(r.GetString(), t);
            public override void Write(Utf8JsonWriter w, T value, JsonSerializerOptions o) => w.WriteStringValue(value?.name);
        }

        /// <summary>
        /// Enums are written as names and public properties are serialized while private
        /// [SerializeField] fields are not, unlike Unity's JsonUtility.
        /// </summary>
        static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            Converters = { new JsonStringEnumConverter(), new ByName() },
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => (T)FromJson(json, typeof(T));
        internal static object FromJson(string json, Type type) => JsonSerializer.Deserialize(json, type, options);
    }

    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static readonly Dictionary<string, string> prefs = File.Exists(file)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file))
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetString(string key, string value) => prefs[key] = value;
        public static void DeleteKey(string key) => prefs.Remove(key);
        public static void DeleteAll() => prefs.Clear();
        public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(prefs));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static string version => "1.0.0";
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;
    }
}
