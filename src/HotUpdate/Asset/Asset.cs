/*
 * Tracks one loadable asset through its states: DoLoad moves it from NotLoad to Loading, and
 * SetAssetBundle, the async completion handler or Initialize(UObject) end it in Loaded, or in
 * Error when no bundle arrived. Callers queue loaded, parent and preload callbacks while it is
 * NotLoad or Loading, and all three lists are drained once the load ends. A use count raised by
 * Invoking and lowered by UnInvoking, together with UnUsedTime, decides whether Release may run
 * and how AssetReleaseComparer orders candidates. Release unloads the bundle and resets the fields
 * back to NotLoad.
 */
using System.Collections.Generic;
using AOT;
using UnityEngine;
using System.IO;
using UObject = UnityEngine.Object;

namespace HotUpdate.Asset
{
    public class Asset
    {
        /// <summary>
        /// Shared comparer that orders release candidates by priority, then by unused time.
        /// </summary>
        public static AssetReleaseComparer ReleaseComparer { get; private set; } = new AssetReleaseComparer();

        /// <summary>
        /// Loaded callbacks keyed by the serial id from AssetModule.GetSerId; the key lets
        /// RemoveLoadedCallback cancel one and is passed back as the callback's first argument.
        /// </summary>
        private readonly Dictionary<int, System.Action<int, UObject>> callbacks
            = new Dictionary<int, System.Action<int, UObject>>();

        private readonly List<System.Action<bool>> parentCallbacks = new List<System.Action<bool>>();
        private readonly List<System.Action> preloadCallbacks = new List<System.Action>();
        /// <summary>
        /// Number of current uses; it only changes while Loaded, every delivered loaded or parent
        /// callback adds one, and InvokedClearing clamps it at zero.
        /// </summary>
        private int invoked;

        private AssetBundle ab;
        private UObject asset;
        /// <summary>
        /// Set once an object load from the bundle has been started or done, so GetAsset&lt;T&gt;
        /// does not load a second time; Release clears it.
        /// </summary>
        private bool isLoadedAsset = false;

        private AssetBundleRequest request;

        public AssetState State { get; private set; }

        public string AssetName { get; private set; }

        public System.Type AssetType { get; private set; }

        public bool Async { get; private set; }

        public float UnUsedTime { get; private set; }

        public bool ReleaseEnabled
        {
            get
            {
                // An asset in Error can always be released; otherwise it needs zero uses, must not
                // be mid-load and must have no pending loaded or parent callbacks. Pending preload
                // callbacks do not block release.
                return State == AssetState.Error ||
                       ((invoked <= 0) && (State != AssetState.Loading) && (LoadedCallbackCount <= 0));
            }
        }

        private int LoadedCallbackCount
        {
            get { return callbacks.Count + parentCallbacks.Count; }
        }
        
        public bool NotMemoryRelease { get; set; }

        public bool NotTimerRelease { get; set; }
        
        public bool ImmedRelease { get; set; }
        
        public AssetReleasePriority ReleasePriority { get; set; }

        /// <summary>
        /// Sets name, type and async mode for a new load and puts the asset back to NotLoad;
        /// callbacks and the use count are left as they are.
        /// </summary>
        public void Initialize(string name, System.Type type, bool async)
        {
            AssetName = name;
            AssetType = type;
            Async = async;

            State = AssetState.NotLoad;
            isLoadedAsset = false;
        }

        /// <summary>
        /// Finishes the asset with a directly supplied object: each waiting loaded and parent
        /// callback gets it and adds one use, then preload callbacks run. Unlike OnAssetLoaded it
        /// leaves ab unset and does not update UnUsedTime.
        /// </summary>
        public void Initialize(UObject asset)
        {
            this.asset = asset;
            State = AssetState.Loaded;
            isLoadedAsset = true;

            foreach (var callback in callbacks)
            {
                Invoking();
                callback.Value(callback.Key, asset);
            }

            callbacks.Clear();

            // Parent and preload callbacks run from last registered to first.
            for (var i = parentCallbacks.Count - 1; i >= 0; i--)
            {
                Invoking();
                parentCallbacks[i](true);
            }

            parentCallbacks.Clear();

            for (var i = preloadCallbacks.Count - 1; i >= 0; i--)
            {
                preloadCallbacks[i]();
            }

            preloadCallbacks.Clear();
        }

        public bool ChangeAsync(bool value)
        {
            // Asking for the current mode always succeeds; switching is only allowed before
            // loading starts. For example an async asset in Loading returns false for
            // ChangeAsync(false) and stays async.
            if (Async != value)
            {
                if (State != AssetState.NotLoad) return false;
                Async = value;
            }

            return true;
        }

        public void SetAssetType(System.Type type)
        {
            // The first type given wins, and only before the load finishes.
            if (AssetType == null)
                if (State == AssetState.NotLoad || State == AssetState.Loading)
                    AssetType = type;
        }

        public void SetAssetBundle(AssetBundle ab)
        {
            // With a known type the object is loaded at once by the file name without folder or
            // extension, so a name ending in hero.prefab loads entry hero. An async load returns
            // early and finishes in OnAsyncCompleted; a scene bundle stores the bundle itself as
            // the asset. With no type only the bundle is kept and GetAsset<T> loads the object
            // later as T.
            this.ab = ab;
            if (ab != null)
            {
                if (AssetType != null)
                {
                    isLoadedAsset = true;
                    if (!ab.isStreamedSceneAssetBundle)
                    {
                        if (Async)
                        {
                            request = ab.LoadAssetAsync(Path.GetFileNameWithoutExtension(AssetName), AssetType);
                            request.completed += OnAsyncCompleted;
                            return;
                        }

                        asset = ab.LoadAsset(Path.GetFileNameWithoutExtension(AssetName), AssetType);
                    }
                    else
                    {
                        asset = ab;
                    }

                    AssetType = null;
                    InitAsset();
                }
            }
            else
            {
                LogUtil.LogError("资源加载失败：ab包为空，AssetName=" + AssetName);
            }

            // Reached for a synchronous load, a type-less bundle or a null bundle; OnAssetLoaded
            // picks Loaded or Error from whether ab is set.
            OnAssetLoaded();
        }

        public int AddLoadedCallback(System.Action<int, UObject> action)
        {
            // Callbacks are only queued before the load ends; -1 tells the caller the asset is
            // already Loaded or Error and must be read directly.
            if (State == AssetState.NotLoad || State == AssetState.Loading)
            {
                int id = AssetModule.GetSerId();
                callbacks.Add(id, action);
                return id;
            }

            return -1;
        }

        /// <summary>
        /// Removing an unknown or already delivered id does nothing.
        /// </summary>
        public void RemoveLoadedCallback(int id)
        {
            callbacks.Remove(id);
        }

        public void AddParentLoadedCallback(System.Action<bool> action)
        {
            if (State == AssetState.NotLoad || State == AssetState.Loading)
            {
                parentCallbacks.Add(action);
            }
        }

        public void AddPreloadCallback(System.Action action)
        {
            if (State == AssetState.NotLoad || State == AssetState.Loading)
            {
                preloadCallbacks.Add(action);
            }
        }

        /// <summary>
        /// 加载非异步的时候才获取
        /// </summary>
        public T GetAsset<T>() where T : UObject
        {
            // Returns null until Loaded. Outside bundle mode the stored object comes back without
            // counting a use. In bundle mode a bundle kept without a type gets its object loaded
            // here synchronously as T on first call, and every call that gets this far counts one
            // use, even when the cast to T yields null.
            if (State != AssetState.Loaded)
                return null;

            if (!AssetModule.Ins.IsLoadFromBundle)
            {
                return asset as T;
            }

            if (asset == null && ab != null && !isLoadedAsset)
            {
                if (!ab.isStreamedSceneAssetBundle)
                {
                    asset = ab.LoadAsset(Path.GetFileNameWithoutExtension(AssetName), typeof(T));
                }
                else
                {
                    asset = ab;
                }

                isLoadedAsset = true;
                InitAsset();
            }

            Invoking();
            return asset as T;
        }
        public T GetAssetWithoutInvoke<T>() where T : UObject
        {
            // Same checks as GetAsset<T> but never loads the object and never counts a use, so it
            // gives null for a bundle whose object is not loaded yet.
            if (State != AssetState.Loaded)
                return null;

            if (!AssetModule.Ins.IsLoadFromBundle)
            {
                return asset as T;
            }

            if (asset != null && isLoadedAsset)
            {
                return asset as T;
            }
            return null;
        }

        public void DoLoad()
        {
            // Only marks the load as started; the bundle arrives later through SetAssetBundle.
            State = AssetState.Loading;
        }

        public bool Release()
        {
            if (!ReleaseEnabled)
            {
                LogUtil.LogError(AssetName + " 暂不能释放");
                return false;
            }

            asset = null;
            // Detaches from a pending async request so its completion cannot write into the reset
            // asset.
            if (request != null)
            {
                request.completed -= OnAsyncCompleted;
                request = null;
            }

            // In bundle mode the dependency bundles are told this asset no longer uses them,
            // passing its last unused time.
            if (AssetModule.Ins.IsLoadFromBundle) Bundle.UnInvokingDependencies(this, UnUsedTime);
            PlatformAPI.AssetBundleUnload(ab, true);
            ab = null;
            // All fields return to NotLoad defaults, release flags off and priority PriorityA; the
            // use count is not touched here.
            State = AssetState.NotLoad;
            AssetType = null;
            AssetName = string.Empty;
            isLoadedAsset = false;
            NotTimerRelease = false;
            NotMemoryRelease = false;
            ImmedRelease = false;
            ReleasePriority = AssetReleasePriority.PriorityA;

            return true;
        }

        public void Invoking()
        {
            // Uses are only counted while Loaded, so calls during loading or after release have no
            // effect.
            if (State == AssetState.Loaded)
                invoked++;
        }

        public void UnInvoking()
        {
            UnInvoking(Time.time);
        }

        /// <summary>
        /// With invoked at 2, UnInvoking(10) leaves 1 and UnInvoking(12) leaves 0 and sets
        /// UnUsedTime to 12; a further call would reach -1 and be clamped back to 0.
        /// </summary>
        public void UnInvoking(float time)
        {
            if (State == AssetState.Loaded)
            {
                invoked--;
                InvokedClearing(time);
            }
        }

        /// <summary>
        /// Drops every use at once and stamps the current time, however many were counted.
        /// </summary>
        public void UnInvokingAll()
        {
            if (State == AssetState.Loaded)
            {
                invoked = 0;
                UnUsedTime = Time.time;
            }
        }

        private void OnAsyncCompleted(AsyncOperation op)
        {
            // By now ab is set, so OnAssetLoaded ends in Loaded.
            asset = request.asset;
            request.completed -= OnAsyncCompleted;
            request = null;
            AssetType = null;
            InitAsset();
            OnAssetLoaded();
        }

        private void OnAssetLoaded()
        {
            // On Error each queued id is removed from Bundle's error tracking instead of counting
            // a use, and callbacks still receive asset, which may be null. Parent callbacks are
            // told whether the load succeeded; Invoking does nothing in Error.
            State = ab == null ? AssetState.Error : AssetState.Loaded;
            foreach (var callback in callbacks)
            {
                if (State == AssetState.Error)
                    Bundle.RemoveErrorInvoking(callback.Key);
                else
                    Invoking();
                callback.Value(callback.Key, asset);
            }

            callbacks.Clear();
            var loaded = State == AssetState.Loaded;
            for (var i = parentCallbacks.Count - 1; i >= 0; i--)
            {
                Invoking();
                parentCallbacks[i](loaded);
            }

            parentCallbacks.Clear();

            for (var i = preloadCallbacks.Count - 1; i >= 0; i--)
            {
                preloadCallbacks[i]();
            }

            preloadCallbacks.Clear();
            // If no use was taken, the asset is stamped as unused from this moment.
            InvokedClearing(Time.time);
        }

        private void InvokedClearing(float time)
        {
            if (invoked <= 0)
            {
                invoked = 0;
                UnUsedTime = time;
            }
        }

        private void InitAsset()
        {
        }
    }
}
