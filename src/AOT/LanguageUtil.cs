/*
 * Holds the few texts needed before the hot-update language table is loaded, looked up by numeric
 * id.
 */
using System.Collections.Generic;

namespace AOT
{
    /// <summary>
    /// 热更语言表加载前就要显示的文字
    /// </summary>
    public static class LanguageUtil
    {
        private static readonly Dictionary<int, string> configs = new Dictionary<int, string>()
        {
            { 0, "提示" },
            { 1, "重试" },
            { 3, "网络连接失败，请检查网络后重试" },
            { 8, "正在加载配置" },
            { 9, "正在加载着色器" },
            { 10, "正在加载资源" },
        };

        public static string GetConfig(int id)
        {
            // Unknown ids return an empty string rather than throwing.
            return configs.TryGetValue(id, out string text) ? text : string.Empty;
        }
    }
}
