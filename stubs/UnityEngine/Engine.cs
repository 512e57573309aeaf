// Stand-in for the game engine's static services: Time, Input, KeyCode, Application, PlayerPrefs, Screen, Resources, Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public class Time
    {
        internal static int s_frame;
        internal static float s_delta;

        public static float time { get { return (float)EngineHost.now; } }
        /// <summary>
        /// Both read the simulated clock that Frame advances, so real time is not measured here,
        /// unlike Unity.
        /// </summary>
        public static float realtimeSinceStartup { get { return (float)EngineHost.now; } }
        public static float deltaTime { get { return s_delta; } }
        public static float unscaledDeltaTime { get { return s_delta; } }
        public static int frameCount { get { return s_frame; } }
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        KeypadEnter = 271, UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }

    public class Input
    {
        internal static HashSet<KeyCode> pending = new HashSet<KeyCode>();
        static HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_down = new HashSet<KeyCode>(), s_up = new HashSet<KeyCode>();
        internal static Vector3 s_mouse;

        internal static void NextFrame()
        {
            s_up = s_held;
            s_held = pending;
            s_down = new HashSet<KeyCode>(pending);
            pending = new HashSet<KeyCode>();
        }

        internal static void Clear()
        {
            pending.Clear();
            s_held.Clear();
            s_down.Clear();
            s_up.Clear();
            s_mouse = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
        public static bool anyKey { get { return s_held.Count > 0; } }
        public static bool anyKeyDown { get { return s_down.Count > 0; } }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get { return s_mouse; } }
    }

    public class Application
    {
        public static string dataPath { get { return EngineHost.DataPath; } }
        public static string streamingAssetsPath { get { return EngineHost.DataPath + "/StreamingAssets"; } }
        public static bool isPlaying { get { return true; } }
        public static int targetFrameRate { get; set; } = -1;

        /// <summary>
        /// The process does not exit; EngineHost.Quit only sets QuitRequested and calls
        /// OnApplicationQuit hooks.
        /// </summary>
        public static void Quit() { EngineHost.Quit(); }
        public static void CancelQuit() { EngineHost.QuitRequested = false; }
        public static void OpenURL(string url) { EngineHost.Log.WriteLine("open url: " + url); }
    }

    public class PlayerPrefs
    {
        internal static Dictionary<string, string> prefs;

        static string FilePath { get { return EngineHost.DataPath + "/PlayerPrefs.txt"; } }

        static Dictionary<string, string> Prefs
        {
            get
            {
                if (prefs != null) return prefs;
                prefs = new Dictionary<string, string>();
                if (File.Exists(FilePath))
                    foreach (var line in File.ReadAllLines(FilePath, Encoding.UTF8))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) prefs[line.Substring(0, tab)] = line.Substring(tab + 1);
                    }
                return prefs;
            }
        }

        public static int GetInt(string key) { return GetInt(key, 0); }

        public static int GetInt(string key, int defaultValue)
        {
            string s;
            int v;
            return Prefs.TryGetValue(key, out s) && int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            // Each set writes the whole file at once; Unity defers writing until Save or quit.
            Prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            Save();
        }

        public static bool HasKey(string key) { return Prefs.ContainsKey(key); }

        public static void Save()
        {
            var sb = new StringBuilder();
            foreach (var kv in Prefs) sb.Append(kv.Key).Append('\t').Append(kv.Value).Append('\n');
            Directory.CreateDirectory(EngineHost.DataPath);
            File.WriteAllText(FilePath, sb.ToString(), Encoding.UTF8);
        }
    }

    public sealed class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public sealed class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            // Without a type, the type is guessed from the path prefix and defaults to Texture2D;
            // Unity returns the first asset of any type.
            Type t = typeof(Texture2D);
            if (path.StartsWith("Sound/", StringComparison.Ordinal) || path.StartsWith("Audio/", StringComparison.Ordinal)) t = typeof(AudioClip);
            else if (path.StartsWith("Video/", StringComparison.Ordinal)) t = typeof(Video.VideoClip);
            else if (path.StartsWith("Prefab", StringComparison.Ordinal)) t = typeof(GameObject);
            return Load(path, t);
        }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            var key = systemTypeInstance.FullName + ":" + path;
            Object o;
            if (cache.TryGetValue(key, out o) && o) return o;
            // A missing asset never gives null here: a blank object named after the last path
            // segment is made, unlike Unity.
            o = Blank(path.Substring(path.LastIndexOf('/') + 1), systemTypeInstance);
            cache[key] = o;
            return o;
        }

        internal static Object Blank(string name, Type type)
        {
            if (type == typeof(Texture) || type == typeof(Object)) type = typeof(Texture2D);
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var go = new GameObject(name, true);
                go.placeholder = true;
                return type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
            }
            if (type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }
    }

    public class Debug
    {
        public static void Log(object message) { EngineHost.Log.WriteLine(Text(message)); }
        public static void LogError(object message) { EngineHost.Log.WriteLine("error: " + Text(message)); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
