// Stand-in for the Unity engine (not Unity's code): time, logging, application, screen, input,
// resources and contacts. Input.Tap / PressKey, Resources.Add and Physics2D's methods are the
// stand-in's own: they let the host play the player, the asset files and the physics.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
    public static class Time {
        // The frame step × timeScale, fixed when the frame begins.
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public enum LogType { Error = 0, Warning = 2, Log = 3 }

    public static class Debug {
        public static void Log(object message) => Write(message, LogType.Log);
        public static void LogWarning(object message) => Write(message, LogType.Warning);
        public static void LogError(object message) => Write(message, LogType.Error);

        private static void Write(object message, LogType type) {
            string text = message == null ? "Null" : message.ToString();
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(text);
            Application.Raise(text, type);
        }
    }

    public static class Application {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        private static string dataPath;

        // (stand-in) settable; by default the folder "Game" under the local application data.
        public static string persistentDataPath {
            get {
                if (dataPath == null) {
                    string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    dataPath = Path.Combine(local == "" ? Path.GetTempPath() : local, "Game");
                    Directory.CreateDirectory(dataPath);
                }
                return dataPath;
            }
            set { dataPath = value; }
        }

        internal static void Raise(string text, LogType type) => logMessageReceived?.Invoke(text, "", type);
    }

    public static class Screen {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum TouchPhase { Began, Moved, Ended }

    public struct Touch {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode { Q = 113, X = 120 }

    // What the host taps or presses between frames is there during the next frame only.
    public static class Input {
        private static List<Touch> queued = new List<Touch>(), current = new List<Touch>();
        private static HashSet<KeyCode> queuedKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>();

        public static int touchCount => current.Count;
        public static Touch[] touches => current.ToArray();
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

        // (stand-in) a Began touch at a screen position, during the next frame.
        public static void Tap(Vector2 position) { queued.Add(new Touch { position = position, phase = TouchPhase.Began }); }
        // (stand-in) the key is down during the next frame.
        public static void PressKey(KeyCode key) => queuedKeys.Add(key);

        internal static void BeginFrame() {
            (current, queued) = (queued, current);
            (keys, queuedKeys) = (queuedKeys, keys);
        }

        internal static void EndFrame() { current.Clear(); keys.Clear(); }

        internal static void Reset() { queued.Clear(); queuedKeys.Clear(); EndFrame(); }
    }

    // Loads what (stand-in) Add registered, as a scene or asset file would hold it. A registered
    // GameObject is an asset: never found, woken or updated, only instantiated.
    public static class Resources {
        private static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Sprite> blanks = new Dictionary<string, Sprite>();

        public static void Add(string path, Object asset) {
            assets[path] = asset;
            if (asset is GameObject g) {
                g.asset = true;
                EngineLoop.Refresh(g);
            }
        }

        public static Object Load(string path) {
            return assets.TryGetValue(path, out Object found) && found ? found : null;
        }

        // An unregistered Sprite is a blank one named after the path's last part.
        public static Object Load(string path, Type systemTypeInstance) {
            Object found = Load(path);
            if (found) return systemTypeInstance.IsInstanceOfType(found) ? found : null;
            if (systemTypeInstance != typeof(Sprite)) return null;
            if (!blanks.TryGetValue(path, out Sprite blank))
                blanks[path] = blank = new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) };
            return blank;
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        internal static void Reset() { assets.Clear(); blanks.Clear(); }
    }

    // (stand-in) contacts the host reports; each needs a Collider2D on both objects. Nothing is
    // sent when either object is inactive or its collider disabled.
    public static class Physics2D {
        // OnCollisionEnter2D on both, each with a Collision2D of the other.
        public static void Collide(GameObject a, GameObject b) {
            if (!Touching(a, b)) return;
            Send(a, "OnCollisionEnter2D", new Collision2D(b));
            Send(b, "OnCollisionEnter2D", new Collision2D(a));
        }

        // OnTriggerEnter2D on both, each with the other's Collider2D.
        public static void Trigger(GameObject a, GameObject b) => Triggers(a, b, "OnTriggerEnter2D");

        // OnTriggerStay2D on both, each with the other's Collider2D.
        public static void Stay(GameObject a, GameObject b) => Triggers(a, b, "OnTriggerStay2D");

        private static void Triggers(GameObject a, GameObject b, string message) {
            if (!Touching(a, b)) return;
            Collider2D ca = Collider(a), cb = Collider(b);
            Send(a, message, cb);
            Send(b, message, ca);
        }

        private static bool Touching(GameObject a, GameObject b) {
            return a.activeInHierarchy && b.activeInHierarchy && Collider(a).enabled && Collider(b).enabled;
        }

        private static Collider2D Collider(GameObject g) {
            return g.GetComponent<Collider2D>() ?? throw new ArgumentException(g.name + " has no Collider2D");
        }

        private static void Send(GameObject g, string message, object value) {
            foreach (Component c in g.GetComponents<Component>())
                if (c is MonoBehaviour b && b.awake && !b.dead) EngineLoop.Call(b, message, value);
        }
    }
}
