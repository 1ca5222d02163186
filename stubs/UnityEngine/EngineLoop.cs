// Stand-in for the Unity engine (not Unity's code): the frame loop the host drives (EngineLoop is
// the stand-in's own), and behind it the life cycle by reflection, coroutines, Destroy,
// Instantiate's cloning and the null filling of serialised fields before Awake.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GooglePlayGames;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class EngineLoop {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
        internal static int frame;
        internal static double clock;  // seconds of scaled time
        internal static bool building; // inside sceneLoaded handlers: Awake waits until they return
        internal const double Eps = 1e-5;

        // One frame: Start where due, Update, coroutines, then the pending destroys and scene load.
        public static void Frame(float dt = 1f / 60f) {
            frame++;
            // No cap is put on the frame's deltaTime here, unlike Unity, which limits it by
            // Time.maximumDeltaTime.
            Time.deltaTime = dt * Time.timeScale;
            clock += Time.deltaTime;
            Input.BeginFrame();
            foreach (MonoBehaviour b in Behaviours()) {
                if (!Running(b) || b.started) continue;
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours()) if (Running(b) && b.started) Call(b, "Update");
            foreach (Coroutine c in routines.ToArray())
                if (!c.stopped && c.frame < frame && clock >= c.due - Eps) c.Step();
            Input.EndFrame();
            string load = SceneManager.pending;
            SceneManager.pending = null;
            RunDestroys();
            if (load != null) SceneManager.Load(load);
            RunDestroys();
        }

        public static void Run(float seconds, float dt = 1f / 60f) {
            for (int n = (int)Math.Ceiling(seconds / dt - 1e-4); n > 0; n--) Frame(dt);
        }

        // A fresh engine: quit, everything destroyed, all pending work and registrations dropped.
        public static void Reset() {
            foreach (MonoBehaviour b in Behaviours())
                if (b.awake && b.gameObject.activeInHierarchy) Safely(() => Call(b, "OnApplicationQuit"));
            foreach (GameObject g in objects.ToArray()) if (g.transform.parent is null) Safely(() => Kill(g));
            objects.Clear();
            routines.Clear();
            doomed.Clear();
            frame = 0;
            clock = 0;
            building = false;
            Time.deltaTime = 0f;
            Time.timeScale = 1f;
            Input.Reset();
            Resources.Reset();
            SceneManager.Reset();
            Social.ResetStandIn();
            PlayGamesPlatform.ResetStandIn();
            Advertisement.ResetStandIn();
            AudioCenter.ResetStandIn();
        }

        private static void Safely(Action a) {
            try { a(); } catch (Exception e) { Debug.LogError("EngineLoop.Reset: " + e); }
        }

        private static List<MonoBehaviour> Behaviours() {
            var all = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
                foreach (Component c in g.comps) if (c is MonoBehaviour b) all.Add(b);
            return all;
        }

        private static bool Running(MonoBehaviour b) {
            return !b.dead && b.awake && b.enabled && b.gameObject.activeInHierarchy;
        }

        // ---- life cycle ----

        // Brings a behaviour in line with its object: Awake once live, then OnEnable / OnDisable as
        // object and behaviour turn on and off. Coroutines end when the object is not active.
        internal static void Refresh(MonoBehaviour b) {
            bool live = !b.dead && b.gameObject.activeInHierarchy;
            if (!live) b.StopAllCoroutines();
            if (live && !b.awake) {
                if (building) return;
                b.awake = true;
                FillNulls(b, 0);
                Call(b, "Awake");
                live = !b.dead && b.gameObject.activeInHierarchy;
            }
            bool want = live && b.awake && b.enabled;
            if (want == b.on) return;
            b.on = want;
            Call(b, want ? "OnEnable" : "OnDisable");
        }

        internal static void Refresh(GameObject g) {
            foreach (Component c in g.comps.ToArray()) if (c is MonoBehaviour b) Refresh(b);
            foreach (Transform t in g.transform.children.ToArray()) Refresh(t.gameObject);
        }

        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        // Calls a script's method of that name, public or private, with value when it takes one.
        internal static bool Call(MonoBehaviour b, string name, object value = null) {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m)) {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    foreach (MethodInfo candidate in t.GetMethods(Declared))
                        if (candidate.Name == name && !candidate.IsGenericMethod && candidate.GetParameters().Length <= 1) { m = candidate; break; }
                methods[(type, name)] = m;
            }
            if (m == null) return false;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1) {
                Type pt = ps[0].ParameterType;
                args = new[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
            }
            // An exception from a script's Awake, Start, Update or other message leaves this call
            // and the frame unfinished, unlike Unity, which logs it and goes on with the other
            // scripts.
            m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }

        // ---- destroying ----

        internal static void DestroyLater(Object obj, float t) {
            if (obj) doomed.Add((obj, clock + t));
        }

        private static void RunDestroys() {
            for (int i = 0; i < doomed.Count; ) {
                if (doomed[i].due > clock + Eps) { i++; continue; }
                Object obj = doomed[i].obj;
                doomed.RemoveAt(i);
                Kill(obj);
            }
        }

        // Destroys at once: OnDisable, then OnDestroy, on the object and all its children.
        internal static void Kill(Object obj) {
            if (obj is null || obj.dead) return;
            if (obj is Transform) { Debug.LogError("Destroying a Transform is not allowed"); return; }
            var tree = new List<GameObject>();
            if (obj is GameObject g) Collect(g, tree);
            List<Component> parts = obj is Component only ? new List<Component> { only } : tree.SelectMany(x => x.comps).ToList();
            foreach (MonoBehaviour b in parts.OfType<MonoBehaviour>()) if (b.on) { b.on = false; Call(b, "OnDisable"); }
            foreach (MonoBehaviour b in parts.OfType<MonoBehaviour>()) if (b.awake) Call(b, "OnDestroy");
            obj.dead = true;
            foreach (Component c in parts) { c.dead = true; (c as MonoBehaviour)?.StopAllCoroutines(); }
            if (obj is Component comp) comp.gameObject.comps.Remove(comp);
            (obj as GameObject)?.transform.SetParent(null, false);
            foreach (GameObject x in tree) { x.dead = true; objects.Remove(x); }
        }

        private static void Collect(GameObject g, List<GameObject> tree) {
            tree.Add(g);
            foreach (Transform t in g.transform.children) Collect(t.gameObject, tree);
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation) {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject root = Build(source, map);
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
            root.name = source.name + "(Clone)";
            root.transform.position = position ?? source.transform.position;
            root.transform.rotation = rotation ?? source.transform.rotation;
            Refresh(root);
            return map[original];
        }

        // The same objects, names, tags, layers, activity and component types, woken by nothing.
        private static GameObject Build(GameObject source, Dictionary<Object, Object> map) {
            var g = new GameObject(source.name, source.transform.GetType());
            g.tag = source.tag;
            g.layer = source.layer;
            g.activeSelf = source.activeSelf;
            map[source] = g;
            map[source.transform] = g.transform;
            foreach (Component c in source.comps) {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children)
                Build(child.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth) {
            foreach (FieldInfo f in Fields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
        }

        // Objects inside the clone map to their clones; arrays, lists and [Serializable] instances
        // are copied by value, as Unity's serialiser does.
        private static object CopyValue(object v, Dictionary<Object, Object> map, int depth) {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || depth > 10) return v;
            if (v is Array a) {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (v is IList list) {
                var copy = (IList)Activator.CreateInstance(t);
                foreach (object e in list) copy.Add(CopyValue(e, map, depth + 1));
                return copy;
            }
            object instance = Activator.CreateInstance(t, true);
            CopyFields(v, instance, map, depth + 1);
            return instance;
        }

        // ---- serialised fields ----

        private static readonly Dictionary<Type, List<FieldInfo>> fields = new Dictionary<Type, List<FieldInfo>>();

        // Public or [SerializeField], not static, const, readonly or [NonSerialized], of a type
        // Unity serialises.
        private static List<FieldInfo> Fields(Type type) {
            if (fields.TryGetValue(type, out List<FieldInfo> list)) return list;
            list = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(Declared))
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsInitOnly
                        && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serialised(f.FieldType)) list.Add(f);
            fields[type] = list;
            return list;
        }

        private static bool Serialised(Type t) {
            if (Leaf(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serialised(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialised(t.GetGenericArguments()[0]);
            return PlainSerializable(t);
        }

        // Values, strings and Unity objects: kept as they are, never filled or walked into.
        private static bool Leaf(Type t) => t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t);

        private static bool PlainSerializable(Type t) {
            return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false)
                && !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t)
                && t.Assembly != typeof(object).Assembly;
        }

        // Before Awake: null arrays, lists and [Serializable] instances become empty ones, and so
        // inside the [Serializable] instances reached.
        private static void FillNulls(object o, int depth) {
            if (depth > 10) return;
            foreach (FieldInfo f in Fields(o.GetType())) {
                Type t = f.FieldType;
                if (Leaf(t)) continue;
                object v = f.GetValue(o);
                if (v == null) {
                    v = t.IsArray ? Array.CreateInstance(t.GetElementType(), 0) : Activator.CreateInstance(t, true);
                    f.SetValue(o, v);
                }
                if (v is IList list) {
                    Type e = t.IsArray ? t.GetElementType() : t.GetGenericArguments()[0];
                    if (!PlainSerializable(e)) continue;
                    for (int i = 0; i < list.Count; i++) {
                        if (list[i] == null) list[i] = Activator.CreateInstance(e, true);
                        FillNulls(list[i], depth + 1);
                    }
                } else {
                    FillNulls(v, depth + 1);
                }
            }
        }
    }
}
