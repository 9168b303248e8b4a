// Stand-in for the rest of UnityEngine that the game calls: time, input, camera, application,
// PlayerPrefs, Resources, colliders, and the components that draw or sound nothing here.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; private set; }
        public static float time { get; private set; }
        internal static int frameCount { get; private set; }
        internal static void Advance(float p_unscaled) { deltaTime = p_unscaled * timeScale; time += deltaTime; frameCount++; }
        internal static void Reset() { timeScale = 1; deltaTime = 0; time = 0; frameCount = 0; }
    }

    /// <summary>One finger, reported by the host: Touch, Drag, Release.</summary>
    public static class Input
    {
        static bool _down, _held, _up;
        public static bool multiTouchEnabled;
        public static Vector3 mousePosition;
        public static bool GetMouseButtonDown(int button) { return button == 0 && _down; }
        public static bool GetMouseButton(int button) { return button == 0 && _held; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && _up; }
        /// <summary>
        /// Every axis reads 0 here; Unity returns its raw input and throws for an axis that is not
        /// set up.
        /// </summary>
        public static float GetAxisRaw(string axisName) { return 0; }
        public static void Touch(Vector3 p_position) { mousePosition = p_position; _down = _held = true; }
        public static void Drag(Vector3 p_position) { mousePosition = p_position; }
        public static void Release() { _up = _held; _held = _down = false; }
        internal static void EndFrame() { _down = _up = false; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Null until the host sets it; Unity's main is read-only and finds the camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main { get; set; }
        public float orthographicSize = 5;
        public int pixelWidth = 1080, pixelHeight = 1920;
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }
        /// <summary>
        /// Assumes an orthographic, unrotated camera and keeps p.z as world z, which Unity takes as
        /// distance from the camera; size 5 at 1080x1920 puts viewport (1, 1) at 2.8125 right of
        /// and 5 above the camera.
        /// </summary>
        public Vector3 ViewportToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (p.x - 0.5f) * 2 * orthographicSize * aspect, c.y + (p.y - 0.5f) * 2 * orthographicSize, p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 p) { return ViewportToWorldPoint(new Vector3(p.x / pixelWidth, p.y / pixelHeight, p.z)); }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, WindowsEditor }
    public enum SystemLanguage { Chinese, ChineseSimplified, ChineseTraditional, English }

    public static class Application
    {
        public static int targetFrameRate;
        public static bool runInBackground;
        /// <summary>
        /// Always Android and never the editor, unlike Unity, which reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static bool isEditor { get { return false; } }
        /// <summary>The folder the host gives for saves and settings.</summary>
        public static string persistentDataPath = Path.Combine(AppContext.BaseDirectory, "data");
        public static string dataPath { get { return persistentDataPath; } }
        public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }
        public static SystemLanguage systemLanguage
        {
            get
            {
                string n = CultureInfo.CurrentUICulture.Name;
                if (n.StartsWith("zh-Hant") || n == "zh-TW" || n == "zh-HK" || n == "zh-MO") return SystemLanguage.ChineseTraditional;
                return n.StartsWith("zh") ? SystemLanguage.ChineseSimplified : SystemLanguage.English;
            }
        }
        /// <summary>
        /// Logs only; Unity loads the scene.
        /// </summary>
        public static void LoadLevel(string name) { Console.WriteLine("[LoadLevel] " + name); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            get
            {
                byte[] hash = System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    /// <summary>Kept in a file under persistentDataPath, a key=value a line.</summary>
    public static class PlayerPrefs
    {
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, int> Read()
        {
            if (!File.Exists(FilePath)) return new Dictionary<string, int>();
            return File.ReadAllLines(FilePath).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]));
        }
        public static bool HasKey(string key) { return Read().ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return Read().TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            // Each SetInt rewrites the file at once; Unity holds prefs in memory until Save or
            // quit.
            File.WriteAllLines(FilePath, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string p_text) { text = p_text; }
    }

    /// <summary>What the host registered for a path, else a text file from the game's Resources folder.</summary>
    public static class Resources
    {
        static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
        /// <summary>Makes an asset for a path nothing registered (the host's blank placeholders).</summary>
        public static Func<string, Object> placeholder;
        public static void Register(string path, Object asset) { _assets[path] = asset; }
        public static void Clear() { _assets.Clear(); }
        public static Object Load(string path)
        {
            if (_assets.TryGetValue(path, out Object asset)) return asset;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            // Unknown paths get the host's placeholder, which is cached, whereas Unity returns
            // null.
            asset = placeholder == null ? null : placeholder(path);
            if (asset != null) _assets[path] = asset;
            return asset;
        }
        public static Object Load(string path, Type type) { Object o = Load(path); return type.IsInstanceOfType(o) ? o : null; }
        public static T Load<T>(string path) where T : Object { return Load(path) as T; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class GUI
    {
        /// <summary>
        /// Always false; Unity's button returns true when clicked.
        /// </summary>
        public static bool Button(Rect position, string text) { return false; }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className) { }
        /// <summary>
        /// Builds T from the field name instead of reading the Java static field as Unity does.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return (T)Activator.CreateInstance(typeof(T), fieldName); }
        public void Call(string methodName, params object[] args)
        {
            Console.WriteLine("[device] " + methodName + "(" + string.Join(", ", args.Select(a => a is object[] arr ? string.Join(", ", arr) : a)) + ")");
        }
        public void Dispose() { }
    }
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public class Collider : Behaviour { }
    public class Rigidbody2D : Component { }

    public abstract class Collider2D : Behaviour
    {
        public bool isTrigger;
        internal abstract Vector2 Extents { get; }
        internal abstract bool IsCircle { get; }
        internal bool Overlaps(Collider2D o)
        {
            Vector3 a = transform.position, b = o.transform.position;
            Vector2 ea = Extents, eb = o.Extents;
            if (IsCircle && o.IsCircle) return Vector3.Distance(a, b) < ea.x + eb.x;
            // Uses position and scale only; Unity's physics also applies collider offset and
            // rotation.
            if (!IsCircle && !o.IsCircle) return Math.Abs(a.x - b.x) < ea.x + eb.x && Math.Abs(a.y - b.y) < ea.y + eb.y;
            Vector3 circle = IsCircle ? a : b, box = IsCircle ? b : a;
            Vector2 r = IsCircle ? ea : eb, half = IsCircle ? eb : ea;
            float dx = Math.Max(Math.Abs(circle.x - box.x) - half.x, 0), dy = Math.Max(Math.Abs(circle.y - box.y) - half.y, 0);
            return dx * dx + dy * dy < r.x * r.x;
        }
    }
    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
        internal override bool IsCircle { get { return true; } }
        internal override Vector2 Extents
        {
            get { Vector3 s = transform.lossyScale; float r = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)); return new Vector2(r, r); }
        }
    }
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        internal override bool IsCircle { get { return false; } }
        internal override Vector2 Extents
        {
            get { Vector3 s = transform.lossyScale; return new Vector2(Math.Abs(size.x * s.x) / 2, Math.Abs(size.y * s.y) / 2); }
        }
    }

    // Components that draw or sound nothing here.
    public class Sprite : Object { }
    public class Material : Object { }
    public class SpriteRenderer : Behaviour
    {
        public int sortingOrder;
        public Color color = Color.white;
    }
    public class Canvas : Behaviour { public int sortingOrder; }
    public class LineRenderer : Behaviour
    {
        public void SetPosition(int index, Vector3 position) { }
    }
    public class Animator : Behaviour
    {
        public void Play(string stateName) { }
    }
    public class ParticleSystem : Component
    {
        public struct MainModule { public float duration; }
        public MainModule main = new MainModule { duration = 1 };
        // Nothing is drawn, so playing and stopping leave nothing to do.
        public void Play(bool withChildren = true) { }
        public void Stop(bool withChildren = true) { }
    }
    public class AudioClip : Object
    {
        /// <summary>A blank clip lasts a short fixed time.</summary>
        public float length = 0.5f;
    }
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, spatialBlend, maxDistance;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Stays true until Stop, whereas Unity clears it when a non-looping clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }
}
