// Stand-in for UnityEngine.SceneManagement: scenes are built by the start's registered builders instead of scene files.
using System;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        readonly SceneData _data;
        internal Scene(SceneData data) { _data = data; }
        internal SceneData Data { get { return _data; } }

        public string name { get { return _data?.Name; } }
        public int handle { get { return _data?.Handle ?? 0; } }
        public bool isLoaded { get { return _data != null && _data.IsLoaded; } }
        public bool IsValid() { return _data != null; }
        public GameObject[] GetRootGameObjects() { return Engine.Roots(_data).ToArray(); }

        public static bool operator ==(Scene a, Scene b) { return a._data == b._data; }
        public static bool operator !=(Scene a, Scene b) { return a._data != b._data; }
        public override bool Equals(object other) { return other is Scene s && s == this; }
        public override int GetHashCode() { return handle; }
    }

    public static class SceneManager
    {
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static event UnityAction<Scene> sceneUnloaded;

        public static int sceneCount { get { return Engine.Scenes.Count; } }
        public static Scene GetActiveScene() { return new Scene(Engine.ActiveScene); }
        public static Scene GetSceneAt(int index) { return new Scene(Engine.Scenes[index]); }
        /// <summary>
        /// In this stub, only an exact name matches, unlike Unity, which also accepts the scene's
        /// path.
        /// </summary>
        public static Scene GetSceneByName(string name) { return new Scene(Engine.Scenes.FirstOrDefault(s => s.Name == name)); }
        public static bool SetActiveScene(Scene scene) { return Engine.SetActiveScene(scene.Data); }

        /// <summary>Loads the scene at the start of the next frame, as Unity does.</summary>
        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.RequestLoad(sceneName, mode, null); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var operation = new AsyncOperation();
            return Engine.RequestLoad(sceneName, mode, operation) ? operation : null;
        }

        [Obsolete("Use SceneManager.UnloadSceneAsync.")]
        public static bool UnloadScene(string sceneName) { return Engine.Unload(GetSceneByName(sceneName).Data); }

        internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode) { sceneLoaded?.Invoke(scene, mode); }
        internal static void RaiseSceneUnloaded(Scene scene) { sceneUnloaded?.Invoke(scene); }
    }
}
