// Stand-in for Unity: UnityEngine.SceneManagement.SceneManager; scenes load empty on the next frame and raise Unity's events.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine.SceneManagement
{
    public enum LocalPhysicsMode
    {
        None = 0,
        Physics2D = 1,
        Physics3D = 2
    }

    public enum LoadSceneMode
    {
        Single = 0,
        Additive = 1
    }

    public static class SceneManager
    {
        internal sealed class SceneInfo
        {
            public int handle;
            public string name;
            public string path;
            public int buildIndex;
            public bool loaded;
        }

        private const int DontDestroyOnLoadHandle = -1;
        private static readonly List<SceneInfo> scenes = new List<SceneInfo>();
        private static readonly SceneInfo dontDestroyScene = new SceneInfo { handle = DontDestroyOnLoadHandle, name = "DontDestroyOnLoad", path = "", buildIndex = -1, loaded = true };
        private static int nextHandle = 1;
        private static SceneInfo active;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;
        public static event Action<Scene, Scene> activeSceneChanged;

        static SceneManager()
        {
            // The first scene here is always named Main, with build index 0 and path
            // Assets/Scenes/Main.unity, where Unity opens the first scene its build settings list.
            active = NewScene("Main", 0);
            active.loaded = true;
        }

        private static SceneInfo NewScene(string name, int buildIndex)
        {
            var info = new SceneInfo { handle = nextHandle++, name = name, path = "Assets/Scenes/" + name + ".unity", buildIndex = buildIndex };
            scenes.Add(info);
            return info;
        }

        internal static int ActiveHandle => active.handle;

        internal static SceneInfo Info(int handle)
        {
            if (handle == DontDestroyOnLoadHandle)
                return dontDestroyScene;
            foreach (var s in scenes)
                if (s.handle == handle)
                    return s;
            return null;
        }

        internal static int HandleOf(GameObject go)
        {
            var root = go.transform.root.gameObject;
            return root.dontDestroyOnLoad ? DontDestroyOnLoadHandle : root.sceneHandle;
        }

        public static Scene GetActiveScene() => new Scene(active.handle);

        public static bool SetActiveScene(Scene scene)
        {
            var info = Info(scene.Handle);
            if (info == null || !info.loaded || info == dontDestroyScene)
                return false;
            if (info == active)
                return true;
            var previous = active;
            active = info;
            activeSceneChanged?.Invoke(new Scene(previous.handle), new Scene(info.handle));
            return true;
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (var s in scenes)
                if (s.name == name || s.path == name)
                    return new Scene(s.handle);
            return new Scene(0);
        }

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) => Begin(sceneName, mode, new AsyncOperation());

        public static AsyncOperation LoadSceneAsync(string sceneName) => LoadSceneAsync(sceneName, LoadSceneMode.Single);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            Begin(sceneName, mode, op);
            return op;
        }

        // The load happens at the start of a later frame, once the operation allows activation.
        private static void Begin(string sceneName, LoadSceneMode mode, AsyncOperation op)
        {
            // Progress is set to 0.9 at once and stays there until activation is allowed, whereas
            // Unity's loading progress rises from 0 while the scene loads.
            op.progress = 0.9f;
            void Step()
            {
                if (!op.allowSceneActivation)
                {
                    EngineLoop.NextFrame(Step);
                    return;
                }
                Load(sceneName, mode);
                op.Complete();
            }
            EngineLoop.NextFrame(Step);
        }

        private static void Load(string sceneName, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                EngineLoop.DestroySceneObjects();
                foreach (var s in scenes.ToArray())
                {
                    s.loaded = false;
                    scenes.Remove(s);
                    sceneUnloaded?.Invoke(new Scene(s.handle));
                }
            }
            // Any name loads here, as an empty scene with build index -1, while Unity refuses,
            // with a logged error, a scene not added to the build settings and gives a loaded
            // scene its build index.
            var info = NewScene(sceneName, -1);
            info.loaded = true;
            sceneLoaded?.Invoke(new Scene(info.handle), mode);
            if (mode == LoadSceneMode.Single)
            {
                var previous = active;
                active = info;
                activeSceneChanged?.Invoke(new Scene(previous.handle), new Scene(info.handle));
            }
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) => UnloadSceneAsync(GetSceneByName(sceneName));

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            var info = Info(scene.Handle);
            if (info == null || info == dontDestroyScene || scenes.Count <= 1)
            {
                Debug.LogError("Unloading the last loaded scene or an invalid scene is not supported");
                return null;
            }
            var op = new AsyncOperation { progress = 0.9f };
            EngineLoop.NextFrame(() =>
            {
                foreach (var go in scene.GetRootGameObjects())
                    Object.DestroyImmediate(go);
                info.loaded = false;
                scenes.Remove(info);
                if (active == info)
                {
                    var previous = active;
                    active = scenes[0];
                    activeSceneChanged?.Invoke(new Scene(previous.handle), new Scene(active.handle));
                }
                sceneUnloaded?.Invoke(new Scene(info.handle));
                op.Complete();
            });
            return op;
        }
    }
}
