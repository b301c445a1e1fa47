// Stand-in for UnityEngine's runtime services: Time (simulated), Input (fed by the player's commands), Application,
// Debug (standard output), PlayerPrefs (a file under persistentDataPath), Resources (files shipped under Resources/),
// Screen, Camera, SceneManager and the inspector attributes; EngineHost is the handle the player and tests hold.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; internal set; } = 1f / 60f;
        public static float unscaledDeltaTime { get; internal set; } = 1f / 60f;
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float fixedDeltaTime { get; set; } = 1f / 60f;
    }

    /// <summary>
    /// Only two keys, numbered from 0 here, unlike Unity's KeyCode, where Escape is 27 and C is 99.
    /// </summary>
    public enum KeyCode { Escape, C }
    public enum TouchPhase { Began, Stationary, Ended }
    public enum RuntimePlatform { Android, IPhonePlayer }
    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static bool held, pressedThisFrame, releasedThisFrame, queuedPress, queuedRelease;
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        static readonly List<(KeyCode key, bool down)> queuedKeys = new List<(KeyCode, bool)>();

        public static Vector3 mousePosition { get; internal set; } = new Vector3(540, 960, 0);
        /// <summary>
        /// Only button 0 is tracked here, so GetMouseButton(1) or (2) is always false, unlike
        /// Unity, which also reports the right and middle buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) => button == 0 && pressedThisFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && releasedThisFrame;
        public static bool GetMouseButton(int button) => button == 0 && (held || pressedThisFrame);
        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
        /// <summary>
        /// The pointer also counts as one touch with fingerId 0 here, whereas in Unity mouse input
        /// produces no touches.
        /// </summary>
        public static int touchCount => held || pressedThisFrame || releasedThisFrame ? 1 : 0;
        public static Touch[] touches => touchCount == 0 ? new Touch[0] : new[]
        {
            new Touch
            {
                fingerId = 0, position = mousePosition,
                phase = pressedThisFrame ? TouchPhase.Began : releasedThisFrame ? TouchPhase.Ended : TouchPhase.Stationary
            }
        };

        internal static void Press(Vector2 position) { mousePosition = position; queuedPress = true; }
        internal static void Release(Vector2 position) { mousePosition = position; queuedRelease = true; }
        internal static void Key(KeyCode key, bool down) => queuedKeys.Add((key, down));

        // Input seen in a frame is what was queued before it, as a device delivers it between frames.
        internal static void BeginFrame()
        {
            pressedThisFrame = releasedThisFrame = false;
            keysDown.Clear();
            keysUp.Clear();
            if (queuedPress) { pressedThisFrame = true; held = true; queuedPress = false; }
            else if (queuedRelease) { releasedThisFrame = true; held = false; queuedRelease = false; }
            var later = new List<(KeyCode, bool)>();
            foreach (var (key, down) in queuedKeys)
            {
                if (down && !keysDown.Contains(key) && !keysUp.Contains(key)) { keysDown.Add(key); }
                else if (!down && !keysDown.Contains(key) && !keysUp.Contains(key)) { keysUp.Add(key); }
                else later.Add((key, down));
            }
            queuedKeys.Clear();
            queuedKeys.AddRange(later);
        }
    }

    public enum SystemLanguage { English }

    public static class Application
    {
        internal static string persistentDataFolder = Path.Combine(Path.GetTempPath(), "program-player");
        public static string persistentDataPath => persistentDataFolder;
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        /// <summary>
        /// Fixed here, where Unity reads the version from the player settings.
        /// </summary>
        public static string version => "1.0";
        public static string identifier => "com.program.game";
        public static RuntimePlatform platform => RuntimePlatform.Android; // the player runs as an Android phone
        internal static bool quitRequested;

        public static void OpenURL(string url) => Console.WriteLine("[OpenURL] " + url);
        /// <summary>
        /// Only prints and sets a flag that EngineHost.Run checks, while Unity's player closes.
        /// </summary>
        public static void Quit()
        {
            Console.WriteLine("[Application.Quit]");
            quitRequested = true;
        }
    }

    public static class Debug
    {
        static void Write(string prefix, object message)
        {
            string text = message?.ToString() ?? "Null";
            Console.WriteLine(prefix + text);
        }
        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("[Warning] ", message);
        public static void LogError(object message) => Write("[Error] ", message);
        public static void LogException(Exception e)
        {
            Console.WriteLine("[Exception] " + e);
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values;
        static bool dirty;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(FilePath))
                    foreach (string line in File.ReadAllLines(FilePath))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length < 3) continue;
                        string key = Unescape(p[1]), v = Unescape(p[2]);
                        values[key] = p[0] == "i" ? int.Parse(v, CultureInfo.InvariantCulture)
                            : p[0] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
                    }
                Engine.frameEnd += Flush;
                return values;
            }
        }
        static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// The first access subscribes Flush to Engine.frameEnd, so changes reach the file at the
        /// end of the frame instead of on Save or quit as in Unity, and there is no Save here.
        /// </summary>
        static void Set(string key, object v) { Values[key] = v; dirty = true; }
        public static void SetInt(string key, int value) => Set(key, value);
        public static void SetFloat(string key, float value) => Set(key, value);
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { Values.Clear(); dirty = true; }

        internal static void Flush()
        {
            if (!dirty || values == null) return;
            dirty = false;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, values.Select(kv =>
                (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + Escape(kv.Key) + "\t" +
                Escape(Convert.ToString(kv.Value, CultureInfo.InvariantCulture))));
        }

        internal static void Reload()
        {
            if (values != null) Engine.frameEnd -= Flush;
            values = null;
            dirty = false;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public static class Resources
    {
        internal static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        static string FindFile(string path)
        {
            string dir = Path.GetDirectoryName(Path.Combine(Root, path));
            if (!Directory.Exists(dir)) return null;
            string name = Path.GetFileName(path);
            return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name);
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        /// <summary>
        /// Any type other than Sprite, Texture2D or AudioClip gets a TextAsset of the file's text,
        /// where Unity returns null if the asset is not of that type. Those three types come back
        /// as empty placeholders that carry only the name.
        /// </summary>
        public static Object Load(string path, Type type)
        {
            string file = FindFile(path);
            if (file == null) return null;
            string name = Path.GetFileNameWithoutExtension(file);
            if (type == typeof(Sprite)) return new Sprite { name = name };
            if (type == typeof(Texture2D)) return new Texture2D(1, 1) { name = name };
            if (type == typeof(AudioClip)) return new AudioClip { name = name };
            return new TextAsset(File.ReadAllText(file)) { name = name };
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at portrait 1080 by 1920, where Unity reports the real screen.
        /// </summary>
        public static int width => 1080;
        public static int height => 1920;
    }

    // An orthographic camera looking down z: screen pixels (1080 x 1920) map onto the box of orthographicSize around it.
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Color backgroundColor = Color.black;
        public float aspect => (float)Screen.width / Screen.height;

        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.CompareTag("MainCamera"));

        float UnitsPerPixel => orthographicSize * 2 / Screen.height;
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            Vector3 c = transform.position;
            return new Vector3((w.x - c.x) / UnitsPerPixel + Screen.width / 2f, (w.y - c.y) / UnitsPerPixel + Screen.height / 2f, w.z - c.z);
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class SpaceAttribute : Attribute { public SpaceAttribute() { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    [AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class ContextMenu : Attribute { public ContextMenu(string itemName) { } }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    // What the player (stubs/Player) and the tests drive: the build list, the data folder, frames and input.
    public static class EngineHost
    {
        public static void SetBuildList(IEnumerable<(string name, Action build)> scenes) => Engine.buildList = scenes.ToList();
        public static void SetDataPath(string path)
        {
            Application.persistentDataFolder = path;
            PlayerPrefs.Reload();
        }
        public static void Start(int scene = 0) => Engine.LoadNow(scene);
        public static void Frame() => Engine.Frame();
        public static void Run(float seconds)
        {
            int frames = Mathf.RoundToInt(seconds * 60);
            for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Frame();
        }
        public static bool QuitRequested => Application.quitRequested;
        public static void Quit() => PlayerPrefs.Flush();
        public static void PointerDown(Vector2 position) => Input.Press(position);
        public static void PointerUp(Vector2 position) => Input.Release(position);
        public static void KeyDown(KeyCode key) => Input.Key(key, true);
        public static void KeyUp(KeyCode key) => Input.Key(key, false);
        public static IEnumerable<GameObject> GameObjects => Engine.gameObjects.Where(g => !g.destroyed);
        public static int ActiveScene => Engine.activeScene;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public int buildIndex { get; }
        public string name { get; }
        internal Scene(int index, string name) { buildIndex = index; this.name = name; }
    }

    public static class SceneManager
    {
        public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static Scene GetActiveScene() =>
            Engine.activeScene < 0 ? new Scene(-1, "") : new Scene(Engine.activeScene, Engine.buildList[Engine.activeScene].name);
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.buildList.Count)
            {
                Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded: it is not in the build settings.");
                return;
            }
            // Outside a frame the scene loads at once, while Unity's LoadScene finishes on the
            // next frame.
            if (Engine.inFrame) Engine.pendingScene = sceneBuildIndex;
            else Engine.LoadNow(sceneBuildIndex);
        }
        internal static void RaiseSceneLoaded(Scene scene)
        {
            if (sceneLoaded == null) return;
            foreach (Events.UnityAction<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try { handler(scene, LoadSceneMode.Single); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
    }
}
