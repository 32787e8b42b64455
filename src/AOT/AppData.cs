using LitJson;

namespace AOT
{
    /// <summary>
    /// 应用（包）信息
    /// </summary>
    public static class AppData
    {
        /// <summary>
        /// 应用编号
        /// </summary>
        public static int appId;
        /// <summary>
        /// 平台编号
        /// </summary>
        public static int pid;
        /// <summary>
        /// 渠道编号
        /// </summary>
        public static int qid;
        /// <summary>
        /// 子渠道编号
        /// </summary>
        public static int childQId;
        /// <summary>
        /// 版本号
        /// </summary>
        public static string version = UnityEngine.Application.version;
        /// <summary>
        /// 语言
        /// </summary>
        public static string language = "zh_cn";
        /// <summary>
        /// 是否 iOS 审核包
        /// </summary>
        public static bool iosAudit;
        /// <summary>
        /// 后台默认公告（title、content），没有时为 null
        /// </summary>
        public static JsonData defaultNotice;
        /// <summary>
        /// 后台地址（以 / 结尾），为空时后台请求都失败
        /// </summary>
        public static string backstage = string.Empty;
    }
}
