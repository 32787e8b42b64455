/*
 * Drives start-up and entry into a game server. Initialize waits until the network is reachable,
 * retrying through a home-page tip, then starts FirstLoader; InitGame swaps in EnterLoader and
 * calls EnterGame. EnterGame logs in through the SDK or the login panel when there is no user id.
 * DoEnterGame then subscribes to login failure and socket connection and runs backstage Init2
 * followed by ServerInfo, each retried from its error popup. ServerInfo either connects the
 * socket, or ends loading and shows EnterGameView with the notice and, when the server cannot be
 * connected, the server list.
 */
using System;
using AOT;
using Google.Protobuf.Collections;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UI;
using LitJson;
using UnityEngine;

namespace HotUpdate.Play
{
    public class EnterGameModule : Singleton<EnterGameModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            CheckNetwork();
        }

        /// <summary>
        /// The wait tip covers the request and is closed first in the callback, whatever the
        /// outcome.
        /// </summary>
        public void BackstageGetServerList()
        {
            TipsUtils.OpenWaitTip(Singleton<Lang>.Ins.Get("获取服务器列表中"));
            Singleton<BackstageModule>.Ins.ServerList((succeed, msg) =>
            {
                TipsUtils.CloseWaitTip();
                if (succeed)
                {
                    Singleton<WindowManager>.Ins.Open<ServerListWindow>();
                }
                else
                {
                    TipsUtils.OpenPopSimpleView(msg, null, "提示", "确定", true, UIRootType.AfficheUI);
                }
            });
        }

        /// <summary>
        /// The callback runs on every path: it is given to the notice window as its close callback,
        /// called at once when there is no notice, or called after the error popup.
        /// </summary>
        public void BackstageGetDefaultNotice(Action callback = null)
        {
            TipsUtils.OpenWaitTip(Singleton<Lang>.Ins.Get("获取公告中"));
            Singleton<BackstageModule>.Ins.DefaultNotice((succeed, msg) =>
            {
                TipsUtils.CloseWaitTip();
                if (succeed)
                {
                    if (AppData.defaultNotice != null)
                    {
                        ContentShowWindowData data = new ContentShowWindowData()
                        {
                            title = (string)AppData.defaultNotice["title"],
                            content = (string)AppData.defaultNotice["content"],
                            closeCallback = callback
                        };
                        Singleton<WindowManager>.Ins.Open<ContentShowWindow>(UIRootType.UI, data);
                    }
                    else
                    {
                        callback?.Invoke();
                    }
                }
                else
                {
                    TipsUtils.OpenPopSimpleView(msg, null, "提示", "确定", true, UIRootType.AfficheUI);
                    callback?.Invoke();
                }
            });
        }
        
        public void EnterServer(ServerInfo info = null)
        {
            TipsUtils.OpenWaitTip(Singleton<Lang>.Ins.Get("获取服务器信息中"));
            // Refreshes the server held in ServerData.ServerInfo before any checks.
            Singleton<BackstageModule>.Ins.ServerInfo(ServerData.ServerInfo.id, (succeed, msg) =>
            {
                if (succeed)
                {
                    // A status of 0 or an isCreateRole of 0 stops with a popup; only when both are
                    // nonzero does it connect, with a wait tip left open during the connect.
                    if (ServerData.ServerInfo.status == 0)
                    {
                        TipsUtils.CloseWaitTip();
                        TipsUtils.OpenPopSimpleView(Singleton<Lang>.Ins.Get("服务器正在维护中，请稍后再试"), null, "提示", "确定", true, UIRootType.AfficheUI);
                    }
                    else if (ServerData.ServerInfo.isCreateRole == 0)
                    {
                        TipsUtils.CloseWaitTip();
                        TipsUtils.OpenPopSimpleView(Singleton<Lang>.Ins.Get("区服开服时间过长，请进入新服体验！"), null, "提示", "确定", true, UIRootType.AfficheUI);
                    }
                    else
                    {
                        TipsUtils.OpenWaitTip(Singleton<Lang>.Ins.Get("链接服务器中"));
                        Singleton<SocketConnecter>.Ins.Connect(ServerData.ServerInfo.ip, ServerData.ServerInfo.port);
                    }
                }
                else
                {
                    TipsUtils.CloseWaitTip();
                    TipsUtils.OpenPopSimpleView(msg, null, "提示", "确定", true, UIRootType.AfficheUI);
                }
            });
        }
        
        public void InitGame()
        {
            LogUtil.LogInfo("初始化游戏");
            Singleton<LoaderModule>.Ins.SetLoader(new EnterLoader());
            Singleton<LoaderModule>.Ins.LoaderStart(true, true);
            Singleton<LoaderModule>.Ins.SetLoadTips(Singleton<Lang>.Ins.Get("正在进入游戏"));
            Singleton<GameStateModule>.Ins.Initialize();
            EnterGame();
        }

        public void ReEnterGame()
        {
            LogUtil.LogInfo("重新进入游戏");
            // In game, the home page is shown and the socket closed, and EnterGame is watched on
            // the Closed event so login restarts only after the close; in any other state it
            // restarts at once.
            if (Singleton<GameStateModule>.Ins.State == GameState.Game)
            {
                Singleton<HomePage>.Ins.Show();
                Singleton<HomePage>.Ins.ShowFinish();
                Singleton<HomePage>.Ins.ShowBottom();
                Singleton<SocketConnecter>.Ins.Close();
                Singleton<EventModule>.Ins.WatchEvent(SocketEvent.Closed, EnterGame, 1);
            }
            else
            {
                EnterGame();
            }
        }

        private void CheckNetwork()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // The tip's button calls CheckNetwork again, so this repeats until the network is
                // reachable, then preloads.
                Singleton<HomePage>.Ins.Tips(LanguageUtil.GetConfig(0), LanguageUtil.GetConfig(3), LanguageUtil.GetConfig(1),
                    CheckNetwork);
            }
            else
            {
                Preload();
            }
        }

        private void Preload()
        {
            Singleton<HomePage>.Ins.ShowLoading();
            Singleton<LoaderModule>.Ins.SetLoader(new FirstLoader());
            Singleton<LoaderModule>.Ins.LoaderStart(true, true);
        }

        private void SDKLogin()
        {
            // Code 0 with a valid token enters; any other code or a failed token check calls
            // SDKLogin again.
            SDKHandler.Login((code, msg) =>
            {
                if (code == 0)
                {
                    Singleton<BackstageManager>.Ins.CheckToken(AppData.appId, JsonMapper.ToObject(msg), (state, _) =>
                    {
                        if (state)
                        {
                            DoEnterGame();
                        }
                        else
                        {
                            SDKLogin();
                        }
                    });
                }
                else
                {
                    SDKLogin();
                }
            });
        }

        private void EnterGame()
        {
            Singleton<GameStateModule>.Ins.IntoState(GameState.Login);
            LogUtil.LogInfo("进入游戏, 用户id=" + UserData.userId);
            // An empty user id means SDK login when the SDK is running, otherwise the login panel,
            // which calls DoEnterGame; a known id skips login.
            if (string.IsNullOrEmpty(UserData.userId))
            {
                if (Singleton<SDK>.Ins.Running)
                {
                    SDKLogin();
                }
                else
                {
                    Singleton<HomePage>.Ins.ShowLogin(DoEnterGame);
                }
            }
            else
            {
                DoEnterGame();
            }
        }

        private void DoEnterGame()
        {
            Singleton<HomePage>.Ins.ShowFinish();
            // OnFailed stays subscribed until OnSocketConnected removes it.
            Singleton<EventModule>.Ins.WatchEvent(LoginEvent.Failed, OnFailed);
            Singleton<EventModule>.Ins.WatchEvent(SocketEvent.Connected, OnSocketConnected, 1);
            BackstageInit2();
        }

        private void BackstageInit2()
        {
            Singleton<BackstageModule>.Ins.Init2((succeed, msg) =>
            {
                if (succeed)
                {
                    // Marks each backstage step after it succeeds; on failure the popup button
                    // reruns the same step.
                    Singleton<BackstageManager>.Ins.Mark(5);
                    BackstageServerInfo();
                }
                else
                {
                    TipsUtils.OpenPopSimpleView(msg, BackstageInit2, "提示", "重试", true, UIRootType.AfficheUI);
                }
            });
        }
        
        private void BackstageServerInfo()
        {
            Singleton<BackstageModule>.Ins.ServerInfo(ServerData.ServerInfo.id, (succeed, msg) =>
            {
                if (succeed)
                {
                    Singleton<BackstageManager>.Ins.Mark(6);
                    // A nonzero enter_game_intercept value skips connecting: loading ends and
                    // EnterGameView opens with the notice and no follow-up.
                    if (Singleton<BackstageModule>.Ins.ClientExtend_GetInt("enter_game_intercept") != 0)
                    {
                        Singleton<LoaderModule>.Ins.LoaderEnd(5);
                        Singleton<LoaderModule>.Ins.SetLoadedCallback(() =>
                        {
                            Singleton<ViewManager>.Ins.Open<EnterGameView>(UIRootType.UI, Singleton<HomePage>.Ins.GetFinish(), null, false, view =>
                            {
                                Singleton<HomePage>.Ins.HideLoading();
                                BackstageGetDefaultNotice(null);
                            });
                        });
                    }
                    else
                    {
                        // Connectable servers go to the socket, whose outcome reaches
                        // OnSocketConnected or OnFailed; otherwise, after the notice closes, the
                        // server list is fetched.
                        if (ServerData.ServerInfo.CanConnect)
                        {
                            Singleton<SocketConnecter>.Ins.Connect(ServerData.ServerInfo.ip, ServerData.ServerInfo.port);
                        }
                        else
                        {
                            Singleton<LoaderModule>.Ins.LoaderEnd(5);
                            Singleton<LoaderModule>.Ins.SetLoadedCallback(() =>
                            {
                                Singleton<ViewManager>.Ins.Open<EnterGameView>(UIRootType.UI, Singleton<HomePage>.Ins.GetFinish(), null, false, view =>
                                {
                                    Singleton<HomePage>.Ins.HideLoading();
                                    BackstageGetDefaultNotice(BackstageGetServerList);
                                });
                            });
                        }
                    }
                }
                else
                {
                    TipsUtils.OpenPopSimpleView(msg, BackstageServerInfo, "提示", "重试", true, UIRootType.AfficheUI);
                }
            });
        }

        private void OnFailed()
        {
            Singleton<LoaderModule>.Ins.LoaderEnd(5);
            Singleton<LoaderModule>.Ins.SetLoadedCallback(() =>
            {
                Singleton<HomePage>.Ins.HideLoading();
                TipsUtils.CloseWaitTip();
                // Confirming opens EnterGameView only if it is not already shown, then fetches the
                // server list.
                TipsUtils.OpenPopSimpleView(Singleton<Lang>.Ins.Get("服务器链接失败"), () =>
                {
                    if (!Singleton<ViewManager>.Ins.IsShowed<EnterGameView>())
                    {
                        Singleton<ViewManager>.Ins.Open<EnterGameView>(UIRootType.UI, Singleton<HomePage>.Ins.GetFinish(), null, false, view =>
                        {
                            BackstageGetServerList();
                        });
                    }
                }, "提示", "确定", true, UIRootType.AfficheUI);
            });
        }

        private void OnSocketConnected()
        {
            Singleton<HomePage>.Ins.HideBottom();
            Singleton<EventModule>.Ins.RemoveEvent(LoginEvent.Failed, OnFailed);
        }
    }
}
