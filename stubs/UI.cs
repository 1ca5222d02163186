// Stand-in for Unity's UnityEngine.UI (not the real engine): UI components that keep state only;
// nothing is drawn. Button.Press() is the stand-in for a tap on the button.
using UnityEngine.Events;

namespace UnityEngine.UI {
    public class Graphic : MonoBehaviour {
        public Color color = new Color(1f, 1f, 1f);
    }

    public class Text : Graphic {
        public string text = "";
    }

    public class Image : Graphic {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour {
        public bool interactable = true;
        // The Image on the selectable's own object (null when there is none).
        public Image image { get { return GetComponent<Image>(); } }
    }

    public class Button : Selectable {
        private readonly UnityEvent clicked = new UnityEvent();
        public UnityEvent onClick { get { return clicked; } }

        // (stand-in) What a tap on the button does: onClick runs only while the button's object
        // is active in the hierarchy and the button is interactable.
        public void Press() {
            if (gameObject.activeInHierarchy && interactable) clicked.Invoke();
        }
    }

    // (stand-in) what Slider and Scrollbar share: a value, and setting a different one raises
    // onValueChanged with it.
    public abstract class ValueSelectable : Selectable {
        [SerializeField] private float m_Value;
        private readonly UnityEvent<float> changed = new UnityEvent<float>();
        public UnityEvent<float> onValueChanged { get { return changed; } }
        public float value {
            get { return m_Value; }
            set { if (m_Value == value) return; m_Value = value; changed.Invoke(value); }
        }
    }

    public class Slider : ValueSelectable { }

    public class Scrollbar : ValueSelectable { }
}
