// Stand-in for the Unity engine's runtime services the game's scripts call: Time on the simulated
// clock, Application (never the editor; OpenURL printed), Screen, QualitySettings, Debug, PlayerPrefs
// kept in a file under persistentDataPath, Resources from the game's shipped data, and the asset types.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float time => (float)Engine.GameTime;
        public static float deltaTime => Engine.DeltaTime;
        public static float realtimeSinceStartup => (float)Engine.RealTime;
    }

    /// <summary>Where a stand-in prints what a device would show: an address opened, an ad, an event.</summary>
    public static class Device
    {
        public static TextWriter Out = Console.Out;
        public static void Show(string what, string text) => Out.WriteLine("[" + what + "] " + text);
    }

    public static class Application
    {
        static string dataPath;
        public static bool isEditor => false;
        public static int targetFrameRate = -1;
        /// <summary>The folder in the environment variable UNITY_PERSISTENT_DATA_PATH, else ./userdata.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (dataPath == null) SetDataPath(null);
                return dataPath;
            }
        }
        internal static void SetDataPath(string path)
        {
            dataPath = path ?? Environment.GetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH") ?? Path.Combine(Environment.CurrentDirectory, "userdata");
            Directory.CreateDirectory(dataPath);
        }
        public static void OpenURL(string url) => Device.Show("url", url);
        /// <summary>
        /// Only prints a line, and the game keeps running. Unity's built player, by contrast,
        /// closes the application.
        /// </summary>
        public static void Quit() => Device.Show("quit", "the game asked to quit");
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1080 by 1920 pixels, whatever the device. Unity reports the current
        /// screen's real size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
        public static int sleepTimeout = SleepTimeout.SystemSetting;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public static class QualitySettings
    {
        static int level = 2;
        public static int GetQualityLevel() => level;
        public static void SetQualityLevel(int index) => level = index;
        /// <summary>
        /// The applyExpensiveChanges argument is ignored here, and only the stored index changes.
        /// In Unity it decides whether costly settings such as anti-aliasing are applied at once.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => level = index;
    }

    public enum SystemLanguage { English = 10, Persian = 40 }

    public static class Debug
    {
        public static TextWriter Out = Console.Error;
        public static void Log(object message) => Out.WriteLine("[log] " + message);
        public static void LogError(object message) => Out.WriteLine("[error] " + message);
    }

    /// <summary>Keys and values kept in PlayerPrefs.json under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values;
        static bool dirty;
        static string File => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, JsonElement> Values
        {
            get
            {
                if (values == null) Load();
                return values;
            }
        }

        internal static void Load()
        {
            values = System.IO.File.Exists(File)
                ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(System.IO.File.ReadAllText(File))
                : new Dictionary<string, JsonElement>();
            dirty = false;
        }

        static void Put(string key, object value)
        {
            Values[key] = JsonSerializer.SerializeToElement(value);
            dirty = true;
        }

        public static void SetInt(string key, int value) => Put(key, value);
        public static void SetFloat(string key, float value) => Put(key, new Dictionary<string, float> { ["f"] = value });
        public static void SetString(string key, string value) => Put(key, value ?? "");
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetInt32() : defaultValue;
        public static float GetFloat(string key) => GetFloat(key, 0f);
        public static float GetFloat(string key, float defaultValue) =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Object ? e.GetProperty("f").GetSingle() : defaultValue;
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) =>
            Values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        public static void DeleteKey(string key)
        {
            if (Values.Remove(key)) dirty = true;
        }
        public static void Save() => Flush();
        internal static void Flush()
        {
            if (!dirty || values == null) return;
            System.IO.File.WriteAllText(File, JsonSerializer.Serialize(values));
            dirty = false;
        }
    }

    public static class Resources
    {
        /// <summary>The game's shipped data: a Resources folder beside the running program.</summary>
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path, Type type)
        {
            string file = Directory.Exists(Path.GetDirectoryName(Path.Combine(Root, path)) ?? Root)
                ? Directory.GetFiles(Path.GetDirectoryName(Path.Combine(Root, path)), Path.GetFileName(path) + ".*").FirstOrDefault()
                : null;
            if (type == typeof(TextAsset) || type == typeof(Object) && file != null)
                return file == null ? null : new TextAsset(System.IO.File.ReadAllText(file)) { name = Path.GetFileName(path) };
            // Unity gives null when no asset is found at the path. Here any asset type other than
            // TextAsset comes back as a blank object named after the path, and no file is looked
            // at for it. Component types, GameObject and abstract types still give null.
            return Placeholder(type, Path.GetFileName(path));
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)Load(Path.Combine(path, Path.GetFileNameWithoutExtension(f)), typeof(T))).Where(t => t != null).ToArray();
        }

        /// <summary>A blank stand-in for a piece of art that is not here, under the name the game looks for.</summary>
        public static Object Placeholder(Type type, string name)
        {
            if (!typeof(Object).IsAssignableFrom(type) || type.IsAbstract || typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text => content;
    }

    public class Sprite : Object { }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class AudioClip : Object
    {
        /// <summary>
        /// Every clip reports one second. Unity gives the clip's real length.
        /// </summary>
        public float length = 1f;
    }
    public class Font : Object { }
    public class Material : Object
    {
        public Texture mainTexture;
        public Color color = Color.white;
        public Vector2 mainTextureOffset;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
