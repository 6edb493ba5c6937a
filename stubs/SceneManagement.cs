// Stand-in for the Unity engine's scene loading and event delegates, not rebuilt: scenes hold nothing,
// so loading or unloading one only raises the events.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
}

namespace UnityEngine.SceneManagement
{
    using UnityEngine.Events;

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public enum LoadSceneMode { Single, Additive }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "MenuScene" };

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene, Scene> activeSceneChanged;
        public static event UnityAction<Scene> sceneUnloaded;

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        /// <summary>
        /// This raises sceneLoaded, and for Single also activeSceneChanged, at once before
        /// returning, and loads nothing; Unity loads over later frames and raises them only when
        /// loading completes.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var scene = new Scene { name = sceneName };
            if (sceneLoaded != null) sceneLoaded(scene, mode);
            if (mode == LoadSceneMode.Single)
            {
                var old = active;
                active = scene;
                if (activeSceneChanged != null) activeSceneChanged(old, scene);
            }
            return new AsyncOperation();
        }

        public static void UnloadScene(string sceneName)
        {
            if (sceneUnloaded != null) sceneUnloaded(new Scene { name = sceneName });
        }

        internal static void Clear()
        {
            sceneLoaded = null;
            activeSceneChanged = null;
            sceneUnloaded = null;
        }
    }
}
