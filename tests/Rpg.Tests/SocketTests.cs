using System;
using System.Collections.Generic;
using AOT;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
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

        /// <summary>Records the order in which its messages arrive and the fixed step of each.</summary>
        private class ProbeResponser : BaseResponser
        {
            public const int MOD = 7002;
            public static readonly List<(int id, int step)> Got = new List<(int, int)>();
            public static int Step;
            public override int ModId => MOD;

            protected override void OnInit()
            {
                for (int i = 1; i <= 40; i++)
                {
                    handlers.Add(i, buf => Got.Add((SocketByteUtil.ReadInt32(buf), Step)));
                }
            }

            protected override void OnInitPriority()
            {
                RegisterProtoPriority(1, EventQueuePriority.ImmediateEvent);
                RegisterProtoPriority(2, EventQueuePriority.UIUpdate);
                RegisterProtoPriority(3, (int)PriorityLevel.LOW);
                // A second registration with another priority is refused: message 2 stays first.
                RegisterProtoPriority(2, (int)PriorityLevel.LOW);
            }
        }

        /// <summary>
        /// Receive priorities as responders register them: an ImmediateEvent message is handed on as soon
        /// as it arrives; the queued ones go out on the fixed update, the PRIORITY queue before the
        /// unregistered (middle) one before LOW, at most 20 messages a step, the rest on the next step.
        /// </summary>
        [Fact]
        public void QueuedMessagesGoOutByPriorityAtMostTwentyAStep()
        {
            RpgServer server = RpgStart.LoggedIn();
            SocketModule.Ins.AddResponser<ProbeResponser>();
            Action countStep = () => ProbeResponser.Step++;
            // Watched after the socket worker's own fixed update, so a step's messages go out before the count moves.
            Singleton<EventModule>.Ins.WatchEvent(EventUnityType.FixedUpdate, countStep);
            try
            {
                // Sent while the frame loop stands still, so all of them have arrived by its next frame.
                server.Send(RpgStart.Account, ProbeResponser.MOD, 3, 300);
                for (int i = 0; i < 21; i++)
                {
                    server.Send(RpgStart.Account, ProbeResponser.MOD, 10 + i, 100 + i);
                }
                server.Send(RpgStart.Account, ProbeResponser.MOD, 2, 200);
                server.Send(RpgStart.Account, ProbeResponser.MOD, 1, 1);
                System.Threading.Thread.Sleep(300);
                Assert.True(RpgStart.RunUntil(() => ProbeResponser.Got.Count == 24));

                var order = ProbeResponser.Got.ConvertAll(g => g.id);
                var expected = new List<int> { 1, 200 };
                for (int i = 0; i < 21; i++)
                {
                    expected.Add(100 + i);
                }
                expected.Add(300);
                Assert.Equal(expected, order);

                // 200 and the next 19 went in one step, the last two and the LOW one in the step after it.
                int first = ProbeResponser.Got[1].step;
                Assert.All(ProbeResponser.Got.GetRange(1, 20), g => Assert.Equal(first, g.step));
                Assert.All(ProbeResponser.Got.GetRange(21, 3), g => Assert.Equal(first + 1, g.step));
            }
            finally
            {
                Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.FixedUpdate, countStep);
            }
        }
    }
}
