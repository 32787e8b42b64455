/*
 * Wraps the socket module with login and reconnect handling, subscribing to the connected, closed
 * and connect-error events in its constructor. A connection sends a login. A close during login
 * reports login failure. A close in game with CanReconnect set runs up to five delayed reconnect
 * attempts, then offers a 30-second countdown popup. Any other close shows a restart prompt unless
 * it was requested through Close. A successful reconnect resets the counters and sends the game
 * back into the Login state.
 */
using System.Collections;
using AOT;
using Cysharp.Threading.Tasks;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
public class SocketConnecter : Singleton<SocketConnecter>
{
    /// <summary>
    /// IECheckNetwork checks up to three times, 0.5 s apart, so it gives up after about one second.
    /// </summary>
    private const int CHECK_NETWORK_MAX_COUNT = 3;//最大检查网络次数
    /// <summary>
    /// Milliseconds, passed to UniTask.Delay with ignoreTimeScale set to true.
    /// </summary>
    private const int RECONNECT_WAIT_TIME = 3000;
    private const int RECONNECT_TIMES = 5;//重连次数
    private int reconnectTimes = 0;
    private bool isReconnect = false;
    /// <summary>
    /// Records ServerTime.Time when a reconnect cycle starts; it is reset to 0 on success.
    /// </summary>
    private long disconnectTime = 0;
    public SocketStatus Status { get { return Singleton<HotUpdate.Socket.SocketModule>.Ins.Status; } }
    /// <summary>
    /// Stays false until the first OnConnected sets it; Close clears it again.
    /// </summary>
    public bool CanReconnect { get; set; }
    public bool ShowSocketCloseTip { get; set; } = true;

    public SocketConnecter()
    {
        Singleton<EventModule>.Ins.WatchEvent(SocketEvent.Connected, OnConnected);
        Singleton<EventModule>.Ins.WatchEvent(SocketEvent.Closed, OnClosed);
        Singleton<EventModule>.Ins.WatchEvent(SocketEvent.ConnectError, OnConnectError);
    }

    public void Connect(string url, int port)
    {
        // Calls are ignored while connecting or connected, so a retry from ReconnectAsync does
        // nothing if the link has already come back.
        if(SocketStatus.Connecting == Status || SocketStatus.Connected == Status)
            return;
        Singleton<HotUpdate.Socket.SocketModule>.Ins.Connect(url, port);
    }
    public void Close()
    {
        if(SocketStatus.Connected != Status)
           return;
        CanReconnect = false;
        // Clearing both flags means the Closed event that follows neither reconnects nor shows the
        // restart prompt; OnClosed then sets ShowSocketCloseTip back to true.
        ShowSocketCloseTip = false;
        Singleton<HotUpdate.Socket.SocketModule>.Ins.Close();
    }

    private void OnConnected()
    {
        ReconnectSuccess();
        ShowSocketCloseTip = true;
        Singleton<BackstageManager>.Ins.Mark(BackstageType.SocketConnect);
        // Login is sent on every connection, including reconnects.
        BaseRequester<LoginRequester>.Ins.Login(UserData.userId, AppData.pid, ServerData.ServerInfo.id, AppData.qid.ToString());
    }

    private void OnClosed()
    {
        LogUtil.LogError($"Socket关闭：是否显示关闭提示={ShowSocketCloseTip}，是否可以重连={CanReconnect}，游戏状态={Singleton<GameStateModule>.Ins.State}");
        // The login-state check comes before the reconnect path, so a close during login always
        // goes to the login failure event.
        if(Singleton<GameStateModule>.Ins.State == GameState.Login)
        {
            Singleton<EventModule>.Ins.TriggerEvent(LoginEvent.Failed);
            return;
        }
        if(ReconnectEnable())
        {
            return;
        }
        // A false flag marks an expected close. It is used once and reset below.
        if(ShowSocketCloseTip)
        {
            TipsUtils.CloseWaitTip();
            TipsUtils.OpenPopSimpleView(Singleton<Lang>.Ins.Get("网络连接已中断,请重新登录"), () =>
            {
                PlatformAPI.RestartApp();
            }, "提示", "确定", false, UIRootType.Top);
        }
        else
        {
            ShowSocketCloseTip = true;
        }
    }
    private void OnConnectError()
    {
        LogUtil.LogError($"Socket链接错误：游戏状态={Singleton<GameStateModule>.Ins.State}");
        if(Singleton<GameStateModule>.Ins.State == GameState.Login)
        {
            Singleton<EventModule>.Ins.TriggerEvent(LoginEvent.Failed);
            return;
        }
        TipsUtils.CloseWaitTip();
        TipsUtils.OpenPopSimpleView(Singleton<Lang>.Ins.Get("网络连接已中断,请重新登录"), () =>
        {
            PlatformAPI.RestartApp();
        }, "提示", "确定", false, UIRootType.Top);
    }

    /// <summary>
    /// <para>使用Unity的检查网络是否连接</para>
    /// <para>检测到网络时切换回登陆页，如果一直检测不到网络，提示未连接网络</para>
    /// </summary>
    private void CheckNetwork()
    {
        TipsUtils.OpenWaitTip("");
        Bootstraps.Ins.StartCoroutine(IECheckNetwork());
    }
    /// <summary>
    /// Polls reachability. Once reachable, it either reports login failure if already in Login or
    /// enters Login. After three failed checks it shows a popup whose confirm button starts the
    /// check again.
    /// </summary>
    private IEnumerator IECheckNetwork()
    {
        int count = 0;
        while (true)
        {
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                TipsUtils.CloseWaitTip();
                if(Singleton<GameStateModule>.Ins.State == GameState.Login)
                {
                    Singleton<EventModule>.Ins.TriggerEvent(LoginEvent.Failed);
                    break;
                }
                Singleton<GameStateModule>.Ins.IntoState(GameState.Login);
                break;
            }
            if (++count >= CHECK_NETWORK_MAX_COUNT)
            {
                TipsUtils.CloseWaitTip();
                TipsUtils.OpenPopSimpleView(Singleton<Lang>.Ins.Get("无法连接网络，请检查网络设置"), CheckNetwork, "提示", "确定", false, UIRootType.Top);
                break;
            }
            //否则0.5秒后再检测
            yield return new WaitForSeconds(0.5f);
        }
    }
    /// <summary>
    /// 是否允许重新连接
    /// </summary>
    private bool ReconnectEnable()
    {
        // Returning true tells OnClosed the close has been handled.
        if(CanReconnect && Singleton<GameStateModule>.Ins.State == GameState.Game)
        {
            if(!isReconnect)
            {
                isReconnect = true;
                disconnectTime = Singleton<ServerTime>.Ins.Time;
            }
            // Each closed event in Game state while CanReconnect is set starts one attempt, which
            // raises reconnectTimes. The first five events start attempts 1 to 5; on the sixth,
            // reconnectTimes is 5, so it resets to 0 and the popup opens. The popup's countdown or
            // button calls Reconnect, which begins a new run of five.
            if(reconnectTimes < RECONNECT_TIMES)
                ReconnectAsync().Forget();
            else
            {
                reconnectTimes = 0;
                TipsUtils.CloseWaitTip();
                TipsUtils.OpenPopWithCountDownWindow(new PopWithCountDownWindow.Data() { popType = PopType.Simple, title = "提示", content = Singleton<Lang>.Ins.Get("网络连接已中断，请重新尝试连接"), countDownFormat = Singleton<Lang>.Ins.Get("{0}秒后自动尝试"), second = 30, countDownAC = Reconnect, showCloseBtn = false, cancelBtn = "重新连接", cancelAC = Reconnect, confirmBtn = string.Empty }, UIRootType.AfficheUI);
            }
            return true;
        }
        else
        {
            return false;
        }
    }

    private void Reconnect()
    {
        ReconnectEnable();
    }
    private async UniTaskVoid ReconnectAsync()
    {
        reconnectTimes += 1;
        // Avoids opening a second wait tip on repeated attempts.
        if(!Singleton<ViewManager>.Ins.IsShowed<WaitTipView>())
        {
            TipsUtils.OpenWaitTip(Singleton<Lang>.Ins.Get("断线重连中"));
        }
        await UniTask.Delay(RECONNECT_WAIT_TIME, true);
        Connect(ServerData.ServerInfo.ip, ServerData.ServerInfo.port);
    }

    private void ReconnectSuccess()
    {
        if(Singleton<GameStateModule>.Ins.State == GameState.Game)
        {
            TipsUtils.CloseWaitTip();
        }
        // Every successful connection enables reconnecting and clears the attempt count.
        CanReconnect = true;
        reconnectTimes = 0;
        if(isReconnect)
        {
            isReconnect = false;
            reconnectTimes = 0;
            disconnectTime = 0;
            // A reconnect always routes back through the Login state. If Login is already current,
            // its state is cleared before entering it again.
            if(Singleton<GameStateModule>.Ins.State == GameState.Login)
                Singleton<GameStateModule>.Ins.ClearState();
            Singleton<GameStateModule>.Ins.IntoState(GameState.Login);
        }
    }
}
}
