// Stand-in for the Unity engine (not Unity's code): Object with its destroyed-is-null
// comparisons, Instantiate, Destroy and finding; Component, Behaviour and MonoBehaviour with
// coroutines; the attributes the scripts use.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine {
    public class Object {
        internal bool dead;

        public virtual string name { get; set; }

        // A destroyed object compares equal to null and converts to false.
        public static bool operator ==(Object a, Object b) {
            bool aNull = a is null || a.dead, bNull = b is null || b.dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object exists) => !(exists is null) && !exists.dead;
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static Object Instantiate(Object original) => EngineLoop.Clone(original, null, null);
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            return EngineLoop.Clone(original, position, rotation);
        }
        public static T Instantiate<T>(T original) where T : Object { return (T)EngineLoop.Clone(original, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
            return (T)EngineLoop.Clone(original, position, rotation);
        }

        // At the end of the frame, or once t seconds of scaled time have passed.
        public static void Destroy(Object obj, float t = 0f) => EngineLoop.DestroyLater(obj, t);

        public static void DontDestroyOnLoad(Object target) {
            GameObject g = target is Component c ? c.gameObject : target as GameObject;
            if (g is null) return;
            while (!(g.transform.parent is null)) g = g.transform.parent.gameObject;
            g.keep = true;
        }

        // Active objects only; the array is made with the asked type, so `as GameObject[]` works.
        public static Object[] FindObjectsOfType(Type type) {
            Object[] found = EngineLoop.objects.Where(g => g.activeInHierarchy)
                .SelectMany(g => g.comps.Prepend<Object>(g)).Where(type.IsInstanceOfType).ToArray();
            var result = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return result;
        }
    }

    public class Component : Object {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() => go.GetComponent<T>();
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public void SendMessage(string methodName, object value = null) => go.SendMessage(methodName, value);
    }

    public class Behaviour : Component {
        [SerializeField] private bool m_Enabled = true;

        public bool enabled {
            get { return m_Enabled; }
            set {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b) EngineLoop.Refresh(b);
            }
        }
    }

    public class MonoBehaviour : Behaviour {
        internal bool awake, on, started; // Awake done; OnEnable delivered; Start done

        public Coroutine StartCoroutine(IEnumerator routine) {
            if (!gameObject.activeInHierarchy) {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            var c = new Coroutine(this, routine);
            EngineLoop.routines.Add(c);
            c.Step();
            return c;
        }

        public void StopAllCoroutines() {
            foreach (Coroutine c in EngineLoop.routines.ToArray()) if (c.owner == (object)this) c.Stop();
        }
    }

    // A running coroutine: resumes once the frame is later than its last step and the scaled
    // clock has reached the time it waits for (null waits for the next frame).
    public sealed class Coroutine {
        internal readonly MonoBehaviour owner;
        private readonly IEnumerator routine;
        internal double due;
        internal int frame;
        internal bool stopped;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

        internal void Step() {
            frame = EngineLoop.frame;
            bool more = routine.MoveNext();
            if (stopped) return;
            if (!more) { Stop(); return; }
            due = EngineLoop.clock + (routine.Current is WaitForSeconds w ? w.seconds : 0f);
        }

        internal void Stop() { stopped = true; EngineLoop.routines.Remove(this); }
    }

    public sealed class WaitForSeconds {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }

    // AddComponent adds the named components first when the object lacks them.
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public sealed class RequireComponent : Attribute {
        internal readonly Type[] types;
        public RequireComponent(params Type[] requiredComponents) => types = requiredComponents;
    }
}
