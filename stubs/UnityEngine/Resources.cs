// Stand-in for Unity: Resources, the assets built into the player: a path that names a file under Assets/ loads as a TextAsset, any other path as a blank placeholder of the asked type; unloading unused assets completes at once (nothing is held); FindObjectsOfTypeAll finds the scene's objects, active or not, and the ScriptableObjects made (loaded placeholder prefabs are not kept, so not found).
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object => Assets.Load<T>(path);

        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            var list = new List<T>();
            foreach (var o in EngineLoop.FindLive(typeof(T), true))
                list.Add((T)o);
            foreach (var so in ScriptableObject.Loaded())
                if (so is T t)
                    list.Add(t);
            return list.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            var op = new AsyncOperation();
            op.Complete();
            return op;
        }
    }
}
