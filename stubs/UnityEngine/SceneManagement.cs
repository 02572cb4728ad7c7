// Stand-in for the Unity engine's scenes. A scene is only a name: loading one makes it the active
// scene, destroys the objects of the scene it replaces (not those kept by DontDestroyOnLoad) and
// raises sceneLoaded.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public struct Scene
    {
        internal int Handle;
        private string _name;

        internal Scene(int handle, string name)
        {
            Handle = handle;
            _name = name;
        }

        public string name
        {
            get { return _name; }
        }

        public int handle
        {
            get { return Handle; }
        }

        public int buildIndex
        {
            // Always -1 here, unlike Unity, which gives the scene's index in the build settings
            // and -1 only for a scene not in them.
            get { return -1; }
        }

        public bool isLoaded
        {
            get { return Handle != 0; }
        }

        public bool IsValid()
        {
            return Handle != 0;
        }

        public GameObject[] GetRootGameObjects()
        {
            var roots = new List<GameObject>();
            foreach (var go in Engine.LiveObjects())
            {
                if (go.scene.Handle == Handle && go.transform.parent == null)
                {
                    roots.Add(go);
                }
            }
            return roots.ToArray();
        }

        public static bool operator ==(Scene a, Scene b)
        {
            return a.Handle == b.Handle;
        }

        public static bool operator !=(Scene a, Scene b)
        {
            return a.Handle != b.Handle;
        }

        public override bool Equals(object obj)
        {
            return obj is Scene other && other.Handle == Handle;
        }

        public override int GetHashCode()
        {
            return Handle;
        }
    }

    public static class SceneManager
    {
        private static int _nextHandle = 2;
        private static Scene _active = new Scene(1, "Main");
        private static readonly List<Scene> Loaded = new List<Scene> { _active };

        internal static readonly Scene DontDestroyScene = new Scene(-1, "DontDestroyOnLoad");

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        public static int sceneCount
        {
            get { return Loaded.Count; }
        }

        public static Scene GetActiveScene()
        {
            return _active;
        }

        public static Scene GetSceneAt(int index)
        {
            return Loaded[index];
        }

        public static Scene GetSceneByName(string name)
        {
            return Loaded.Find(s => s.name == name);
        }

        public static bool SetActiveScene(Scene scene)
        {
            if (!Loaded.Contains(scene))
            {
                return false;
            }
            var previous = _active;
            _active = scene;
            activeSceneChanged?.Invoke(previous, scene);
            return true;
        }

        public static void LoadScene(string sceneName)
        {
            LoadScene(sceneName, LoadSceneMode.Single);
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.NextFrame(() => Load(sceneName, mode));
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return LoadSceneAsync(sceneName, LoadSceneMode.Single);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var operation = new SceneOperation();
            operation.Begin(() => Load(sceneName, mode));
            return operation;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            // Any name gives an operation here, and the last loaded scene can be unloaded, unlike
            // Unity, which refuses both.
            var operation = new SceneOperation();
            operation.Begin(() => Unload(GetSceneByName(sceneName)));
            return operation;
        }

        private static void Load(string sceneName, LoadSceneMode mode)
        {
            // Any name loads here as an empty scene, unlike Unity, which logs an error and loads
            // nothing for a scene not in the build settings.
            var scene = new Scene(_nextHandle++, sceneName);
            if (mode == LoadSceneMode.Single)
            {
                foreach (var old in Loaded.ToArray())
                {
                    Unload(old);
                }
            }
            Loaded.Add(scene);
            if (mode == LoadSceneMode.Single)
            {
                Time.timeSinceLevelLoad = 0f;
                SetActiveScene(scene);
            }
            sceneLoaded?.Invoke(scene, mode);
        }

        private static void Unload(Scene scene)
        {
            if (!Loaded.Remove(scene))
            {
                return;
            }
            foreach (var root in scene.GetRootGameObjects())
            {
                Engine.DestroyNow(root);
            }
            sceneUnloaded?.Invoke(scene);
        }

        internal static void ResetScenes()
        {
            Loaded.Clear();
            _active = new Scene(_nextHandle++, "Main");
            Loaded.Add(_active);
        }

        /// <summary>Finishes on a later frame, once allowSceneActivation lets it.</summary>
        private sealed class SceneOperation : AsyncOperation
        {
            public void Begin(Action work)
            {
                Engine.NextFrame(() => Poll(work));
            }

            private void Poll(Action work)
            {
                if (!allowSceneActivation)
                {
                    progress = 0.9f;
                    Engine.NextFrame(() => Poll(work));
                    return;
                }
                work();
                Finish();
            }
        }
    }
}
