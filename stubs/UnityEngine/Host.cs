// Stand-in for Unity's player host: the loop driver, input, screen, time, application and log (Unity engine, not rebuilt).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    // What the start and the tests use to drive the engine stand-in.
    public static class Host
    {
        public static event Action<string> log;

        public static void Reset()
        {
            Engine.Reset();
        }

        public static void AddScene(string name, Action build) { Engine.scenes[name] = build; }
        public static void AddPrefab(string path, Func<GameObject> build) { Engine.prefabs[path] = build; }
        public static void Frame() { Engine.Frame(); }

        public static void Wait(float seconds)
        {
            double end = Time.unscaledT + seconds;
            while (Time.unscaledT < end - 1e-6)
                Engine.Frame();
        }

        // Clicks the active object with that name or path: of several, the last that takes a click,
        // or the nth (from 1, in hierarchy order).
        public static bool Tap(string nameOrPath, int nth = 0)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject go in Engine.Ordered())
                if (go.activeInHierarchy && Engine.Matches(go, nameOrPath))
                    found.Add(go);
            List<GameObject> clickable = found.FindAll(go => go.components.Exists(c => c is MonoBehaviour && Engine.Clickable(c.GetType())));
            if (clickable.Count > 0)
                found = clickable;
            if (found.Count == 0 || nth > found.Count)
                return false;
            GameObject hit = found[nth > 0 ? nth - 1 : found.Count - 1];
            Engine.Frame(() => hit.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver));
            return true;
        }

        public static void Key(KeyCode key)
        {
            Input.keysDown.Add(key);
            Engine.Frame();
            Input.keysUp.Add(key);
            Engine.Frame();
        }

        public static void MouseDown(float x, float y)
        {
            Input.mouse = new Vector3(x, y, 0f);
            Input.held = Input.down = true;
        }

        public static void MouseMove(float x, float y) { Input.mouse = new Vector3(x, y, 0f); }

        public static void MouseUp(float x, float y)
        {
            Input.mouse = new Vector3(x, y, 0f);
            Input.held = false;
            Input.up = true;
        }

        // The screen: for each active object in hierarchy order, what its components show.
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in Engine.Ordered())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components)
                {
                    string line = c.Describe();
                    if (line != null)
                        sb.AppendLine(line);
                }
            }
            return sb.ToString();
        }

        internal static void Print(string line)
        {
            Console.WriteLine(line);
            log?.Invoke(line);
        }
    }

    public static class Time
    {
        internal static double t;
        internal static double unscaledT;
        internal static double fixedT;
        static float dt;

        public static float time { get { return (float)(Engine.inFixed ? fixedT : t); } }
        public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : dt; } }
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledT += frame;
            dt = frame * timeScale;
            t += dt;
        }

        internal static void Reset()
        {
            t = unscaledT = fixedT = 0;
            dt = 0f;
            frameCount = 0;
            timeScale = 1f;
            fixedDeltaTime = 0.02f;
        }
    }

    public enum KeyCode
    {
        Escape = 27,
        Space = 32
    }

    public static class Input
    {
        internal static Vector3 mouse;
        internal static bool held, down, up;
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();

        public static bool multiTouchEnabled { get; set; } = true;
        public static Vector3 mousePosition { get { return mouse; } }
        /// <summary>
        /// Only button 0 is ever reported as pressed, while Unity also reports the right and middle
        /// buttons (1 and 2).
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

        internal static void EndFrame()
        {
            down = up = false;
            keysDown.Clear();
            keysUp.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            held = false;
            mouse = Vector3.zero;
        }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static int sleepTimeout { get; set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void Reset()
        {
            width = 1280;
            height = 720;
        }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class QualitySettings
    {
        public static int vSyncCount { get; set; } = 1;
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    /// <summary>
    /// Unity's enum has many more members, so the numbers behind these names are not Unity's.
    /// </summary>
    public enum SystemLanguage
    {
        // The languages the game has text in.
        Chinese, English, French, German, Indonesian, Italian, Japanese, Korean, Portuguese, Russian, Spanish, Thai,
        Turkish, Vietnamese, ChineseSimplified, ChineseTraditional
    }

    public static class Application
    {
        public static int targetFrameRate { get; set; } = -1;

        // The data folder comes from GAME_DATA_DIR (default: "data" under the current directory).
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                dir = Path.GetFullPath(string.IsNullOrEmpty(dir) ? "data" : dir);
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
        public static string identifier { get { return typeof(Application).Assembly.GetName().Name; } }
        public static string version { get { return typeof(Application).Assembly.GetName().Version.ToString(3); } }
        /// <summary>
        /// Fixed at local-network reachability, whereas Unity reports the device's current
        /// connection.
        /// </summary>
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

        // The device language comes from GAME_LANGUAGE (a SystemLanguage name, default English).
        public static SystemLanguage systemLanguage
        {
            get
            {
                SystemLanguage lang;
                return Enum.TryParse(Environment.GetEnvironmentVariable("GAME_LANGUAGE"), true, out lang) ? lang : SystemLanguage.English;
            }
        }

        /// <summary>
        /// Only prints the link, while Unity opens it with the system's browser or handler.
        /// </summary>
        public static void OpenURL(string url) { Host.Print("OpenURL " + url); }

        public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
        public static void LogError(object message) { Host.Print("Error: " + message); }
        public static void LogException(Exception exception) { Host.Print("Exception: " + exception); }
        /// <summary>
        /// Draws nothing, while in Unity the ray shows in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
    }

    public enum SendMessageOptions
    {
        RequireReceiver,
        DontRequireReceiver
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
