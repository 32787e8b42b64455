/*
 * Turns asset paths into bundle names and finds a bundle file on disk, with a flag saying whether
 * bundles are used at all. GetABName produces the name that GetLocalPath then resolves, preferring
 * a downloaded copy under the persistent data folder over the one shipped in StreamingAssets.
 */
using System.IO;
using UnityEngine;

namespace AOT
{
    /// <summary>
    /// 资源包命名和路径
    /// </summary>
    public static class AssetHelper
    {
        /// <summary>
        /// 资源包后缀
        /// </summary>
        public const string AB_SUFFIX = ".ab";

        /// <summary>
        /// 资源包所在目录（包内 StreamingAssets 或热更下载目录下）
        /// </summary>
        public const string AB_FOLDER = "AssetBundles";

        /// <summary>
        /// 是否从资源包加载
        /// </summary>
        public static bool IsLoadFromBundle
        {
            // Reads false until Launcher.Awake has set Ins and loaded its run settings.
            get { return Launcher.Ins != null && Launcher.Ins.runSetting != null && Launcher.Ins.runSetting.isLoadFromAssetBundle; }
        }

        /// <summary>
        /// 资源路径转资源包名：小写，后缀换成 .ab；已是包名的原样返回
        /// </summary>
        public static string GetABName(string path)
        {
            // Slashes are normalised and case is lowered first, so "UI\Main.prefab" becomes
            // "ui/main.prefab" before the suffix check.
            path = path.Replace('\\', '/').ToLowerInvariant();
            if (path.EndsWith(AB_SUFFIX))
            {
                return path;
            }
            // Example: "ui/main.prefab" loses ".prefab" and becomes "ui/main.ab"; a path with no
            // extension just gets ".ab" appended.
            string ext = Path.GetExtension(path);
            if (!string.IsNullOrEmpty(ext))
            {
                path = path.Substring(0, path.Length - ext.Length);
            }
            return path + AB_SUFFIX;
        }

        /// <summary>
        /// 哈希是否有效（清单里找不到的包哈希为全 0）
        /// </summary>
        public static bool IsValidABHash(string hash)
        {
            // Trim('0') leaves nothing for a hash made only of zeros, so such a hash counts as
            // invalid, as does a null or empty one.
            return !string.IsNullOrEmpty(hash) && hash.Trim('0').Length > 0;
        }

        /// <summary>
        /// 资源包的本地路径：热更下载目录有就用它，否则用包内的
        /// </summary>
        public static string GetLocalPath(string abName)
        {
            string path = Path.Combine(Application.persistentDataPath, AB_FOLDER, abName);
            if (File.Exists(path))
            {
                return path;
            }
            return Path.Combine(Application.streamingAssetsPath, AB_FOLDER, abName);
        }
    }
}
