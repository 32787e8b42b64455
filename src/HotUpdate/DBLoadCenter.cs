/*
 * Loads table bytes from asset bundles, synchronously with Load or through a bounded pool of
 * DBLoader objects. LoadAsync gives a request to an idle loader or queues it as a DBAsset. When a
 * loader finishes, it calls ReleaseLoader, which drops it if the pool is shrinking, hands it the
 * next queued request, or returns it to the idle queue. Initialize must run before LoadAsync or
 * DynamicMaxLoader, because both use the queues it creates.
 */
using System;
using System.Collections.Generic;
using System.IO;
using AOT;
using HotUpdate.Asset;
using UnityEngine;
using Object = UnityEngine.Object;

namespace HotUpdate
{
    /// <summary>
    /// A request waiting for a free loader.
    /// </summary>
    public struct DBAsset
    {
        public string path;
        public Action<bool> callback;
        public IDBS db;
        
        public DBAsset(string path, IDBS db, Action<bool> callback)
        {
            this.path = path;
            this.db = db;
            this.callback = callback;
        }
    }

    public static class DBLoadCenter
    {
        /// <summary>
        /// Target pool size; busy loaders count toward it even though they are not in the queue.
        /// </summary>
        static int maxLoader;
        /// <summary>
        /// Loaders still to be discarded as they finish, when shrinking removed fewer idle loaders
        /// than asked.
        /// </summary>
        static int extraCount;
        static Queue<DBLoader> loaders;
        static Queue<DBAsset> waits;
        
        /// <summary>
        /// Calling this again replaces the idle pool and drops all queued requests.
        /// </summary>
        public static void Initialize(int maxLoader)
        {
            DBLoadCenter.maxLoader = maxLoader;
            loaders = new Queue<DBLoader>();
            for (int i = 0; i < maxLoader; i++)
            {
                loaders.Enqueue(new DBLoader());
            }
            waits = new Queue<DBAsset>();
        }

        public static void LoadAsync(string path, IDBS db, Action<bool> callback)
        {
            if (loaders.Count > 0)
            {
                loaders.Dequeue().LoadAsync(path, db, callback);
            }
            else
            {
                // Served first-in, first-out by ReleaseLoader as loaders free up.
                waits.Enqueue(new DBAsset(path, db, callback));
            }
        }
        
        public static byte[] Load(string path)
        {
            // The logical path is mapped to the hashed bundle file. The asset inside the bundle keeps
            // the table's own name, as DBLoader asks for it.
            var name = Path.GetFileNameWithoutExtension(AssetHelper.GetABName(path));
            path = AssetHelper.GetLocalPath(Bundle.GetHash(AssetHelper.GetABName(path)));

            AssetBundle ab = AssetBundle.LoadFromFile(path);
            if (ab == null)
            {
                LogUtil.LogError("资源加载失败：" + path);
                return null;
            }

            var asset = ab.LoadAsset<TextAsset>(name);
            byte[] bytes = null;
            if (asset == null)
            {
                LogUtil.LogError("资源从AB包里获取失败：" + path);
            }
            else bytes = asset.bytes;
            
            // The bundle is unloaded right after the bytes are read; every path through here
            // leaves no bundle loaded.
            PlatformAPI.AssetBundleUnload(ab, true);
            ab = null;

            return bytes;
        }

        /// <summary>
        /// Example: going from 4 to 6 adds 2 idle loaders; going from 6 to 2 sets extraCount to 4
        /// and removes up to 4 idle ones, and if only 1 was idle the next 3 loaders to finish are
        /// discarded.
        /// </summary>
        public static void DynamicMaxLoader(int maxLoader)
        {
            if (DBLoadCenter.maxLoader < maxLoader)
            {
                for (int i = maxLoader - DBLoadCenter.maxLoader; i > 0; i--)
                {
                    loaders.Enqueue(new DBLoader());
                }
            }
            else if(DBLoadCenter.maxLoader > maxLoader)
            {
                extraCount = DBLoadCenter.maxLoader - maxLoader;
                for (int i = extraCount; i > 0; i--)
                {
                    // Stops when no idle loader is left; the rest of extraCount is taken from
                    // loaders as they finish.
                    if (loaders.Count <= 0) break;
                    loaders.Dequeue();
                    extraCount--;
                }
            }
            
            DBLoadCenter.maxLoader = maxLoader;
        }
        
        /// <summary>
        /// Called by a DBLoader after each request, on both success and failure.
        /// </summary>
        public static void ReleaseLoader(DBLoader loader)
        {
            if (extraCount > 0)
            {
                // Not re-enqueued, so the loader leaves the pool.
                loader = null;
                extraCount--;
                return;
            }

            if (waits.Count > 0)
            {
                var wait = waits.Dequeue();
                // The loader starts the next request at once, without going through the idle
                // queue.
                loader.LoadAsync(wait.path, wait.db, wait.callback);
            }
            else
            {
                loaders.Enqueue(loader);
            }
        }
    }
    
    /// <summary>
    /// Runs one request at a time, from loading the bundle through loading the asset to SetSource,
    /// and then returns itself to DBLoadCenter.
    /// </summary>
    public class DBLoader
    {
        private string path;
        private Action<bool> callback;
        private IDBS db;
        private AssetBundleRequest request1;
        private AssetBundle ab;


        public void LoadAsync(string path, IDBS db, Action<bool> callback)
        {
            // Stores the bundle name; the asset inside is requested by that name's file name
            // without extension.
            this.path = AssetHelper.GetABName(path);
            this.db = db;
            this.callback = callback;
            
            AssetLoader.LoadAssetBundleAsync(Bundle.GetHash(this.path), AssetTotalType.Others, OnAbLoaded);
        }

        private void OnAbLoaded(AssetBundle ab)
        {
            this.ab = ab;
            if (ab != null)
            {
                LoadAsset(ab);
            }
            else
            {
                LogUtil.LogError("资源加载失败：" + path);
                
                // The failure path clears the request state before release, because ReleaseLoader
                // may start a new request on this loader right away.
                callback?.Invoke(false);
                callback = null;
                path = string.Empty;
                db = null;
                
                DBLoadCenter.ReleaseLoader(this);
            }
        }
        
        private void LoadAsset(AssetBundle ab)
        {
            request1 = ab.LoadAssetAsync<TextAsset>(Path.GetFileNameWithoutExtension(path));
            request1.completed += OnAssetAsyncCompleted;    
        }

        private void OnAssetAsyncCompleted(AsyncOperation op)
        {
            var asset = request1.asset as TextAsset;
            // Unsubscribing keeps a reused loader from getting completions from an old request.
            request1.completed -= OnAssetAsyncCompleted;
            request1 = null;
            
            OnAssetLoaded(asset);
        }
        
        private void OnAssetLoaded(TextAsset asset)
        {
            if (asset != null)
            {
                db.SetSource(asset.bytes);
                callback?.Invoke(true);
            }
            else
            {
                LogUtil.LogError("资源从AB包里获取失败：" + path);
                callback?.Invoke(false);
            }
            
            callback = null;
            path = string.Empty;
            db = null;

            // The bundle is unloaded only after its bytes were handed to the table.
            PlatformAPI.AssetBundleUnload(ab, true);
            ab = null;
            
            // Released last, after the fields are cleared, since ReleaseLoader can call LoadAsync
            // on this same loader at once.
            DBLoadCenter.ReleaseLoader(this);
        }
    }
}
