// Unity engine stand-in (not the engine): time, input, saved preferences, resources, scenes, logging
// and the attributes the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Fixed at one sixtieth of a second here; Unity measures each frame's real duration.
        /// </summary>
        public static float deltaTime => 1f / 60f;
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 by 1920 here; Unity reports the real screen or window size.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    public enum KeyCode
    {
        None, Space, Escape, Return,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    /// <summary>Input state; the host sets it, and the "down" flags last one frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static bool mouseHeld, mouseDown;
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// Only button 0 ever reads as pressed here; Unity also reports the other mouse buttons.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && mouseHeld;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>
        /// Same test as GetKey here, so a key from PressKey is both held and newly down until
        /// EndOfFrame; in Unity GetKey stays true while the key is held, and GetKeyDown is true
        /// only on its first frame.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        public static void SetMouseButton(bool held)
        {
            mouseDown = held && !mouseHeld;
            mouseHeld = held;
        }

        /// <summary>Holds a key for the next frame.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        internal static void EndOfFrame()
        {
            mouseDown = false;
            keys.Clear();
        }
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object>(StringComparer.Ordinal);

        public static IEnumerable<KeyValuePair<string, object>> All => values;
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class ResourceRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    /// <summary>Prefabs the host registers, and the files shipped under Resources/ as TextAsset.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) => registered[path] = asset;

        public static Object Load(string path)
        {
            if (registered.TryGetValue(path, out var asset)) return asset;
            var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        /// <summary>
        /// Complete at once, with progress 1, here; in Unity the request finishes on a later frame.
        /// </summary>
        public static ResourceRequest LoadAsync<T>(string path) where T : Object =>
            new ResourceRequest { asset = Load<T>(path), isDone = true, progress = 1 };
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        internal int sceneIndex;
    }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    namespace SceneManagement
    {
        public static class SceneManager
        {
            static readonly SortedDictionary<int, (string name, Action build)> buildList = new SortedDictionary<int, (string, Action)>();
            static Scene active;
            static int? pending;
            static readonly List<AsyncOperation> loading = new List<AsyncOperation>();

            /// <summary>The host's build list: index, scene name and the code that builds it.</summary>
            public static void Register(int index, string name, Action build) => buildList[index] = (name, build);
            public static int IndexOf(string name) => buildList.Where(s => s.Value.name == name).Select(s => s.Key).DefaultIfEmpty(-1).First();

            public static Scene GetActiveScene() => active;

            /// <summary>Takes effect at the end of the frame.</summary>
            public static void LoadScene(int index) => pending = index;

            public static AsyncOperation LoadSceneAsync(int index)
            {
                var op = new AsyncOperation { sceneIndex = index };
                loading.Add(op);
                return op;
            }

            /// <summary>Loads a scene at once, as the host does at start.</summary>
            public static void LoadNow(int index)
            {
                pending = null;
                loading.Clear();
                if (!buildList.TryGetValue(index, out var scene))
                {
                    Debug.LogError("Scene with build index: " + index + " couldn't be loaded because it has not been added to the build settings.");
                    return;
                }
                active = new Scene { name = scene.name, buildIndex = index };
                Engine.Load(scene.build);
            }

            internal static void EndOfFrame()
            {
                foreach (var op in loading.ToList())
                {
                    // Progress rises by 0.1 at each end of frame, so a load lands after nine or
                    // ten frames; Unity's progress follows the real loading work.
                    op.progress = Math.Min(0.9f, op.progress + 0.1f);
                    if (op.progress < 0.9f) continue;
                    op.isDone = true;
                    op.progress = 1;
                    loading.Remove(op);
                    pending = op.sceneIndex;
                }
                if (pending is int index) LoadNow(index);
            }
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
    }

    public enum SystemLanguage { English, German, Italian, Spanish, Portuguese, Japanese, ChineseSimplified, French, Russian, Unknown }

    public static class Application
    {
        public static int targetFrameRate { get; set; }

        /// <summary>Follows the process's culture (LANG).</summary>
        public static SystemLanguage systemLanguage => CultureInfo.CurrentCulture.TwoLetterISOLanguageName switch
        {
            "en" => SystemLanguage.English,
            "de" => SystemLanguage.German,
            "it" => SystemLanguage.Italian,
            "es" => SystemLanguage.Spanish,
            "pt" => SystemLanguage.Portuguese,
            "ja" => SystemLanguage.Japanese,
            "zh" => SystemLanguage.ChineseSimplified,
            "fr" => SystemLanguage.French,
            "ru" => SystemLanguage.Russian,
            _ => SystemLanguage.Unknown,
        };
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; } = true;
        public static Color fogColor { get; set; }
    }

    public class YieldInstruction { }
    public class WaitForEndOfFrame : YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    /// <summary>
    /// Min and max are dropped here; Unity's attribute keeps them as fields.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)] public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Class)] public class ExecuteInEditMode : Attribute { }
}
