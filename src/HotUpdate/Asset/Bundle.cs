/*
 * Keeps one registry of AssetBundles keyed by bundle name, shared by every load and release call.
 * Initialize creates the main loaders and loads the manifest that GetDependencies and GetHash
 * read, so those only work after its callback. Async loads go to an idle main loader or wait in a
 * queue that is drained one asset per Update; sync loads and dependencies force a loader at once.
 * Each handed-out request id maps to its asset in invoking until released. Released assets return
 * to a pool, and failed ones are remembered by name. The sweeps from AssetReleaseRule choose what
 * to release.
 */
using AOT;
using HotUpdate.Event;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Asset
{
    public static class Bundle
    {
        private static AssetBundleManifest manifest;
        /// <summary>
        /// Creates maxLoader main loaders up front. If the manifest bundle fails to load, callback
        /// never runs and no Update or sweep hooks are registered.
        /// </summary>
        public static void Initialize(int maxLoader, Action callback)
        {
            maxMainLoader = maxLoader;

            for (var j = 0; j < maxLoader; j++)
            {
                mainLoaders.Add(new BundleLoader(true));
            }

            AssetLoader.LoadAssetBundleAsync(AssetHelper.GetABName("AssetBundles_" + Singleton<VersionManager>.Ins.AssetVersion), AssetTotalType.AssetBundle, (ab) =>
            {
                if (ab != null)
                {
                    manifest = ab.LoadAsset<AssetBundleManifest>("AssetBundleManifest");
                    Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdate, -1);
                    AssetReleaseRule.OnTimerClear.Add(OnTimerClearUnUsed);
                    AssetReleaseRule.OnMemoryClear.Add(OnMemoryClearUnUsed);
                    callback?.Invoke();
                }
            });
        }

        /// <summary>
        /// Returns direct dependencies only; deeper levels are reached because each dependency load
        /// runs its own loader. Returns null rather than an empty array.
        /// </summary>
        public static string[] GetDependencies(string name)
        {
            var array = manifest.GetDirectDependencies(name);
            if (array == null || array.Length == 0)
            {
                return null;
            }

            return array;
        }

        /// <summary>
        /// An invalid hash is logged, but a name is still built from it and returned.
        /// </summary>
        public static string GetHash(string name)
        {
            var hash = manifest.GetAssetBundleHash(name).ToString();
            if (!AssetHelper.IsValidABHash(hash))
            {
                LogUtil.LogError("根据资源名获取资源哈希失败：" + name);
            }
            return AssetHelper.GetABName(hash);
        }



        /// <summary>
        /// errors holds only names of failed assets that have already been released; a failed asset
        /// still registered reports false here.
        /// </summary>
        public static bool IsError(string path)
        {
            return errors.Contains(AssetHelper.GetABName(path));
        }

        public static bool HasAsset(string path, bool isAB = false)
        {
            return assets.ContainsKey(isAB ? path : AssetHelper.GetABName(path));
        }

        public static bool HasAccessedAsset(string path)
        {
            Asset asset;
            return assets.TryGetValue(AssetHelper.GetABName(path), out asset) && asset.State == AssetState.Loaded;
        }

        public static Asset GetAsset(string path)
        {
            Asset asset;
            if (assets.TryGetValue(AssetHelper.GetABName(path), out asset))
            {
                return asset;
            }
            return null;
        }

        public static T GetAssetWithoutInvoke<T>(string path) where T : UnityEngine.Object
        {
            Asset asset;
            if (assets.TryGetValue(AssetHelper.GetABName(path), out asset))
            {
                return asset.GetAssetWithoutInvoke<T>();
            }
            return null;
        }

        /// <summary>
        /// Registers a bundle loaded elsewhere. If the name already has an entry, that entry is
        /// left as it is and ab is not attached.
        /// </summary>
        public static void AddAsset(string path, UnityEngine.AssetBundle ab)
        {
            if (ab == null)
            {
                return;
            }

            // Lowercased first; a name already ending in .ab is kept, any other path is converted
            // to a bundle name.
            path = path.ToLower();
            if (!path.EndsWith(".ab"))
            {
                path = AssetHelper.GetABName(path);
            }

            Asset asset;
            if (!assets.TryGetValue(path, out asset))
            {
                asset = TakeAsset();
                asset.Initialize(path, null, true);
                assets.Add(path, asset);
                asset.SetAssetBundle(ab);
            }
        }

        /// <summary>
        /// Returns a request id for Release(id, ...), or -1 when the name is empty, known bad or in
        /// error. In those -1 cases the callback runs with null.
        /// </summary>
        public static int LoadAsync<T>(string name, Action<int, T> callback) where T : UnityEngine.Object
        {
            if (string.IsNullOrEmpty(name))
            {
                callback?.Invoke(-1, null);
                return -1;
            }

            var id = -1;

            name = AssetHelper.GetABName(name);
            if (errors.Contains(name))
            {
                callback?.Invoke(id, null);
                return id;
            }

            Asset asset;
            assets.TryGetValue(name, out asset);
            if (asset == null)
            {
                asset = TakeAsset();
                asset.Initialize(name, typeof(T), true);
                assets.Add(name, asset);
                // Without force this is null when no main loader is idle, and the asset goes to
                // the back of waits for LoaderLoadWaits.
                var loader = TakeLoader(false);
                if (loader != null)
                {
                    loader.Load(asset);
                }
                else
                {
                    waits.Add(asset);
                }
            }

            if (asset.State == AssetState.Error)
            {
                callback?.Invoke(id, null);
                return id;
            }
            // For an already loaded asset, a fresh id is recorded and the callback runs
            // synchronously before this method returns.
            if (asset.State == AssetState.Loaded)
            {
                id = AssetModule.GetSerId();
                invoking.Add(id, asset);
                callback?.Invoke(id, asset.GetAsset<T>());
                return id;
            }

            // Assets created as dependencies or by AddAsset have no type yet, so the first typed
            // request sets it.
            if (asset.AssetType == null)
            {
                asset.SetAssetType(typeof(T));
            }
            // Here the id comes from AddLoadedCallback. Either way it is stored in invoking so
            // that Release(id) can find the asset.
            id = asset.AddLoadedCallback((round, res) =>
            {
                callback?.Invoke(round, res as T);
            });
            invoking.Add(id, asset);
            return id;
        }

        /// <summary>
        /// Synchronous load that hands out no id, so release it by name; it always uses a forced
        /// loader and never waits in the queue.
        /// </summary>
        public static T Load<T>(string name) where T : UnityEngine.Object
        {
            name = AssetHelper.GetABName(name);
            if (errors.Contains(name))
            {
                return null;
            }

            Asset asset;
            assets.TryGetValue(name, out asset);
            if (asset == null)
            {
                asset = TakeAsset();
                asset.Initialize(name, typeof(T), false);
                assets.Add(name, asset);
                // With Async false, the loader opens the bundle with AssetBundle.LoadFromFile
                // instead of going through AssetLoader.
                TakeLoader(true).Load(asset);
                return asset.GetAsset<T>();
            }

            if (asset.State == AssetState.Loaded)
            {
                return asset.GetAsset<T>();
            }

            if (asset.State == AssetState.Error)
            {
                return null;
            }

            // A queued asset is pulled from waits and switched to synchronous, so it loads now
            // rather than when a main loader frees up.
            if (asset.State == AssetState.NotLoad)
            {
                waits.Remove(asset);
                asset.ChangeAsync(false);
                TakeLoader(true).Load(asset);
                return asset.GetAsset<T>();
            }

            // An async load already in flight is not turned synchronous; it is logged and null is
            // returned.
            if (asset.State == AssetState.Loading)
            {
                LogUtil.LogError("资源己在异步加载中，现又请求同步加载:" + name);
            }

            return null;
        }

        /// <summary>
        /// Like LoadAsync but with no id and a plain callback. action runs immediately when the
        /// asset is loaded, failed or known bad.
        /// </summary>
        public static void Preload<T>(string name, Action action) where T : UnityEngine.Object
        {
            name = AssetHelper.GetABName(name);
            if (errors.Contains(name))
            {
                if (action != null)
                {
                    action();
                }
                return;
            }

            Asset asset;
            assets.TryGetValue(name, out asset);
            if (asset == null)
            {
                asset = TakeAsset();
                asset.Initialize(name, typeof(T), true);
                assets.Add(name, asset);
                var loader = TakeLoader(false);
                if (loader != null)
                {
                    loader.Load(asset);
                }
                else
                {
                    // Inserted at the front of waits, so preloads are dispatched before queued
                    // LoadAsync requests.
                    waits.Insert(0, asset);
                }
            }


            if (asset.State == AssetState.Error || asset.State == AssetState.Loaded)
            {
                if (action != null)
                {
                    action();
                }
            }
            else if (action != null)
            {
                asset.AddPreloadCallback(action);
            }

        }

        /// <summary>
        /// Called by BundleLoader for each manifest dependency, so name is already a bundle name
        /// and is not converted; action receives success or failure.
        /// </summary>
        public static void LoadDependencie(string name, bool async, Action<bool> action)
        {
            if (errors.Contains(name))
            {
                action(false);
                return;
            }
            // shader.ab is reported as loaded without being registered or loaded here.
            if (name == "shader.ab")
            {
                action(true);
                return;
            }

            Asset asset;
            assets.TryGetValue(name, out asset);
            if (asset == null)
            {
                asset = TakeAsset();
                asset.Initialize(name, null, async);
                assets.Add(name, asset);
                asset.AddParentLoadedCallback(action);
                // A forced loader means dependencies start at once instead of queueing behind
                // other loads.
                TakeLoader(true).Load(asset);
            }
            else
            {
                if (asset.State == AssetState.Error)
                {
                    action(false);
                    return;
                }
                if (asset.State == AssetState.Loaded)
                {
                    asset.Invoking();
                    action(true);
                    return;
                }
                if (asset.State == AssetState.NotLoad)
                {
                    waits.Remove(asset);
                    asset.ChangeAsync(async);
                    asset.AddParentLoadedCallback(action);
                    TakeLoader(true).Load(asset);
                    return;
                }
                // If the dependency is already loading in the same mode, the parent just waits on
                // that load.
                if (asset.Async == async)
                {
                    asset.AddParentLoadedCallback(action);
                    return;
                }
                // On a mode mismatch the error is logged and success is reported at once, so the
                // parent continues without waiting for this dependency.
                LogUtil.LogError("LoadDependencie,文件己是异步加载中，现又请求同步加载：" + name);
                action(true);
            }
        }

        /// <summary>
        /// Only ids present in invoking count; an unknown or already released id is ignored.
        /// </summary>
        public static void Release(int id, bool immedClear)
        {
            Asset asset;
            if (invoking.TryGetValue(id, out asset))
            {
                invoking.Remove(id);
                asset.UnInvoking();
                // A request that is still pending detaches its callback, and the asset is released
                // if ReleaseEnabled, whatever immedClear says.
                if (asset.State == AssetState.NotLoad || asset.State == AssetState.Loading)
                {
                    asset.RemoveLoadedCallback(id);
                    if (asset.ReleaseEnabled)
                    {
                        ReleaseAsset(asset);
                    }
                    return;
                }

                // A loaded asset released without immedClear stays registered until the timer or
                // memory sweep removes it.
                if (immedClear && asset.ReleaseEnabled)
                {
                    ReleaseAsset(asset);
                }
            }
        }




        /// <summary>
        /// Invoking ids for the asset stay in place until the asset itself is released. The
        /// ImmedRelease tag makes a non-immediate call release at once.
        /// </summary>
        public static void Release(string name, bool immedClear)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            name = AssetHelper.GetABName(name);
            Asset asset;
            if (assets.TryGetValue(name, out asset))
            {
                asset.UnInvoking();

                if (immedClear && asset.ReleaseEnabled)
                {
                    ReleaseAsset(asset);
                }
                else if (!immedClear && asset.ReleaseEnabled && asset.ImmedRelease)
                {
                    ReleaseAsset(asset);
                }
            }
        }

        public static void ReleaseAll(string name, bool immedClear)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            name = AssetHelper.GetABName(name);
            Asset asset;
            if (assets.TryGetValue(name, out asset))
            {
                // Drops every use at once; unlike Release by name, the ImmedRelease tag is not
                // checked here.
                asset.UnInvokingAll();

                if (immedClear && asset.ReleaseEnabled)
                {
                    ReleaseAsset(asset);
                } 
            }
        }

        /// <summary>
        /// Only direct dependencies are touched, in reverse order of the manifest's list, and only
        /// once the asset has loaded or failed.
        /// </summary>
        public static void UnInvokingDependencies(Asset asset, float untime)
        {
            if (asset.State == AssetState.Loaded || asset.State == AssetState.Error)
            {
                var array = Bundle.GetDependencies(asset.AssetName);
                if (array != null && array.Length > 0)
                {
                    for (var i = array.Length - 1; i >= 0; --i)
                    {
                        if (assets.TryGetValue(array[i], out asset))
                        {
                            asset.UnInvoking(untime);
                        }
                    }
                }
            }
        }

        public static void RemoveErrorInvoking(int id)
        {
            Asset asset;
            if (invoking.TryGetValue(id, out asset))
            {
                if (asset.State == AssetState.Error)
                {
                    invoking.Remove(id);
                }
            }
        }

        private static void OnUpdate()
        {
            //检查等待加载队列
            LoaderLoadWaits();
        }
        /// <summary>
        /// Dispatches at most one queued asset per frame, to the idle main loader with the highest
        /// index. Example: 3 queued assets take at least 3 frames even with 2 idle loaders.
        /// </summary>
        private static void LoaderLoadWaits()
        {
            if (waits.Count > 0)
            {
                BundleLoader loader = null;
                for (var i = mainLoaders.Count - 1; i >= 0; --i)
                {
                    if (!mainLoaders[i].Loading)
                    {
                        loader = mainLoaders[i];
                        break;
                    }
                }

                if (loader != null)
                {
                    var asset = waits[0];
                    waits.RemoveAt(0);
                    loader.Load(asset);
                }
            }
        }
        /// <summary>
        /// Releases each ReleaseEnabled asset that failed or has been unused for at least time
        /// seconds, ignoring the NotTimerRelease and NotMemoryRelease tags. Candidates are gathered
        /// first because ReleaseAsset removes entries from assets, which must not change during the
        /// foreach.
        /// </summary>
        public static void ClearUnUsed(float time)
        {
            var curr = Time.time;
            var array = new List<Asset>();
            foreach (var kv in assets)
            {
                if (!kv.Value.ReleaseEnabled)
                {
                    continue;
                }

                if (kv.Value.State == AssetState.Error || curr - kv.Value.UnUsedTime >= time)
                {
                    array.Add(kv.Value);
                }
            }

            for (var i = array.Count - 1; i >= 0; --i)
            {
                ReleaseAsset(array[i]);
            }
            array.Clear();

        }
        /// <summary>
        /// Uses the same test as ClearUnUsed but skips NotTimerRelease and measures from the passed
        /// time. Example: at time 300 with interval 120, an asset unused since 170 goes and one
        /// unused since 200 stays.
        /// </summary>
        private static bool OnTimerClearUnUsed(float time, float interval)
        {
            var array = new List<Asset>();
            foreach (var kv in assets)
            {
                if (!kv.Value.ReleaseEnabled || kv.Value.NotTimerRelease)
                {
                    continue;
                }

                if (kv.Value.State == AssetState.Error || time - kv.Value.UnUsedTime >= interval)
                {
                    array.Add(kv.Value);
                }
            }

            for (var i = array.Count - 1; i >= 0; --i)
            {
                ReleaseAsset(array[i]);
            }
            var released = array.Count > 0;
            array.Clear();
            return released;
        }

        /// <summary>
        /// Sorts the ReleaseEnabled, non-NotMemoryRelease assets with Asset.ReleaseComparer and
        /// releases the first count of them. Example: 25 candidates with count 10 release and
        /// return 10; 4 candidates return 4.
        /// </summary>
        public static int OnMemoryClearUnUsed(float time, int count)
        {
            var array = new List<Asset>();
            foreach (var kv in assets)
            {
                if (!kv.Value.ReleaseEnabled || kv.Value.NotMemoryRelease)
                {
                    continue;
                }

                array.Add(kv.Value);
            }

            if (array.Count > 0)
            {
                array.Sort(Asset.ReleaseComparer);
                count = (array.Count > count) ? count : array.Count;
                for (var i = count - 1; i >= 0; --i)
                {
                    ReleaseAsset(array[i]);
                }
                array.Clear();

                return count;
            }

            return 0;
        }
        private static Asset TakeAsset()
        {
            if (pools.Count > 0)
            {
                return pools.Pop();
            }
            return new Asset();
        }

        /// <summary>
        /// Removing the asset also drops every id pointing to it, so later Release(id) calls for
        /// those ids do nothing.
        /// </summary>
        private static void ReleaseAsset(Asset asset)
        {
            assets.Remove(asset.AssetName);
            var ids = new List<int>();
            foreach (var kv in invoking)
            {
                if (ReferenceEquals(kv.Value, asset))
                {
                    ids.Add(kv.Key);
                }
            }
            for (var i = ids.Count - 1; i >= 0; --i)
            {
                invoking.Remove(ids[i]);
            }
            // A failed asset's name goes into errors, so later loads of that name fail fast
            // without retrying.
            if (asset.State == AssetState.Error)
            {
                errors.Add(asset.AssetName);
            }
            else if (asset.State == AssetState.NotLoad)
            {
                // A queued asset leaves waits, so LoaderLoadWaits never dispatches a released
                // object.
                waits.Remove(asset);
            }
            asset.Release();

            // The pool is capped at 256; released assets beyond that are not kept.
            if (pools.Count < 256)
            {
                pools.Push(asset);
            }
        }
        /// <summary>
        /// Persistent loaders that serve the wait queue; maxMainLoader is their target count.
        /// </summary>
        private static readonly List<BundleLoader> mainLoaders = new List<BundleLoader>();
        private static int maxMainLoader = 0;
        private static readonly Dictionary<string, Asset> assets = new Dictionary<string, Asset>();
        private static readonly Dictionary<int, Asset> invoking = new Dictionary<int, Asset>();
        /// <summary>
        /// Assets waiting for an idle main loader, taken from the front; Preload puts its entries
        /// at the front.
        /// </summary>
        private static readonly List<Asset> waits = new List<Asset>();
        private static readonly List<string> errors = new List<string>();
        private static readonly Stack<Asset> pools = new Stack<Asset>();
        private static readonly Stack<BundleLoader> loaderPools = new Stack<BundleLoader>();

        /// <summary>
        /// Has effect only when loading from bundles. When shrinking, busy loaders stay and are
        /// trimmed later by TakeLoader once they are idle.
        /// </summary>
        public static void DynamicMaxMainLoader(int maxLoader)
        {
            if (Singleton<AssetModule>.Ins.IsLoadFromBundle)
            {
                maxMainLoader = maxLoader;
                if (maxMainLoader > mainLoaders.Count)
                {
                    mainLoaders.Add(new BundleLoader(true));
                }
                else if (maxMainLoader < mainLoaders.Count)
                {
                    BundleLoader loader;
                    for (var i = mainLoaders.Count - 1; i >= 0; --i)
                    {
                        loader = mainLoaders[i];
                        if (!loader.Loading && mainLoaders.Count > maxMainLoader)
                        {
                            mainLoaders.RemoveAt(i);
                            loader.IsMain = false;
                            ReleaseLoader(loader);
                        }
                    }
                }            
            }

        }
        /// <summary>
        /// Scans main loaders from the end, removing and pooling idle ones beyond maxMainLoader
        /// along the way. Without force it returns null if none is idle. With force it falls back
        /// to a pooled or new non-main loader, which never counts toward the limit.
        /// </summary>
        private static BundleLoader TakeLoader(bool force)
        {
            BundleLoader loader;
            for (var i = mainLoaders.Count - 1; i >= 0; --i)
            {
                loader = mainLoaders[i];
                if (!loader.Loading)
                {
                    if (mainLoaders.Count > maxMainLoader)
                    {
                        mainLoaders.RemoveAt(i);
                        loader.IsMain = false;
                        ReleaseLoader(loader);
                    }
                    else
                    {
                        return mainLoaders[i];
                    }
                }
            }

            if (force)
            {
                if (loaderPools.Count > 0)
                {
                    return loaderPools.Pop();
                }
                return new BundleLoader(false);
            }

            return null;
        }

        /// <summary>
        /// Main loaders are not pooled, since they stay in mainLoaders and simply become idle;
        /// non-main loaders are pooled up to 50.
        /// </summary>
        public static void ReleaseLoader(BundleLoader loader)
        {
            if (!loader.IsMain && loaderPools.Count < 50)
            {
                loaderPools.Push(loader);
            }
        }        
    }
}
