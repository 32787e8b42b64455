/*
 * Wraps a SignalR hub connection as the game's real-time service and keeps it in step with the app
 * lifecycle. SignalRService builds the connection in Reset, routes server messages by type into a
 * local event aggregator, and forwards string calls to hub methods, logging and swallowing
 * failures. A server ForceQuit message opens an exit notice popup. RTServiceBgFgManager reconnects
 * and refetches mail when focus returns, or shows that popup when a day-old login meets a changed
 * remote version, and disconnects on pause unless keepAlive is set.
 */
using asap.core;
using GameCore;
using IngameDebugConsole;
using Microsoft.AspNetCore.SignalR.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using UniRx;
using UnityEngine;
public class SignalRService: IRTService
{
    private HubConnection _hubConnection;
    private ICustomServerMgr _serverMgr;
    /// <summary>
    /// Message types already registered as hub handlers on the current connection, so OnEvent binds
    /// each type only once per connection.
    /// </summary>
    private HashSet<Type> _bindedEvent;
    private IEventAggregator _eventAgg;
    private string _url;

    public SignalRService(ICustomServerMgr serverMgr, IConfig config)
    {
        _serverMgr = serverMgr;
        var url = config.Get("EventApiURL", string.Empty);
        // The hub path is appended directly to the configured EventApiURL, so the setting must end
        // with a separator: "api/" yields "api/gamehub". Reset runs here so a connection exists
        // before Connect or OnEvent is called.
        _url = url + "gamehub";
        _eventAgg = new EventAggregator();
        Reset();
    }

    /// <summary>
    /// Builds a fresh connection that sends the server manager's cookies as read at this moment, so
    /// later cookie changes apply only after another Reset. The new connection carries only the
    /// ForceQuit handler, so the bound-type set is emptied and the next OnEvent per type
    /// re-registers; _eventAgg is never replaced here, so existing subscribers keep receiving once
    /// their type is rebound.
    /// </summary>
    public void Reset()
    {
        if (_hubConnection != null)
        {
            _hubConnection.StopAsync();
            _hubConnection.DisposeAsync();
            _hubConnection = null;
        }
        var cookie = _serverMgr.Cookie;
        _hubConnection = new HubConnectionBuilder()
            .WithUrl(_url, (option) =>
            {
                option.Cookies = cookie;

            })
            .WithAutomaticReconnect()
            .Build();
        _hubConnection.On("ForceQuit", ForceQuit);
        // clear 所有被綁定的訂閱
        if (_bindedEvent != null)
        {
            _bindedEvent.Clear();
        }
        else
        {
            _bindedEvent = new HashSet<Type>();
        }
    }

    public bool IsConnected => _hubConnection != null && _hubConnection.State == HubConnectionState.Connected;

    /// <summary>
    /// Starts only from Disconnected; while connecting or reconnecting the call does nothing.
    /// StartAsync failures reach the caller.
    /// </summary>
    public async Task Connect()
    {
        if (_hubConnection.State == HubConnectionState.Disconnected)
        {
            await _hubConnection.StartAsync();
            Debug.LogFormat("[RTService] Connected to SignalR server {0}", _hubConnection.State == HubConnectionState.Connected);
          
        }
    }

    public async Task Disconnect()
    {
        if (_hubConnection.State == HubConnectionState.Connected)
        {
            await _hubConnection.StopAsync();
            Debug.LogFormat("[RTService] Disconnected to SignalR server {0}", _hubConnection.State == HubConnectionState.Disconnected);
        }
    }

    /// <summary>
    /// The hub method name is T's simple name, without namespace. The first call for a type
    /// registers a handler that deserializes each incoming string payload from JSON into T and
    /// publishes it; later calls only add subscribers. Disposing the result removes just this
    /// subscription, not the hub registration.
    /// </summary>
    public IDisposable OnEvent<T>(Action<T> handler)
    {
        string eventName = typeof(T).Name;
        if (!_bindedEvent.Contains(typeof(T)))
        {
            _bindedEvent.Add(typeof(T));
            _hubConnection.On(eventName, (string data) =>
            {
                var obj = JsonConvert.DeserializeObject<T>(data);
                _eventAgg.Publish(obj);
            });
        }
        return _eventAgg.GetEvent<T>().Subscribe(handler);
    }

    /// <summary>
    /// Any exception is logged and turned into null, so a null result means either a failure or a
    /// null reply.
    /// </summary>
    public async Task<string> Publish(string methodName, string arg1)
    {
        try
        {
            var ret = await _hubConnection.InvokeAsync<string>(methodName, arg1);
            return ret;
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            return null;
        }
    }

    public async Task<string> Publish(string methodName, string arg1, string arg2)
    {
        try
        {
            var ret = await _hubConnection.InvokeAsync<string>(methodName, arg1, arg2);
            return ret;
        }
        catch (Exception ex)
        {
            Debug.LogException(ex);
            return null;
        }
    }
    /// <summary>
    /// Waits on Awaiters.NextFrame before opening the popup from this hub callback; both callback
    /// positions given to Init are game.RootCtx.ExitGame.
    /// </summary>
    private async void ForceQuit()
    {
        await Awaiters.NextFrame;
        var go = await GameCore.UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel);
        var popup = go.GetComponent<NoticeConfirmPopupPanel>();
        var tittle = LocalizationMgr.GetText("UI_NoticePopupPanel_3");
        var description = LocalizationMgr.GetText("UI_NoticePopupPanel_4");
        var confirm = LocalizationMgr.GetText("UI_COMMON_confirm");
        popup.Init(1, tittle, description, game.RootCtx.ExitGame, null, game.RootCtx.ExitGame, confirm, "");
    }
    public async void Test()
    {
        Debug.LogFormat("[RTService] Test invoking");
        var str = await _hubConnection.InvokeAsync<string>("Test", "arg1", "arg2");
        Debug.LogFormat("[RTService] Test invoked  Value " + str);
    }
}
public class RTServiceBgFgManager : MonoBehaviour
{
    /// <summary>
    /// Static, so one flag governs every instance; when set, pausing keeps the connection.
    /// </summary>
    public static bool keepAlive = false;

    /// <summary>
    /// Acts only when focus is gained and a user is logged in. A required reboot shows the exit
    /// popup instead of reconnecting; otherwise a failed Connect is logged and mail is still
    /// fetched.
    /// </summary>
    private async void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            return;
        }
        var rtService = GContext.container.Resolve<IRTService>();
        var userService = GContext.container.Resolve<game.IUserService>();
        var mailService = GContext.container.Resolve<IInGameMailService>();
        if (rtService != null && userService != null && userService.IsLogin)
        {
            var reboot = await NeedReboot();
            if (reboot)
            {
                RebootAlert();
            }
            else
            {
                try
                {
                    await rtService.Connect();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                }
                await mailService.FetchMail();
            }
           
        }
    }

    private void OnApplicationPause(bool pause)
    {
        if (!pause || keepAlive)
        {
            return;
        }
        var rtService = GContext.container.Resolve<IRTService>();
        var userService = GContext.container.Resolve<game.IUserService>();
        if (rtService != null && userService != null && userService.IsLogin)
        {
            rtService.Disconnect();
        }
    }

    private async void RebootAlert()
    {
        var go = await GameCore.UIManager.Instance.ShowUI(UITypes.NoticeConfirmPopupPanel);
        var popup = go.GetComponent<NoticeConfirmPopupPanel>();
        var tittle = LocalizationMgr.GetText("UI_NoticePopupPanel_3");
        var description = LocalizationMgr.GetText("UI_NoticePopupPanel_4");
        var confirm = LocalizationMgr.GetText("UI_COMMON_confirm");
        popup.Init(1, tittle, description, game.RootCtx.ExitGame, null, game.RootCtx.ExitGame, confirm, "");
    }

    /// <summary>
    /// 是否需要更新/重啟
    /// </summary>
    /// <returns></returns>
    private async Task<bool> NeedReboot()
    {
        var userService = GContext.container.Resolve<game.IUserService>();
        var config = GContext.container.Resolve<IConfig>();
        if (userService == null || !userService.IsLogin)
        {
            return false;
        }
        if (config == null)
        {
            return false;
        }
        // The remote check runs only after at least one whole day since login, since TimeSpan.Days
        // truncates: 23 hours gives 0. A missing user, login, config or remote config all mean no
        // reboot.
        var loginTime = userService.LoginTime;
        var now = ZZTimeHelper.UtcNow();
        var diff = now - loginTime;
        if (diff.Days >= 1)
        {
            VersionTool localVer = VersionTool.FromLocal();
            var remoteConfig = await ConfigExtension.GetRemoteConfig();
            if (remoteConfig == null)
            {
                return false;
            }
            // With equal versions except local build 5 and remote build 4, the remote is not
            // greater but the builds differ, so a reboot is still required.
            VersionTool remotVer = VersionTool.FromString(remoteConfig["Ver"]);
            var needReboot = remotVer > localVer || remotVer.Build != localVer.Build; //war版本更動也需要重啟
            return needReboot;
        }
        return false;
    }
}
