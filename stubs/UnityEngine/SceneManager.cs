// Stand-in for the Unity engine (not Unity's code): scene loading. There are no scene files; the
// host builds each scene in a sceneLoaded handler, and what the handlers create is the scene.
using UnityEngine.Events;

namespace UnityEngine.SceneManagement {
    public struct Scene {
        private readonly string sceneName;
        internal Scene(string name) => sceneName = name;
        public string name => sceneName ?? "";
    }

    public enum LoadSceneMode { Single }

    public static class SceneManager {
        private static Scene active;
        internal static string pending;

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        // Loads at the end of the current frame, or of the next one when called between frames.
        public static void LoadScene(string sceneName) => pending = sceneName;

        public static Scene GetActiveScene() => active;

        // Objects not kept by DontDestroyOnLoad go; the handlers build the new scene, whose
        // Awake and OnEnable run once they have all returned (Start comes on the next frame).
        internal static void Load(string name) {
            foreach (GameObject g in EngineLoop.objects.ToArray())
                if (g.transform.parent is null && !g.keep && !g.asset) EngineLoop.Kill(g);
            active = new Scene(name);
            EngineLoop.building = true;
            try {
                sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            } finally {
                EngineLoop.building = false;
            }
            foreach (GameObject g in EngineLoop.objects.ToArray())
                if (!g.dead && g.transform.parent is null) EngineLoop.Refresh(g);
        }

        internal static void Reset() {
            active = default(Scene);
            pending = null;
            sceneLoaded = null;
        }
    }
}
