// Stand-in for Unity: Resources, the assets built into the player: a path that names a file under Assets/ loads as a TextAsset, any other path as a blank placeholder of the asked type; unloading unused assets completes at once (nothing is held).
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Assets.Load<T>(path);

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
