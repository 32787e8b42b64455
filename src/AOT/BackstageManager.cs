/*
 * Records startup steps and verifies a channel login token with the backend over HTTP. CheckToken
 * posts the app id and login data as JSON, and only on a reply code of 1 stores the returned user
 * id in UserData before reporting success.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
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
        /// 校验渠道登录返回的令牌：交给后台（client/checktoken）校验，通过后记下后台给的用户编号；
        /// 回调（是否通过，响应码），后台没有应答时响应码为 -1
        /// </summary>
        public async void CheckToken(int appId, JsonData loginData, Action<bool, int> callback)
        {
            // The request body has the shape {"appid": appId, "data": loginData}.
            JsonData body = new JsonData();
            body["appid"] = appId;
            body["data"] = loginData;
            JsonData reply = null;
            try
            {
                using (var content = new StringContent(body.ToJson(), Encoding.UTF8, "application/json"))
                using (var response = await client.PostAsync(AppData.backstage + "client/checktoken", content))
                {
                    reply = JsonMapper.ToObject(await response.Content.ReadAsStringAsync());
                }
            }
            catch (Exception e)
            {
                // Network, timeout or parse failures leave reply null, which the code check below
                // turns into -1, so these failures reach the callback instead of escaping from
                // this async void method.
                LogUtil.LogError("登录令牌校验请求失败：" + e.Message);
            }
            int code = reply != null && reply.ContainsKey("code") ? (int)reply["code"] : -1;
            if (code != 1)
            {
                LogUtil.LogError("登录令牌校验失败：appId=" + appId + "，code=" + code);
                callback?.Invoke(false, code);
                return;
            }
            // On code 1 the reply is expected to carry data.userId.
            UserData.userId = reply["data"]["userId"].ToString();
            callback?.Invoke(true, code);
        }

        /// <summary>
        /// One shared client with a 15-second timeout serves every request.
        /// </summary>
        private static readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(15) };
    }
}
