using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AOT;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Play;
using HotUpdate.Socket;
using UnityEngine.StandIn;
using Xunit;
using ClientWebSocket = System.Net.WebSockets.WebSocket;
using WebSocketMessageType = System.Net.WebSockets.WebSocketMessageType;

namespace Rpg.Tests
{
    /// <summary>
    /// The started program's socket (SocketConnecter, SocketModule and its WebSocketWorker) talking to a
    /// WebSocket server on this machine that plays the game server's part.
    /// </summary>
    public class SocketTests
    {
        private class GameServer
        {
            public readonly int Port;
            public readonly ConcurrentQueue<byte[]> Received = new ConcurrentQueue<byte[]>();
            private readonly HttpListener listener = new HttpListener();
            private ClientWebSocket socket;

            public GameServer()
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
                listener.Prefixes.Add($"http://localhost:{Port}/");
                listener.Start();
                _ = Accept();
            }

            private async System.Threading.Tasks.Task Accept()
            {
                var context = await listener.GetContextAsync();
                socket = (await context.AcceptWebSocketAsync(null)).WebSocket;
                var buffer = new byte[65536];
                while (true)
                {
                    var result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        return;
                    }
                    Received.Enqueue(buffer.AsSpan(0, result.Count).ToArray());
                }
            }

            /// <summary>Sends frames in one WebSocket message, each framed as the client frames its own.</summary>
            public void Send(params byte[][] frames)
            {
                var all = new List<byte>();
                foreach (byte[] body in frames)
                {
                    byte[] head = new byte[SocketByteUtil.GetInt32Bytes(body.Length)];
                    SocketByteUtil.WriteInt32(head, body.Length, 0);
                    all.AddRange(head);
                    all.AddRange(body);
                }
                socket.SendAsync(new ArraySegment<byte>(all.ToArray()), WebSocketMessageType.Binary, true, CancellationToken.None).Wait();
            }
        }

        private static GameServer server;

        /// <summary>The started program connected to the server through SocketConnecter, as EnterGameModule connects.</summary>
        private static GameServer Connected()
        {
            RpgStart.Ensure();
            if (server == null)
            {
                server = new GameServer();
                EngineLoop.NextFrame(() => Singleton<SocketConnecter>.Ins.Connect("ws://localhost", server.Port));
                Assert.True(RpgStart.RunUntil(() => SocketModule.Ins.Status == SocketStatus.Connected));
            }
            return server;
        }

        private static byte[] Body(int modId, int messageId, Action<ByteBuf> write = null)
        {
            var buf = new ByteBuf(256);
            SocketByteUtil.WriteInt32(buf, modId);
            SocketByteUtil.WriteInt32(buf, messageId);
            write?.Invoke(buf);
            return buf.GetWritedBytes();
        }

        /// <summary>
        /// The login job: on connecting, the client sends its login request (platform, server, channel,
        /// account, isNew after modId/messageId); a login error from the server reaches LoginResponser,
        /// registered when the Login state was entered, which raises LoginEvent.Failed. Messages of an
        /// unknown module, or an unknown message id of a known module, are dropped without stopping the
        /// ones after them.
        /// </summary>
        [Fact]
        public void LoginRequestGoesOutAndALoginErrorEndsTheLogin()
        {
            GameServer game = Connected();
            byte[] frame = null;
            Assert.True(RpgStart.RunUntil(() => game.Received.TryDequeue(out frame)));

            var request = new ByteBuf(frame);
            int length = SocketByteUtil.ReadInt32(request);
            Assert.Equal(request.ReadableCount, length);
            Assert.Equal(LoginCMD.MOD_ID, SocketByteUtil.ReadInt32(request));
            Assert.Equal(LoginCMD.C2S_LOGIN, SocketByteUtil.ReadInt32(request));
            Assert.Equal(AppData.pid, SocketByteUtil.ReadInt32(request));
            Assert.Equal(ServerData.ServerInfo.id, SocketByteUtil.ReadInt32(request));
            Assert.Equal(AppData.qid.ToString(), SocketByteUtil.ReadString(request));
            Assert.Equal(UserData.userId, SocketByteUtil.ReadString(request));
            Assert.Equal(UserData.isNew, SocketByteUtil.ReadBool(request));
            Assert.Equal(0, request.ReadableCount);

            int failed = 0;
            Action onFailed = () => failed++;
            Singleton<EventModule>.Ins.WatchEvent(LoginEvent.Failed, onFailed);
            try
            {
                game.Send(Body(7001, 1, b => SocketByteUtil.WriteInt32(b, 3)),
                    Body(LoginCMD.MOD_ID, 99, b => SocketByteUtil.WriteInt32(b, 3)),
                    Body(LoginCMD.MOD_ID, LoginCMD.S2C_LOGIN_ERR, b => SocketByteUtil.WriteInt32(b, 3)));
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
            GameServer game = Connected();
            SocketModule.Ins.AddResponser<ProbeResponser>();
            Action countStep = () => ProbeResponser.Step++;
            EngineLoop.FixedUpdateHook += countStep;
            try
            {
                var frames = new List<byte[]>();
                frames.Add(Body(ProbeResponser.MOD, 3, b => SocketByteUtil.WriteInt32(b, 300)));
                for (int i = 0; i < 21; i++)
                {
                    int n = i;
                    frames.Add(Body(ProbeResponser.MOD, 10 + n, b => SocketByteUtil.WriteInt32(b, 100 + n)));
                }
                frames.Add(Body(ProbeResponser.MOD, 2, b => SocketByteUtil.WriteInt32(b, 200)));
                frames.Add(Body(ProbeResponser.MOD, 1, b => SocketByteUtil.WriteInt32(b, 1)));
                game.Send(frames.ToArray());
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
                EngineLoop.FixedUpdateHook -= countStep;
            }
        }
    }
}
