using UnityEngine;

namespace AOT
{
    /// <summary>
    /// 日志工具
    /// </summary>
    public static class LogUtil
    {
        /// <summary>
        /// 普通日志
        /// </summary>
        public static void LogInfo(object message)
        {
            Debug.Log(message);
        }

        /// <summary>
        /// 错误日志
        /// </summary>
        public static void LogError(object message)
        {
            Debug.LogError(message);
        }
    }
}
