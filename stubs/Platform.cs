// Stand-in for the platform side of UnityEngine: Time (a simulated clock), Input (a device stand-in
// with host-side setters), Screen, Application, Debug, PlayerPrefs (kept in a file), SceneManager,
// Resources, Animator and audio. Own code written from the scripts' calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;

        internal static void ResetClock()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = 0;
            frameCount = 0;
            timeScale = 1;
        }
    }

    public enum KeyCode { None, Space, Return, Escape, LeftArrow, RightArrow, UpArrow, DownArrow }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    /// <summary>The device: the host presses keys and buttons and lays fingers on the screen.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly List<Touch> touches = new List<Touch>();
        static int mouseDownFrame = -1;

        public static bool anyKey => keys.Count > 0 || mouseDownFrame == Time.frameCount;
        public static bool GetKey(KeyCode key) => keys.Contains(key);
        /// <summary>True in the frame the host clicked in.</summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDownFrame == Time.frameCount;
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];

        // Host side.
        public static void SetKey(KeyCode key, bool held) { if (held) keys.Add(key); else keys.Remove(key); }
        /// <summary>A click that the next frame sees.</summary>
        public static void Click() => mouseDownFrame = Time.frameCount + 1;
        public static void SetTouches(params Touch[] now) { touches.Clear(); touches.AddRange(now); }
        internal static void ResetDevice() { keys.Clear(); touches.Clear(); mouseDownFrame = -1; }
    }

    public static class Screen
    {
        /// <summary>
        /// Settable here. In Unity, Screen.width and height can only be read, and the size changes
        /// through Screen.SetResolution.
        /// </summary>
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, OSXPlayer, LinuxPlayer, IPhonePlayer, Android, tvOS }

    public static class Application
    {
        /// <summary>Host-settable; a desktop player at first.</summary>
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static string identifier { get; set; } = "com.example.arcadegame";
        public static bool isQuitting { get; internal set; }
        /// <summary>There is no browser: the address is logged.</summary>
        public static void OpenURL(string url) => Debug.Log("OpenURL: " + url);
        /// <summary>
        /// Only sets isQuitting and logs, so the stub keeps running; outside the editor, Unity's
        /// Application.Quit shuts the player down.
        /// </summary>
        public static void Quit()
        {
            isQuitting = true;
            Debug.Log("Application.Quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message?.ToString());
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        static void Write(string line)
        {
            Engine.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    /// <summary>Values kept in a file, so a second start reads what the first saved.</summary>
    public static class PlayerPrefs
    {
        internal static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "unity-stand-in", "PlayerPrefs.txt");
        static Dictionary<string, object> values;

        static Dictionary<string, object> Values
        {
            get
            {
                if (values == null) Load(file);
                return values;
            }
        }

        internal static void Load(string path)
        {
            file = path;
            values = new Dictionary<string, object>();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                string[] part = line.Split('\t');
                values[part[0]] = part[1] == "i" ? int.Parse(part[2], CultureInfo.InvariantCulture)
                    : (object)float.Parse(part[2], CultureInfo.InvariantCulture);
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
            var lines = new List<string>();
            foreach (var pair in Values)
                lines.Add(pair.Key + "\t" + (pair.Value is int ? "i" : "f") + "\t"
                    + Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(file, lines);
        }

        /// <summary>
        /// Every set writes the whole file at once. Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static void SetFloat(string key, float value) => Set(key, value);
    }

    public static class Resources
    {
        /// <summary>Inactive objects and prefabs too.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Engine.Find<T>(true).ToArray();
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Nothing plays, and isPlaying never turns false again. In Unity it goes false when the
        /// clip ends or Stop is called.
        /// </summary>
        public void Play() => isPlaying = true;
        /// <summary>
        /// Empty: the clip is ignored. Unity plays it once alongside the source's own clip.
        /// </summary>
        public void PlayOneShot(AudioClip oneShot) { }
    }

    public static class AudioListener
    {
        public static float volume { get; set; } = 1;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed = new Dictionary<string, float>();
        /// <summary>
        /// Accepts any name and returns true. Unity returns false for a parameter the mixer does
        /// not expose.
        /// </summary>
        public bool SetFloat(string name, float value)
        {
            exposed[name] = value;
            return true;
        }
        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        /// <summary>Loads at the end of the frame; an unknown name logs an error.</summary>
        public static void LoadScene(string sceneName) => Engine.RequestScene(sceneName);
        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
