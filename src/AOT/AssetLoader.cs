/*
 * Loads a bundle synchronously from its resolved local path and hands it to a callback; despite
 * the Async name, the callback runs before the method returns.
 */
using System;
using UnityEngine;

namespace AOT
{
    /// <summary>
    /// 资源分类（加载方标明所加载的是什么）
    /// </summary>
    public enum AssetTotalType
    {
        Normal,
        AssetBundle,
        Others,
    }

    /// <summary>
    /// 异步加载资源包
    /// </summary>
    public static class AssetLoader
    {
        /// <summary>
        /// 加载本地资源包（包在本地，读文件头即完成），完成后回调；失败时记录错误并回调 null
        /// </summary>
        public static void LoadAssetBundleAsync(string abName, AssetTotalType type, Action<AssetBundle> callback)
        {
            string path = AssetHelper.GetLocalPath(abName);
            AssetBundle ab = AssetBundle.LoadFromFile(path);
            // On failure the error is logged and the callback still receives null, so callers must
            // check it.
            if (ab == null)
            {
                LogUtil.LogError("资源包加载失败：" + path);
            }
            callback?.Invoke(ab);
        }
    }
}
