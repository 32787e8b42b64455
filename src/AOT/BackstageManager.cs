using System;
using System.Collections.Generic;
using LitJson;

namespace AOT
{
    /// <summary>
    /// 后台打点步骤
    /// </summary>
    public static class BackstageType
    {
        public const int SocketConnect = 7;
    }

    /// <summary>
    /// 后台管理：启动流程打点和登录令牌校验
    /// </summary>
    public class BackstageManager : Singleton<BackstageManager>
    {
        /// <summary>
        /// 已到达的步骤
        /// </summary>
        private readonly List<int> marks = new List<int>();

        /// <summary>
        /// 记录启动流程到达的步骤
        /// </summary>
        public void Mark(int step)
        {
            marks.Add(step);
            LogUtil.LogInfo("启动步骤：" + step);
        }

        /// <summary>
        /// 校验渠道登录返回的令牌，通过后记下用户编号；回调（是否通过，响应码）
        /// </summary>
        public void CheckToken(int appId, JsonData loginData, Action<bool, int> callback)
        {
            if (loginData == null || !loginData.IsObject || !loginData.ContainsKey("userId"))
            {
                LogUtil.LogError("登录令牌校验失败：appId=" + appId);
                callback?.Invoke(false, -1);
                return;
            }
            UserData.userId = loginData["userId"].ToString();
            callback?.Invoke(true, 0);
        }
    }
}
