/*
 * Reads the app version and a resource version once, when the singleton is constructed; the
 * resource version is the trimmed text from Resources or else the app version.
 */
using UnityEngine;

namespace AOT
{
    /// <summary>
    /// 版本号：LocalVersion 为安装包版本，AssetVersion 为资源版本（Resources 下的 AssetVersion 文本，
    /// 没有时与安装包版本相同）
    /// </summary>
    public class VersionManager : Singleton<VersionManager>
    {
        public const string ASSET_VERSION = "AssetVersion";

        public string LocalVersion { get; private set; }

        public string AssetVersion { get; private set; }

        public VersionManager()
        {
            LocalVersion = Application.version;
            TextAsset asset = Resources.Load<TextAsset>(ASSET_VERSION);
            AssetVersion = asset != null ? asset.text.Trim() : LocalVersion;
        }
    }
}
