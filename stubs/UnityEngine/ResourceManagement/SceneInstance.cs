// Stand-in for Unity: Addressables' SceneInstance, the scene a scene load brought in (it loads empty), activated later if the load asked so.
using UnityEngine.SceneManagement;

namespace UnityEngine.ResourceManagement.ResourceProviders
{
    public struct SceneInstance
    {
        internal AsyncOperation operation;

        public Scene Scene { get; internal set; }

        /// <summary>Lets a scene loaded with activateOnLoad false finish loading.</summary>
        public AsyncOperation ActivateAsync()
        {
            if (operation != null)
                operation.allowSceneActivation = true;
            return operation;
        }
    }
}
