/*
 * Thin wrappers over Unity calls. Several take callbacks, and every callback here is invoked
 * synchronously before the method returns.
 */
using System;
using System.Collections.Generic;
using AOT;
using UnityEngine;

namespace HotUpdate
{
    /// <summary>
    /// 平台接口：资源包卸载、内存回收、剪贴板、电量，以及小游戏平台才有的订阅消息
    /// </summary>
    public static class PlatformAPI
    {
        /// <summary>
        /// 平台名，上报后台用
        /// </summary>
        public static string Platform
        {
            get { return Device.Platform.ToString(); }
        }

        public static void AssetBundleUnload(AssetBundle ab, bool unloadAllLoadedObjects)
        {
            if (ab != null)
            {
                ab.Unload(unloadAllLoadedObjects);
            }
        }

        public static void GCCollect()
        {
            // UnloadUnusedAssets only starts an asynchronous unload, and GC.Collect runs right
            // away without waiting for it.
            Resources.UnloadUnusedAssets();
            GC.Collect();
        }

        /// <summary>
        /// 重启应用；不能自行重启的平台上退出
        /// </summary>
        public static void RestartApp()
        {
            LogUtil.LogInfo("重启应用");
            Application.Quit();
        }

        /// <summary>
        /// 订阅消息（微信小游戏）；其他平台没有订阅，回调空结果，即都未同意；fail 只在订阅请求本身失败时调用
        /// </summary>
        public static void SubscribeMessage(string templateId, Action<Dictionary<string, bool>> callback, Action fail = null)
        {
            // Calls back at once with an empty dictionary.
            callback?.Invoke(new Dictionary<string, bool>());
        }

        public static void SetClipboardData(string text, Action<bool> callback)
        {
            GUIUtility.systemCopyBuffer = text;
            callback?.Invoke(true);
        }

        public static void GetBatteryLevel(Action<float> callback)
        {
            // Unity reports -1 when the battery level is unavailable.
            callback?.Invoke(SystemInfo.batteryLevel);
        }
    }
}
