// Stand-in for the Unity engine (not Unity's code): GameObject (components, activation, messages,
// finding) and Transform / RectTransform (hierarchy and plain 2D placement, no matrices).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public sealed class GameObject : Object {
        internal readonly List<Component> comps = new List<Component>();
        internal bool asset, keep; // registered with Resources; kept by DontDestroyOnLoad

        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; private set; }

        // A RectTransform among the types becomes the transform.
        public GameObject(string name, params Type[] components) {
            this.name = name;
            bool rect = components.Any(t => typeof(RectTransform).IsAssignableFrom(t));
            transform = rect ? new RectTransform() : new Transform();
            Attach(transform);
            EngineLoop.objects.Add(this);
            foreach (Type t in components) Add(t);
        }

        // Not in a scene (destroyed, an asset, or under an inactive parent) is not active.
        public bool activeInHierarchy {
            get {
                return !dead && activeSelf && !asset
                    && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
            }
        }

        public void SetActive(bool value) {
            if (activeSelf == value) return;
            activeSelf = value;
            EngineLoop.Refresh(this);
        }

        public T GetComponent<T>() {
            foreach (Component c in comps) if (c is T found) return found;
            return default(T);
        }

        public T[] GetComponents<T>() => comps.OfType<T>().ToArray();

        public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }

        internal Component Add(Type type) {
            if (typeof(Transform).IsAssignableFrom(type)) {
                if (type.IsInstanceOfType(transform)) return transform;
                Debug.LogError("AddComponent: " + name + " already has a " + transform.GetType().Name);
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type t in req.types) if (!comps.Any(t.IsInstanceOfType)) Add(t);
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour b) EngineLoop.Refresh(b);
            return c;
        }

        internal void Attach(Component c) { c.go = this; comps.Add(c); }

        // Calls the method, private too, on every MonoBehaviour here; value goes to a parameter.
        public void SendMessage(string methodName, object value = null) {
            bool received = false;
            foreach (Component c in comps.ToArray())
                if (c is MonoBehaviour b && !b.dead) received |= EngineLoop.Call(b, methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        // Active objects only. "A/B/C" is a path from a root object named A.
        public static GameObject Find(string name) {
            string[] path = name.TrimStart('/').Split('/');
            foreach (GameObject g in EngineLoop.objects.ToArray()) {
                if (g.name != path[0]) continue;
                if (path.Length == 1 && g.activeInHierarchy) return g;
                if (path.Length > 1 && g.transform.parent is null) {
                    GameObject found = Walk(g.transform, path, 1);
                    if (found) return found;
                }
            }
            return null;
        }

        private static GameObject Walk(Transform t, string[] path, int i) {
            if (i == path.Length) return t.gameObject.activeInHierarchy ? t.gameObject : null;
            foreach (Transform child in t.children) {
                if (child.name != path[i]) continue;
                GameObject found = Walk(child, path, i + 1);
                if (found) return found;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws
        /// for it.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) {
            return EngineLoop.objects.Where(g => g.tag == tag && g.activeInHierarchy).ToArray();
        }
    }

    // World position is the parent's world position plus localPosition; world angles add up the
    // same way (enough for the game's turns about z). Scale never affects placement.
    public class Transform : Component {
        [SerializeField] private Vector3 m_Position, m_Euler;
        [SerializeField] private Vector3 m_Scale = new Vector3(1f, 1f, 1f);
        private Transform m_Parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get { return m_Position; } set { m_Position = value; } }
        public Vector3 localScale { get { return m_Scale; } set { m_Scale = value; } }

        /// <summary>
        /// Unlike Unity, a rotated parent does not turn the child's offset: the local position is
        /// added as it stands.
        /// </summary>
        public Vector3 position {
            get { return m_Parent is null ? m_Position : m_Parent.position + m_Position; }
            set { m_Position = m_Parent is null ? value : value - m_Parent.position; }
        }

        public Vector3 eulerAngles {
            get { return Quaternion.Euler(m_Parent is null ? m_Euler : m_Parent.eulerAngles + m_Euler).eulerAngles; }
            set { m_Euler = m_Parent is null ? value : value - m_Parent.eulerAngles; }
        }

        public Quaternion rotation {
            get { return Quaternion.Euler(eulerAngles); }
            set { eulerAngles = value.eulerAngles; }
        }

        public void Rotate(Vector3 axis, float angle) => m_Euler = m_Euler + axis * angle;

        // Setting the parent keeps the world position and angles; null makes a root.
        public Transform parent {
            get { return m_Parent; }
            set { SetParent(value, true); }
        }

        internal void SetParent(Transform p, bool keepWorld) {
            if (ReferenceEquals(p, m_Parent)) return;
            for (Transform q = p; !(q is null); q = q.m_Parent) if (ReferenceEquals(q, this)) return;
            Vector3 pos = position, euler = eulerAngles;
            m_Parent?.children.Remove(this);
            m_Parent = p;
            p?.children.Add(this);
            // With keepWorld false this returns before EngineLoop.Refresh, so moving under an
            // inactive parent sends no OnDisable (nor OnEnable the other way), unlike Unity.
            if (!keepWorld) return;
            position = pos;
            eulerAngles = euler;
            EngineLoop.Refresh(gameObject);
        }

        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetAsFirstSibling() {
            // A root object keeps its place in this stub, unlike Unity, which moves it first among
            // the scene's root objects.
            if (m_Parent is null) return;
            m_Parent.children.Remove(this);
            m_Parent.children.Insert(0, this);
        }
    }

    // anchoredPosition3D is the localPosition; rect is (stand-in) settable.
    public class RectTransform : Transform {
        public Rect rect;

        public Vector3 anchoredPosition3D { get { return localPosition; } set { localPosition = value; } }
        public Vector2 anchoredPosition {
            get { return anchoredPosition3D; }
            set { anchoredPosition3D = new Vector3(value.x, value.y, anchoredPosition3D.z); }
        }
    }
}
