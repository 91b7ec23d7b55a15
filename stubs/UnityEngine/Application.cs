// Stand-in for the Unity engine: Application, Time, Input, Screen, Camera, PlayerPrefs and Debug.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static bool runInBackground;

        /// <summary>Reachable unless a test says otherwise.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>
        /// Fixed at LinuxPlayer, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static int loadedLevel { get { return Engine._loadedLevel; } }
        public static string loadedLevelName { get { return Engine.SceneName(Engine._loadedLevel); } }
        public static int levelCount { get { return Engine.SceneCount; } }

        /// <summary>Russian on a machine whose language setting is Russian, English on any other.</summary>
        public static SystemLanguage systemLanguage
        {
            get
            {
                string lang = Environment.GetEnvironmentVariable("LC_ALL");
                if (string.IsNullOrEmpty(lang)) lang = Environment.GetEnvironmentVariable("LANG") ?? string.Empty;
                return lang.StartsWith("ru", StringComparison.OrdinalIgnoreCase) ? SystemLanguage.Russian : SystemLanguage.English;
            }
        }

        public static void LoadLevel(int index) { Engine.RequestLoad(index); }
        public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name)); }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.RequestLoadAsync(Engine.SceneIndex(name)); }
        public static void Quit() { Engine.Quitted = true; }
        /// <summary>
        /// Only prints the link, where Unity opens it in the browser or matching app.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
    }

    public static class Time
    {
        public static float time { get { return (float)Engine._time; } }
        public static float deltaTime { get { return Engine.FrameTime; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1080 by 1920 portrait screen, unlike Unity, which reports the current display's
        /// size.
        /// </summary>
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Input
    {
        static Vector3 _nextPosition;
        static bool _nextHeld, _held, _down;
        static HashSet<KeyCode> _nextKeys = new HashSet<KeyCode>(), _keys = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; private set; }

        /// <summary>The pointer as the next frame sees it.</summary>
        public static void SetMouse(Vector3 screenPosition, bool held)
        {
            _nextPosition = screenPosition;
            _nextHeld = held;
        }

        /// <summary>GetKeyDown(key) is true during the next frame only.</summary>
        public static void PressKey(KeyCode key) { _nextKeys.Add(key); }

        /// <summary>
        /// Only button 0 can read as held or pressed; Unity also reports the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && _held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
        public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }

        internal static void NextFrame()
        {
            _down = _nextHeld && !_held;
            _held = _nextHeld;
            mousePosition = _nextPosition;
            _keys = _nextKeys;
            _nextKeys = new HashSet<KeyCode>();
        }

        internal static void Reset()
        {
            _nextHeld = _held = _down = false;
            _nextKeys.Clear();
            _keys.Clear();
        }
    }

    /// <summary>An orthographic camera; Camera.main is the active one tagged MainCamera.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width - 0.5f) * 2 * HalfWidth, c.y + (p.y / Screen.height - 0.5f) * 2 * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(((p.x - c.x) / (2 * HalfWidth) + 0.5f) * Screen.width, ((p.y - c.y) / (2 * orthographicSize) + 0.5f) * Screen.height, p.z - c.z);
        }
    }

    /// <summary>Saved values, kept in memory and written to FilePath when one is named.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        static string _filePath;

        public static string FilePath
        {
            get { return _filePath; }
            set
            {
                _filePath = value;
                _values.Clear();
                if (value == null || !File.Exists(value)) return;
                foreach (var line in File.ReadAllLines(value))
                {
                    var cells = line.Split('\t');
                    if (cells.Length < 3) continue;
                    string text = string.Join("\t", cells.Skip(2));
                    if (cells[0] == "int") _values[cells[1]] = int.Parse(text, CultureInfo.InvariantCulture);
                    else if (cells[0] == "float") _values[cells[1]] = float.Parse(text, CultureInfo.InvariantCulture);
                    else _values[cells[1]] = text;
                }
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }

        public static void DeleteAll()
        {
            _values.Clear();
            Save();
        }

        static T Get<T>(string key, T defaultValue)
        {
            object value;
            return _values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
        }

        static void Set(string key, object value)
        {
            _values[key] = value;
            // Each set rewrites the whole file at once, where Unity writes PlayerPrefs to disk
            // only on Save or on quit.
            Save();
        }

        public static void Save()
        {
            // With no FilePath, values live only in memory and end with the process, unlike Unity,
            // which keeps them in platform storage.
            if (_filePath == null) return;
            File.WriteAllLines(_filePath, _values.Select(v => string.Format(CultureInfo.InvariantCulture, "{0}\t{1}\t{2}",
                v.Value is int ? "int" : v.Value is float ? "float" : "string", v.Key, v.Value)));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }
}
