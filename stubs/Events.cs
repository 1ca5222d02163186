// Stand-in for Unity's UnityEngine.Events (not the real engine): plain listener lists, so the
// UI stand-ins can raise onClick and onValueChanged.
using System.Collections.Generic;

namespace UnityEngine.Events {
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent {
        private readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveAllListeners() { calls.Clear(); }
        // A copy is walked, so a listener may add or remove listeners while the event runs.
        public void Invoke() {
            foreach (UnityAction call in calls.ToArray()) call();
        }
    }

    public class UnityEvent<T0> {
        private readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { calls.Add(call); }
        public void Invoke(T0 arg0) {
            foreach (UnityAction<T0> call in calls.ToArray()) call(arg0);
        }
    }
}
