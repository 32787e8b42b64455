/*
 * Static entry point for SDK calls. Initialize picks the BaseSDK implementation for SDK.Ins.Type,
 * and each method forwards to it only while SDK.Ins.Running. When the SDK is not running, calls
 * are skipped or return false. The exceptions are PlayAd, which hands the data straight to its
 * callback, and Pay, which returns true unless the account is a GM. Initialize has to run first so
 * that sdk is set.
 */
using System;
using AOT;
using HotUpdate;
using HotUpdate.Play;

public static class SDKHandler
{
    private static BaseSDK sdk;

    public static void Initialize()
    {
        if (!SDK.Ins.Running)
        {
            return;
        }
        switch (SDK.Ins.Type)
        {
            // Only this channel type has an adapter; any other type is logged and leaves sdk
            // unset.
            case ChannelType.WELRETOR:
                sdk = new SDK_WelreTor();
                break;
            default:
                LogUtil.LogError($"未接入的SDK类型：{ SDK.Ins.Type}");
                break;
        }
    }

    /// <summary>
    /// 是否开放系统，不在系统开放列表中则不开放，否则按自定义判断是否开放功能
    /// </summary>
    /// <param name="systemId">系统编号</param>
    /// <returns>返回是否开放系统</returns>
    public static bool IsOpenSystem(int systemId)
    {
        return SDK.Ins.Running && sdk.IsOpenSystem(systemId);
    }

    public static bool CallMethod(string methodName, LitJson.JsonData data = null, Action<int, string> handler = null)
    {
        return SDK.Ins.Running ? sdk.CallMethod(methodName, data, handler) : false;
    }

    /// <summary>
    /// 角色信息上报
    /// </summary>
    public static void Report(int type, LitJson.JsonData data = null)
    {
        if (!SDK.Ins.Running)
            return;

        sdk.Report(type, data);
    }

    /// <summary>
    /// 登录
    /// </summary>
    /// <param name="handler">回调函数(int=响应码;string=响应内容)</param>
    public static void Login(Action<int, string> handler)
    {
        if (!SDK.Ins.Running)
            return;

        sdk.Login(handler);
    }

    /// <summary>
    /// 登出接口
    /// </summary>
    /// <param name="handler">回调函数(int=响应码;string=响应内容)</param>
    public static bool Logout(Action<int, string> handler)
    {
        return SDK.Ins.Running ? sdk.Logout(handler) : false;
    }

    /// <summary>
    /// 切换账号
    /// </summary>
    public static void SwitchAccount(Action<int, string> handler)
    {
        // Like the other calls this one is a no-op when the kit is not running.
        if (!SDK.Ins.Running)
            return;

        sdk.SwitchAccount(handler);
    }

    /// <summary>
    /// 用广告
    /// </summary>
    public static void PlayAd(LitJson.JsonData data, Action<LitJson.JsonData> callback)
    {
        if (!SDK.Ins.Running)
        {
            // Without a running SDK the callback receives the data at once, and no ad is played.
            callback?.Invoke(data);
            return;
        }
        // A running SDK without the ADVERTISEMENT flag shows a notice, and the callback is not
        // called.
        if (!SDK.Ins.HasFunction(SDKFunctionName.ADVERTISEMENT))
        {
            TipsUtils.OpenPopSimpleView(Lang.Ins.Get("该渠道暂不支持播放广告，请使用广告特权"), null, "提示", "确定", true, UIRootType.AfficheUI);
            return;
        }

        sdk.PalyAd(data, callback);
    }

    /// <summary>
    /// 支付
    /// </summary>
    /// <param name="amount">金额（元）</param>
    /// <param name="buyType">购买商品类型</param>
    /// <param name="buyId">购买商品Id</param>
    /// <param name="itemId">商品编号</param>
    /// <param name="goodsName">商品名称</param>
    /// <returns>未接SDK的GM账号返回false，否则返回true</returns>
    public static bool Pay(int amount, int buyType, int buyId, string itemId, string goodsName)
    {
        if (SDK.Ins.Running)
        {
            SelfData self = GlobalModule.SelfData;
            // The amount goes to the preorder in hundredths of a yuan, so 6 becomes 600.
            // OnPreorder reports a failed preorder, and the lambda forwards the backend reply to
            // the channel's Pay.
            Singleton<BackstageModule>.Ins.Preorder(self.HeroId.Id, self.Name, self.level, amount * 100, buyType, buyId, itemId, OnPreorder, (data) =>
            {
                sdk.Pay(data, goodsName);
            });
        }
        else if (UserData.isGM)
        {
            return false;
        }

        // Also true when the SDK runs, whatever the preorder result; only a GM account without a
        // running SDK gets false.
        return true;
    }

    static void OnPreorder(bool succeed, int code)
    {
        if(!succeed)
        {
            TipsUtils.OpenPopSimpleView(Lang.Ins.Get("支付预下单失败，错误码：{0}", code), null, "提示", "确定", true, UIRootType.AfficheUI);
        }
    }
}
