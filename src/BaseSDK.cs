/*
 * Base for channel SDK adapters. The constructor runs three overridable setup hooks. The public
 * methods then call SDK.Ins.CallMethod under fixed method names such as Pay, Report, Login and
 * PlayAd. Pay and Report both start their payload from PackageRoleInfo, and PackagePayInfo adds
 * order fields from the backend reply. The protected logout and account-switch listeners are
 * registered by subclasses such as SDK_WelreTor; on success both clear UserData.userId and
 * re-enter the game.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using LitJson;

//SDK基类
public abstract class BaseSDK
{
    /// <summary>
    /// Per-system switches keyed by system id. Only ids already present can be changed, and absent
    /// ids count as open.
    /// </summary>
    private Dictionary<int, bool> systemDict;

    /// <summary>
    /// Runs the hooks in a fixed order: events, open functions, then system parameters. These are
    /// virtual calls made from a base constructor, so subclass overrides run before the subclass
    /// constructor body and must not rely on state that body sets.
    /// </summary>
    public BaseSDK()
    {
        Initialize();
        InitFunction();
        InitSystem();
    }

    /// <summary>
    /// 初始化事件
    /// </summary>
    protected virtual void Initialize()
    {
    }

    /// <summary>
    /// 初始化SDK开放功能
    /// </summary>
    protected virtual void InitFunction()
    {
        // Every channel has chat sensitive-word blocking flagged on; overrides that call base keep
        // it and add their own flags.
        SDK.Ins.FunctionData[SDKFunctionName.SENSITIVE_WORD_BLOCKING] = true;
    }

    /// <summary>
    /// 初始化关卡参数
    /// <para>游戏配置里以"sdk_"开头的为关卡参数，按关卡在采用不同参数时，在此初始化参数</para>
    /// </summary>
    protected virtual void InitSystem()
    {
    }

    /// <summary>
    /// SDK系统开关
    /// </summary>
    /// <param name="systemId">系统编号</param>
    /// <param name="state">开启状态</param>
    public void SetSystemState(int systemId, bool state)
    {
        // Unknown ids are ignored rather than added.
        if (systemDict == null || !systemDict.ContainsKey(systemId))
            return;

        systemDict[systemId] = state;
    }

    /// <summary>
    /// 是否开放系统
    /// </summary>
    /// <param name="systemId">系统编号</param>
    /// <returns></returns>
    public virtual bool IsOpenSystem(int systemId)
    {
        // A missing dictionary or an unknown id means open, so a system is closed only by an
        // explicit false.
        if (systemDict == null || !systemDict.ContainsKey(systemId))
            return true;

        return systemDict[systemId];
    }

    public virtual bool CallMethod(string methodName, JsonData data = null, Action<int, string> handler = null)
    {
        return SDK.Ins.CallMethod(methodName, data, handler);
    }

    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="data"></param>
    public virtual void Pay(JsonData data, string goodsName)
    {
        SDK.Ins.CallMethod("Pay", PackagePayInfo(data, goodsName, out int amount));
    }

    /// <summary>
    /// 上报
    /// </summary>
    /// <param name="data"></param>
    public virtual void Report(int type, JsonData data = null)
    {
        // Each report carries the full role snapshot, and reportType tells the SDK which event it
        // is.
        JsonData jd = PackageRoleInfo();
        jd["reportType"] = type;

        SDK.Ins.CallMethod("Report", jd);
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="handler">回调函数(int=响应码;string=响应内容)</param>
    public void Login(Action<int, string> handler)
    {
        SDK.Ins.CallMethod("Login", null, handler);
    }

    /// <summary>
    /// 登出接口
    /// </summary>
    /// <param name="handler">回调函数(int=响应码;string=响应内容)</param>
    public bool Logout(Action<int, string> handler)
    {
        return SDK.Ins.CallMethod(SDKFunctionName.LOGOUT, null, handler);
    }

    /// <summary>
    /// 登出监听器
    /// </summary>
    /// <param name="msg"></param>
    protected void LogoutListener(int code, string msg)
    {
        LogUtil.LogInfo($"登出监听, code={code}, msg={msg}");
        // Code 0 is treated as success. Any other code leaves the session as it is and only shows
        // a tip.
        if (code == 0)
        {
            UserData.userId = string.Empty;
            Singleton<EnterGameModule>.Ins.ReEnterGame();
        }
        else
        {
            string tip = Lang.Ins.Get("登出账号失败");
            if (!string.IsNullOrEmpty(msg))
            {
                // An SDK message, when present, is appended on its own line below the localized
                // text.
                tip = $"{tip}\n{msg}";
            }
            TipsUtils.OpenTips(tip);
        }
    }

    /// <summary>
    /// 切换账号
    /// </summary>
    /// <param name="handler">回调函数(int=响应码;string=响应内容)</param>
    public void SwitchAccount(Action<int, string> handler)
    {
        SDK.Ins.CallMethod(SDKFunctionName.SWITCH_ACCOUNT, null, handler);
    }

    /// <summary>
    /// 切换账号监听器
    /// </summary>
    /// <param name="msg"></param>
    protected void SwitchAccountListener(int code, string msg)
    {
        LogUtil.LogInfo($"切换账号监听, code={code}, msg={msg}");
        if (code == 0)
        {
            UserData.userId = string.Empty;
            // On success msg must be JSON, since it is parsed and passed to the backend token
            // check. The game is re-entered from that check's callback whatever state and code it
            // reports.
            BackstageManager.Ins.CheckToken(AppData.appId, LitJson.JsonMapper.ToObject(msg), (state, code) =>
            {
                Singleton<EnterGameModule>.Ins.ReEnterGame();
            });
        }
        else
        {
            string tip = Lang.Ins.Get("切换账号失败");
            if (!string.IsNullOrEmpty(msg))
            {
                tip = $"{tip}\n{msg}";
            }
            TipsUtils.OpenTips(tip);
        }
    }

    /// <summary>
    /// 播放广告
    /// </summary>
    /// <param name="data">回调参数</param>
    /// <param name="callback">播完回调</param>
    public virtual void PalyAd(JsonData data, Action<JsonData> callback)
    {
        TipsUtils.OpenWaitTip(Lang.Ins.Get("加载广告中"));
        // A wait tip covers the ad load, and each branch of the reply closes or replaces it.
        SDK.Ins.CallMethod("PlayAd", data, (code, msg) =>
        {
            if (code == 0)
            {
                // After five frames the wait tip is closed if the socket is connected; otherwise
                // it stays up with empty text. The callback below does not wait for this and runs
                // at once with the original data.
                Timer.FrameOnce(5, () =>
                {
                    if (Singleton<SocketConnecter>.Ins.Status == HotUpdate.Socket.SocketStatus.Connected)
                    {
                        TipsUtils.CloseWaitTip();
                    }
                    else
                    {
                        TipsUtils.OpenWaitTip("");
                    }
                });
                callback?.Invoke(data);
            }
            else
            {
                // A non-zero code means the ad was not finished, and callback is not invoked.
                TipsUtils.CloseWaitTip();
                string tip = Lang.Ins.Get("未完成播放");
                if (!string.IsNullOrEmpty(msg))
                {
                    tip = $"{tip}\n{msg}";
                }
                TipsUtils.OpenTips(tip);
            }
        });
    }

    /// <summary>
    /// 包装玩家数据
    /// </summary>
    /// <returns></returns>
    protected virtual JsonData PackageRoleInfo()
    {
        // Every value is sent as a string. Guild role, profession and sex have fixed placeholder
        // values, and extend is empty.
        JsonData jd = new JsonData
        {
            ["serverId"] = ServerData.ServerInfo.id.ToString(),
            ["serverName"] = ServerData.ServerInfo.name,
            ["roleId"] = GlobalModule.SelfData.Guid.ToString(),
            ["roleName"] = GlobalModule.SelfData.Name,
            ["roleLevel"] = GlobalModule.SelfData.level.ToString(),
            ["roleCreateTime"] = GlobalModule.SelfData.RoleCreateTime.ToString(),
            ["guildId"] = GlobalModule.SelfData.guildId.ToString(),
            ["guildName"] = GlobalModule.SelfData.guildName,
            ["guildRoleId"] = "0",
            ["guildRoleName"] = "无",
            ["balance"] = ManagedSingleton<BagData>.Ins.GetValues(CurrencyType.GoldBound).ToString(2),
            ["vipLevel"] = GlobalModule.SelfData.Vip.ToString(),
            ["professionId"] = "0",
            ["professionName"] = "无",
            ["sex"] = "无",
            ["power"] = GlobalModule.SelfData.MainActorAttrPower.ToInt().ToString(),
            ["extend"] = string.Empty,
        };
        return jd;
    }

    /// <summary>
    /// 封包支付信息
    /// </summary>
    /// <param name="data">后台返回信息</param>
    /// <returns></returns>
    protected virtual JsonData PackagePayInfo(JsonData data, string goodsName, out int amount)
    {
        JsonData jd = PackageRoleInfo();
        // The backend amount is divided by 100 with integer division. For example, 650 gives
        // amountCode 6, so the name reads "goodsName 6元" and amount is "6".
        amount = (int)data["amount"];
        int amountCode = amount / 100;
        // game_orderid fills orderId, desc and extra alike. The casts need these fields as JSON
        // strings and amount as an integer.
        jd["orderId"] = (string)data["game_orderid"];
        jd["notifyUrl"] = (string)data["callback_url"];
        jd["goodsId"] = (string)data["goodsid"];
        jd["goodsName"] = $"{goodsName} {amountCode}元";
        jd["desc"] = (string)data["game_orderid"];
        jd["count"] = "1";
        jd["amount"] = amountCode.ToString();
        jd["currency"] = "RMB";
        jd["extra"] = (string)data["game_orderid"];
        return jd;
    }
}
