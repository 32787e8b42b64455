using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using AOT;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
using HotUpdate.UI;
using StandIns;
using UnityEngine.StandIn;
using Xunit;

namespace Rpg.Tests
{
    /// <summary>
    /// The started program's socket (SocketConnecter, SocketModule and its WebSocketWorker) after the
    /// login, talking to the stand-in of the game server (stubs/RpgServer).
    /// </summary>
    public class SocketTests
    {
        /// <summary>
        /// A login error from the game server (here the stand-in, on the logged-in client's socket)
        /// reaches LoginResponser, which raises LoginEvent.Failed. Messages of an unknown module, or an
        /// unknown message id of a known module, are dropped without stopping the ones after them.
        /// </summary>
        [Fact]
        public void ALoginErrorEndsTheLoginAndUnknownMessagesAreDropped()
        {
            RpgServer server = RpgStart.LoggedIn();
            int failed = 0;
            Action onFailed = () => failed++;
            Singleton<EventModule>.Ins.WatchEvent(LoginEvent.Failed, onFailed);
            try
            {
                server.Send(RpgStart.Account, 7001, 1, 3);
                server.Send(RpgStart.Account, LoginCMD.MOD_ID, 99, 3);
                server.Send(RpgStart.Account, LoginCMD.MOD_ID, LoginCMD.S2C_LOGIN_ERR, 3);
                Assert.True(RpgStart.RunUntil(() => failed > 0));
                EngineLoop.RunFrames(5);
                Assert.Equal(1, failed);
                Assert.Equal(SocketStatus.Connected, SocketModule.Ins.Status);
            }
            finally
            {
                Singleton<EventModule>.Ins.RemoveEvent(LoginEvent.Failed, onFailed);
            }
        }

        /// <summary>
        /// Receive priorities as the actor responder (46) registers them: its star upgrade answer (3) is
        /// a UI update, queued before the unregistered messages such as the quick star upgrade (5); the
        /// queues go out on the fixed update, at most 20 messages a step, the rest on the next step. Both
        /// answers raise Actor_StarUpgrade_OK with the actor id (ids of no actor: nothing else changes).
        /// </summary>
        [Fact]
        public void QueuedMessagesGoOutByPriorityAtMostTwentyAStep()
        {
            RpgServer server = RpgStart.LoggedIn();
            // The module starts' requests answered first: their answers would share the steps counted here.
            Assert.True(RpgStart.RunUntil(() => SocketModule.Ins.IsAddResponsers(ActorCMD.MOD_ID) && ModuleInitManager.Ins.IsLoadFinished));
            RpgStart.RunUntil(() => false, 30);
            var got = new List<(int id, int step)>();
            int step = 0;
            Action countStep = () => step++;
            Action<object> record = id => got.Add(((int)id, step));
            // Watched after the socket worker's own fixed update, so a step's messages go out before the count moves.
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.FixedUpdate, countStep);
            Singleton<EventModule>.Ins.WatchEvent(EventId.Actor_StarUpgrade_OK, record);
            try
            {
                // Sent while the frame loop stands still: the client reads them all in one frame.
                for (int i = 0; i < 21; i++)
                {
                    server.Send(RpgStart.Account, ActorCMD.MOD_ID, ActorCMD.S2C_ACTOR_STAR_UPGRADE_QUICK_OK, 100 + i, 1);
                }
                server.Send(RpgStart.Account, ActorCMD.MOD_ID, ActorCMD.S2C_ACTOR_STAR_UPGRADE_OK, 200, 1);
                Assert.True(RpgStart.RunUntil(() => got.Count == 22));

                var expected = new List<int> { 200 };
                for (int i = 0; i < 21; i++)
                {
                    expected.Add(100 + i);
                }
                Assert.Equal(expected, got.ConvertAll(g => g.id));
                // 200 and the next 19 went in one step, the last two in the step after it.
                Assert.All(got.GetRange(0, 20), g => Assert.Equal(got[0].step, g.step));
                Assert.All(got.GetRange(20, 2), g => Assert.Equal(got[0].step + 1, g.step));
            }
            finally
            {
                Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.FixedUpdate, countStep);
                Singleton<EventModule>.Ins.RemoveEvent(EventId.Actor_StarUpgrade_OK, record);
            }
        }

        /// <summary>
        /// A socket worker whose host name resolves to nothing: the lookup's error goes back to the caller,
        /// and three seconds on the connect watchdog gives up: Status Error and ConnectError (on which the
        /// game's connecter opens its broken-connection pop-up, closed here again).
        /// </summary>
        [Fact]
        public void AHostNameThatResolvesToNothingEndsInAConnectError()
        {
            RpgStart.LoggedIn();
            int errors = 0;
            Action onError = () => errors++;
            Singleton<EventModule>.Ins.WatchEvent(SocketEvent.ConnectError, onError);
            try
            {
                var worker = new SocketWorker();
                Assert.ThrowsAny<SocketException>(() => worker.Connect("no-such-host.invalid", 7000));
                // The frame loop stands still while the watchdog's thread raises the error.
                Assert.True(SpinWait.SpinUntil(() => errors > 0, 8000));
                Assert.Equal(SocketStatus.Error, worker.Status);
                Assert.Equal(1, errors);
            }
            finally
            {
                Singleton<EventModule>.Ins.RemoveEvent(SocketEvent.ConnectError, onError);
            }
            var pop = Singleton<WindowManager>.Ins.Get<PopConfirmWindow>();
            Assert.True(RpgStart.RunUntil(() => pop?.State == ViewState.Showed));
            Singleton<UIController>.Ins.CloseWindow(pop);
            Assert.True(RpgStart.RunUntil(() => pop.State == ViewState.Hidden));
        }

        /// <summary>
        /// A socket worker on the stand-in's address: a plain HTTP/1.0 request sent on it is answered and
        /// the connection closed by the server, and the worker's read of that close ends its connection:
        /// Status leaves Connected and Closed is raised. The game's connecter neither logs in again on the
        /// worker's Connected nor reconnects or shows its pop-up on the Closed (as after its own Close).
        /// </summary>
        [Fact]
        public void AConnectionTheServerClosesEndsInAClosed()
        {
            RpgServer server = RpgStart.LoggedIn();
            var connecter = Singleton<SocketConnecter>.Ins;
            var onConnected = (Action)Delegate.CreateDelegate(typeof(Action), connecter, "OnConnected");
            bool canReconnect = connecter.CanReconnect, showTip = connecter.ShowSocketCloseTip;
            int closed = 0;
            Action onClosed = () => closed++;
            Singleton<EventModule>.Ins.RemoveEvent(SocketEvent.Connected, onConnected);
            Singleton<EventModule>.Ins.WatchEvent(SocketEvent.Closed, onClosed);
            var worker = new SocketWorker();
            try
            {
                var url = new Uri(server.Url);
                worker.Connect(url.Host, url.Port);
                Assert.True(SpinWait.SpinUntil(() => worker.Status == SocketStatus.Connected, 3000));
                connecter.CanReconnect = false;
                connecter.ShowSocketCloseTip = false;
                worker.Send(System.Text.Encoding.ASCII.GetBytes("GET / HTTP/1.0\r\n\r\n"), true);
                // The frame loop stands still while the worker's receive callback raises Closed.
                Assert.True(SpinWait.SpinUntil(() => closed > 0, 5000));
                Assert.NotEqual(SocketStatus.Connected, worker.Status);
                Assert.Equal(1, closed);
            }
            finally
            {
                worker.Close();
                Singleton<EventModule>.Ins.RemoveEvent(SocketEvent.Closed, onClosed);
                Singleton<EventModule>.Ins.WatchEvent(SocketEvent.Connected, onConnected);
                connecter.CanReconnect = canReconnect;
                connecter.ShowSocketCloseTip = showTip;
            }
        }
    }
}
