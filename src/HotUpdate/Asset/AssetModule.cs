/*
 * Forwards each asset call to Bundle when initialized in bundle mode; otherwise each call returns
 * a fixed default (HasAsset true, IsError false, null objects, -1 ids) and the preload, release
 * and clear calls do nothing with assets. Initialize must run first, since IsLoadFromBundle stays
 * false until then, and only its first call takes effect.
 */
using System;
using System.Threading;
using UnityEngine;
using AOT;

namespace HotUpdate.Asset
{
    public class AssetModule : Singleton<AssetModule>
    {
        /// <summary>
        /// Shared counter behind GetSerId; ids start at 1 and grow by one per call.
        /// </summary>
        private static int serId = 0;

        public bool IsLoadFromBundle { get; private set; }

        public void Initialize(bool loadFromBundle, int maxLoader, Action callback)
        {
            if (inited) return;
            inited = true;

            IsLoadFromBundle = loadFromBundle;

            if (loadFromBundle)
            {
                Bundle.Initialize(maxLoader, callback);
            }
        }

        public bool HasAsset(string path, bool isAB = false)
        {
            if (IsLoadFromBundle)
            {
                return Bundle.HasAsset(path, isAB);
            }

            return true;
        }

        public bool IsError(string path)
        {
            if (IsLoadFromBundle)
            {
                return Bundle.IsError(path);
            }

            return false;
        }

        public static int GetSerId()
        {
            Interlocked.Increment(ref serId);
            return serId;
        }

        public Asset GetAsset(string path)
        {
            if (IsLoadFromBundle)
            {
                return Bundle.GetAsset(path);
            }

            return null;
        }

        public T GetAssetWithoutInvoke<T>(string path) where T : UnityEngine.Object
        {
            if (IsLoadFromBundle)
            {
                return Bundle.GetAssetWithoutInvoke<T>(path);
            }

            return null;
        }

        /// <summary>
        /// Returns the id to pass to Release(int), or -1 outside bundle mode.
        /// </summary>
        public int LoadAsync<T>(string path, Action<int, T> callback = null) where T : UnityEngine.Object
        {
            if (IsLoadFromBundle)
            {
                return Bundle.LoadAsync<T>(path, callback);
            }

            return -1;
        }

        public T Load<T>(string path) where T : UnityEngine.Object
        {
            if (IsLoadFromBundle)
            {
                return Bundle.Load<T>(path);
            }

            return null;
        }

        /// <summary>
        /// Outside bundle mode the action is never called.
        /// </summary>
        public void Preload<T>(string path, Action action) where T : UnityEngine.Object
        {
            if (IsLoadFromBundle)
            {
                Bundle.Preload<T>(path, action);
            }
        }

        public void Release(string path, bool immedClear = false)
        {
            if (IsLoadFromBundle)
            {
                Bundle.Release(path, immedClear);
            }
        }

        public void ReleaseAll(string path, bool immedClear = false)
        {
            if (IsLoadFromBundle)
            {
                Bundle.ReleaseAll(path, immedClear);
            }
        }

        /// <summary>
        /// Ids of 0 or below, such as the -1 returned for a load that was not queued, are ignored.
        /// </summary>
        public void Release(int id, bool immedClear = false)
        {
            if (id > 0 && IsLoadFromBundle)
            {
                Bundle.Release(id, immedClear);
            }
        }

        /// <summary>
        /// The garbage collection request runs whenever immedClear is true, also outside bundle
        /// mode.
        /// </summary>
        public void ClearUnUsed(float time, bool immedClear = true)
        {
            if (IsLoadFromBundle)
            {
                Bundle.ClearUnUsed(time);
            }

            if (immedClear)
            {
                PlatformAPI.GCCollect();
            }
        }
    }
}
