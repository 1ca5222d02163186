// Stand-in for the Unity engine (not Unity's code): assets and built-in components that only keep
// state. Nothing is drawn, animated, heard or moved.
using System.Linq;

namespace UnityEngine {
    public class Sprite : Object { }

    public class RuntimeAnimatorController : Object { }

    public class Material : Object {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Renderer : Component {
        [SerializeField] private Material m_Material;
        private bool own;

        // Each renderer (and each clone of one) gets its own copy on first use.
        public Material material {
            get {
                if (!own) {
                    m_Material = new Material { name = m_Material ? m_Material.name : "Default", color = m_Material ? m_Material.color : new Color(1f, 1f, 1f) };
                    own = true;
                }
                return m_Material;
            }
        }
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;
        public Color color = new Color(1f, 1f, 1f);
        public bool flipX;
    }

    public class TextMesh : Component {
        public string text = "";
    }

    public class Animator : Behaviour {
        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        public void SetBool(string name, bool value) { }
        public void Play(string stateName) { }
    }

    // Play makes isPlaying true until Stop or until (stand-in) clipLength seconds of scaled time.
    public class Animation : Behaviour {
        public float clipLength = 0.5f;
        private double until = double.MinValue;

        public bool isPlaying => EngineLoop.clock < until - EngineLoop.Eps;
        public bool Play(string animation) { until = EngineLoop.clock + clipLength; return true; }
        public void Stop(string name) => until = double.MinValue;
    }

    public class ParticleSystem : Component {
        [SerializeField] private float m_Duration = 5f;
        private bool playing;

        public bool isPlaying => playing;
        public void Play(bool withChildren = true) => playing = true;
        public void Stop(bool withChildren = true) => playing = false;
        public MainModule main => new MainModule(this);

        public struct MainModule {
            private readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) => this.system = system;
            public float duration => system.m_Duration;
        }
    }

    // AddForce adds force × 0.02 to velocity; nothing moves the body.
    public class Rigidbody2D : Component {
        public Vector2 velocity;
        public float angularVelocity;
        public float gravityScale = 1f;

        public void AddForce(Vector2 force) => velocity = velocity + force * 0.02f;
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D { }

    // What OnCollisionEnter2D gets (see Physics2D): the other object of the contact.
    public class Collision2D {
        internal Collision2D(GameObject other) => gameObject = other;
        public GameObject gameObject { get; }
    }

    public class Camera : Behaviour {
        public float orthographicSize = 5f;

        // The enabled camera on an active object tagged MainCamera.
        public static Camera main {
            get {
                return GameObject.FindGameObjectsWithTag("MainCamera")
                    .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);
            }
        }
    }

    public class AudioSource : Behaviour {
        public float volume = 1f;
    }
}
