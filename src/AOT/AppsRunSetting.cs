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
        /// <summary>
        /// 后台地址（以 / 结尾）
        /// </summary>
        public string backstage = string.Empty;
        /// <summary>
        /// 应用、平台、渠道编号（AppData）
        /// </summary>
        public int appId, pid, qid;
    }
}
