// Stand-in for Unity: Addressables; loads complete on the engine loop with the core's assets (a key naming a file under Assets/ gives a TextAsset, any other a blank placeholder of the type), scenes load empty, nothing is downloaded.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceLocations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;
using UnityEngine.StandIn;

namespace UnityEngine.AddressableAssets
{
    public static class Addressables
    {
        public enum MergeMode
        {
            None = 0,
            UseFirst = 0,
            Union = 1,
            Intersection = 2
        }

        private sealed class Loaded
        {
            public Object asset;
            public int count;
        }

        // Loaded assets by type and key, counted by their loads and releases.
        private static readonly Dictionary<(Type, string), Loaded> loaded = new Dictionary<(Type, string), Loaded>();
        private static readonly Dictionary<Object, (Type, string)> keyOf = new Dictionary<Object, (Type, string)>();
        // Instances made by InstantiateAsync, with the prefab they hold.
        private static readonly Dictionary<GameObject, GameObject> instances = new Dictionary<GameObject, GameObject>();

        /// <summary>The key's string: an AssetReference gives its runtime key, a location its primary key.</summary>
        private static string KeyString(object key)
        {
            switch (key)
            {
                case null:
                    return "";
                case AssetReference r:
                    return r.RuntimeKey?.ToString() ?? "";
                case IResourceLocation l:
                    return l.PrimaryKey;
                default:
                    return key.ToString();
            }
        }

        // The asset of the key, loaded once and counted.
        private static Object Acquire(Type type, string key)
        {
            var t = typeof(Object).IsAssignableFrom(type) ? type : typeof(Object);
            if (!loaded.TryGetValue((t, key), out var entry) || !Object.IsAlive(entry.asset))
            {
                var asset = Assets.Load(t, key);
                entry = new Loaded { asset = asset };
                loaded[(t, key)] = entry;
                if (asset != null)
                    keyOf[asset] = (t, key);
            }
            entry.count++;
            return entry.asset;
        }

        private static void ReleaseAsset(object obj)
        {
            // An object this registry never loaded is ignored silently here, whereas Addressables
            // logs an error saying it was not aware of the object and releases nothing.
            if (!(obj is Object o) || ReferenceEquals(o, null) || !keyOf.TryGetValue(o, out var k) || !loaded.TryGetValue(k, out var entry))
                return;
            if (--entry.count > 0)
                return;
            loaded.Remove(k);
            keyOf.Remove(o);
        }

        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(object key)
        {
            string k = KeyString(key);
            var op = AsyncOp.Start(k, () =>
            {
                var asset = Acquire(typeof(TObject), k);
                if (!(asset is TObject))
                    throw new InvalidKeyException(key, typeof(TObject));
                return asset;
            });
            return new AsyncOperationHandle<TObject>(op);
        }

        /// <summary>
        /// trackHandle is ignored: every instance is recorded, so ReleaseInstance always works on
        /// it, whereas in Addressables an instance made with trackHandle false cannot be released
        /// through the GameObject.
        /// </summary>
        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Transform parent = null, bool instantiateInWorldSpace = false, bool trackHandle = true) =>
            Instantiate(key, prefab => Object.Instantiate(prefab, parent, instantiateInWorldSpace));

        public static AsyncOperationHandle<GameObject> InstantiateAsync(object key, Vector3 position, Quaternion rotation, Transform parent = null, bool trackHandle = true) =>
            Instantiate(key, prefab => Object.Instantiate(prefab, position, rotation, parent));

        private static AsyncOperationHandle<GameObject> Instantiate(object key, Func<GameObject, GameObject> make)
        {
            string k = KeyString(key);
            var op = AsyncOp.Start(k, () =>
            {
                var prefab = (GameObject)Acquire(typeof(GameObject), k);
                var instance = make(prefab);
                instances[instance] = prefab;
                return instance;
            });
            return new AsyncOperationHandle<GameObject>(op);
        }

        /// <summary>Destroys an instance that InstantiateAsync made and releases its prefab; false for any other object.</summary>
        public static bool ReleaseInstance(GameObject instance)
        {
            if (ReferenceEquals(instance, null) || !instances.TryGetValue(instance, out var prefab))
                return false;
            instances.Remove(instance);
            ReleaseAsset(prefab);
            Object.Destroy(instance);
            return true;
        }

        public static bool ReleaseInstance(AsyncOperationHandle handle) => handle.Result is GameObject go && ReleaseInstance(go);

        public static bool ReleaseInstance(AsyncOperationHandle<GameObject> handle) => handle.Result is GameObject go && ReleaseInstance(go);

        public static void Release<TObject>(TObject obj) => ReleaseAsset(obj);

        public static void Release<TObject>(AsyncOperationHandle<TObject> handle) => Release((AsyncOperationHandle)handle);

        public static void Release(AsyncOperationHandle handle)
        {
            if (!handle.IsValid() || handle.op.RefCount <= 0)
                return;
            handle.op.RefCount--;
            if (handle.op.Result is GameObject go && instances.ContainsKey(go))
                ReleaseInstance(go);
            else
                ReleaseAsset(handle.op.Result);
        }

        /// <summary>Loads a scene (empty) under the key's name.</summary>
        public static AsyncOperationHandle<SceneInstance> LoadSceneAsync(object key, LoadSceneMode loadMode = LoadSceneMode.Single, bool activateOnLoad = true, int priority = 100)
        {
            string k = KeyString(key);
            var sceneOp = SceneManager.LoadSceneAsync(k, loadMode);
            sceneOp.priority = priority;
            sceneOp.allowSceneActivation = activateOnLoad;
            var op = AsyncOp.Pending(k);
            if (activateOnLoad)
                sceneOp.completed += _ => op.Finish(new SceneInstance { operation = sceneOp, Scene = SceneManager.GetSceneByName(k) }, null);
            else
                EngineLoop.NextFrame(() => op.Finish(new SceneInstance { operation = sceneOp }, null));
            return new AsyncOperationHandle<SceneInstance>(op);
        }

        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(AsyncOperationHandle<SceneInstance> handle, bool autoReleaseHandle = true) =>
            UnloadSceneAsync(handle.Result, autoReleaseHandle);

        /// <summary>
        /// autoReleaseHandle is ignored here, whereas Addressables releases the unload handle
        /// itself once the unload completes when it is true.
        /// </summary>
        public static AsyncOperationHandle<SceneInstance> UnloadSceneAsync(SceneInstance scene, bool autoReleaseHandle = true)
        {
            var op = AsyncOp.Pending(scene.Scene.name);
            var unload = scene.Scene.IsValid() ? SceneManager.UnloadSceneAsync(scene.Scene) : null;
            if (unload == null)
                EngineLoop.NextFrame(() => op.Finish(scene, null));
            else
                unload.completed += _ => op.Finish(scene, null);
            return new AsyncOperationHandle<SceneInstance>(op);
        }

        /// <summary>One location for each key: the file under Assets/ it names, or the key itself.</summary>
        public static AsyncOperationHandle<IList<IResourceLocation>> LoadResourceLocationsAsync(object key, Type type = null) =>
            LoadResourceLocationsAsync(new[] { key }, MergeMode.Union, type);

        /// <summary>
        /// The merge mode is ignored and every key yields exactly one location even when no asset
        /// answers to it, whereas Addressables merges the keys' locations by mode and gives an
        /// empty list for a key it does not know.
        /// </summary>
        public static AsyncOperationHandle<IList<IResourceLocation>> LoadResourceLocationsAsync(IEnumerable keys, MergeMode mode, Type type = null)
        {
            var list = new List<IResourceLocation>();
            foreach (var key in keys)
            {
                string k = KeyString(key);
                list.Add(new ResourceLocationBase(k, Assets.FindFile(k) ?? k, type ?? typeof(object)));
            }
            return new AsyncOperationHandle<IList<IResourceLocation>>(AsyncOp.Start("LoadResourceLocations", () => list));
        }

        /// <summary>Nothing is to be downloaded: every asset is local.</summary>
        public static AsyncOperationHandle<long> GetDownloadSizeAsync(object key) => new AsyncOperationHandle<long>(AsyncOp.Start("GetDownloadSize", () => 0L));

        public static AsyncOperationHandle<long> GetDownloadSizeAsync(IEnumerable keys) => GetDownloadSizeAsync((object)keys);

        /// <summary>
        /// The operation only completes with null, and autoReleaseHandle is ignored, whereas
        /// Addressables releases the handle when the download finishes if it is true.
        /// </summary>
        public static AsyncOperationHandle DownloadDependenciesAsync(object key, bool autoReleaseHandle = false) =>
            new AsyncOperationHandle(AsyncOp.Start("DownloadDependencies", () => null));

        public static AsyncOperationHandle DownloadDependenciesAsync(IEnumerable keys, MergeMode mode, bool autoReleaseHandle = false) =>
            new AsyncOperationHandle(AsyncOp.Start("DownloadDependencies", () => null));
    }

    public class InvalidKeyException : Exception
    {
        public InvalidKeyException(object key, Type type) : base($"No Location found for Key={key}, Type={type}")
        {
            Key = key;
            Type = type;
        }

        public object Key { get; }
        public Type Type { get; }
    }
}
