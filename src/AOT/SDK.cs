using System;
using System.Collections.Generic;
using LitJson;

namespace AOT
{
    /// <summary>
    /// 渠道类型
    /// </summary>
    public enum ChannelType
    {
        NONE = 0,
        WELRETOR = 1,
    }

    /// <summary>
    /// 渠道 SDK 的原生桥。没有接入原生渠道库时 Running 为 false，CallMethod 返回 false。
    /// </summary>
    public class SDK : Singleton<SDK>
    {
        private readonly Dictionary<string, Action<int, string>> listeners = new Dictionary<string, Action<int, string>>();

        /// <summary>
        /// 原生渠道库是否在运行
        /// </summary>
        public bool Running { get; private set; }

        /// <summary>
        /// 渠道类型
        /// </summary>
        public ChannelType Type { get; private set; } = ChannelType.NONE;

        /// <summary>
        /// 渠道支持的功能
        /// </summary>
        public Dictionary<string, bool> FunctionData { get; } = new Dictionary<string, bool>();

        public bool HasFunction(string name)
        {
            return FunctionData.TryGetValue(name, out bool has) && has;
        }

        /// <summary>
        /// 监听原生层主动发来的消息
        /// </summary>
        public void AddListener(string name, Action<int, string> listener)
        {
            listeners[name] = listener;
        }

        public void RemoveListener(string name)
        {
            listeners.Remove(name);
        }

        /// <summary>
        /// 调用原生方法，没有原生渠道库时返回 false，handler 不会被调用
        /// </summary>
        public bool CallMethod(string methodName, JsonData data = null, Action<int, string> handler = null)
        {
            // 这里没有原生渠道库可调用
            LogUtil.LogInfo("SDK未运行，无法调用：" + methodName);
            return false;
        }
    }
}
