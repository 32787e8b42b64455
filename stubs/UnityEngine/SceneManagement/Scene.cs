// Stand-in for Unity: UnityEngine.SceneManagement.Scene, a handle to a loaded (empty) scene.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly int handle;

        internal Scene(int handle)
        {
            this.handle = handle;
        }

        internal int Handle => handle;

        public string name => SceneManager.Info(handle)?.name;
        public string path => SceneManager.Info(handle)?.path;
        public bool isLoaded => SceneManager.Info(handle)?.loaded ?? false;

        public bool IsValid() => SceneManager.Info(handle) != null;

        /// <summary>
        /// This never checks that the scene is loaded or valid and returns only roots whose scene
        /// handle matches, whereas Unity throws for an unloaded scene.
        /// </summary>
        public GameObject[] GetRootGameObjects()
        {
            var list = new List<GameObject>();
            foreach (var go in StandIn.EngineLoop.LiveGameObjectsSnapshot())
                if (go.transform.parent == null && SceneManager.HandleOf(go) == handle)
                    list.Add(go);
            return list.ToArray();
        }

        public static bool operator ==(Scene a, Scene b) => a.handle == b.handle;
        public static bool operator !=(Scene a, Scene b) => a.handle != b.handle;
        public override bool Equals(object other) => other is Scene s && s.handle == handle;
        public override int GetHashCode() => handle;
    }
}
