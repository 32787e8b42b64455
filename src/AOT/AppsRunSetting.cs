using System;

namespace AOT
{
    /// <summary>
    /// 运行参数，由 Launcher 从 Resources 下的 AppsRunSetting 读取
    /// </summary>
    [Serializable]
    public class AppsRunSetting
    {
        /// <summary>
        /// 是否从 AssetBundle 加载资源
        /// </summary>
        public bool isLoadFromAssetBundle = true;
    }
}
