/*
 * Applies the BaseSocketWorker contract to a UnityWebSocket WebSocket, with no threads of its own.
 * Connect creates the socket, wires its open, close, error and message events, and schedules a
 * one-shot connect timeout. The events set Status and raise the SocketEvent values through
 * EventModule. While paused, sends are queued and close events are held, and Continue flushes
 * both.
 */
using System;
using System.Threading;
using AOT;
using UnityEngine;
using UnityWebSocket;
using ErrorEventArgs = UnityWebSocket.ErrorEventArgs;

namespace HotUpdate.Socket
{
    public class WebSocketWorker : BaseSocketWorker
    {
        private string address;
        private WebSocket socket;
        public override bool Paused { get; protected set; } = false;

        public WebSocketWorker()
        {
        }

        public override void WaitForLogic()
        {
            // A plain bool, so repeated calls do not stack; one Continue resumes.
            Paused = true;
        }

        public override void Continue()
        {
            if (Paused)
            {
                Paused = false;
                if (needTriggerCloseEvent)
                {
                    needTriggerCloseEvent = false;
                    Singleton<Event.EventModule>.Ins.TriggerEvent(SocketEvent.Closed);
                }
                // The queue is flushed only while still connected; otherwise it stays queued. The
                // bytes were already encoded in Send, so InternalSend takes them as they are.
                if (Status == SocketStatus.Connected)
                {
                    while (sendQueue.Count > 0)
                    {
                        InternalSend(sendQueue.Dequeue());
                    }
                }
            }
        }
        public override void Send(byte[] bytes, bool nolimit = false)
        {
            if (Status != SocketStatus.Connected) { return; }
            // Bytes are encoded before queuing here, unlike SocketWorker, which encodes when
            // dequeuing.
            if (Encoder != null) { bytes = Encoder.Encode(bytes); }
            if (nolimit || !Paused)
            {
                InternalSend(bytes);
            }
            else
            {
                sendQueue.Enqueue(bytes);
            }
        }
        public override void Connect(string url, int port)
        {
            if (Status == SocketStatus.Connecting || Status == SocketStatus.Connected) { return; }
            Status = SocketStatus.Connecting;
            address = $"{url}:{port}";
            socket = new WebSocket(address);
            socket.OnOpen += OnOpen;
            socket.OnClose += OnClosed;
            socket.OnError += OnError;
            socket.OnMessage += OnMessage;
            socket.ConnectAsync();
            // OnConnectTimer runs once later; Clear cancels it.
            Timer.Once(5, OnConnectTimer);
        }
        protected override void Clear()
        {
            if (socket != null)
            {
                socket.CloseAsync();
                socket = null;
            }
            base.Clear();
            Singleton<Event.EventModule>.Ins.RemoveEvent(Event.EventUnityType.FixedUpdate, OnUpdate);
            Timer.Clear(OnConnectTimer);
        }
        protected override void InternalSend(byte[] bytes)
        {
            base.InternalSend(bytes);
            socket.SendAsync(bytes);
        }

        private void OnConnectTimer()
        {
            // Does nothing once OnOpen has set Connected, or once an error has set Error.
            if (Status == SocketStatus.Connecting)
            {
                Status = SocketStatus.Error;
                if (socket != null) { socket.CloseAsync(); socket = null; }
                Singleton<Event.EventModule>.Ins.TriggerEvent(SocketEvent.ConnectError);
                LogUtil.LogError("WebSocket连接超时");
            }
        }
        private void OnOpen(object sender, OpenEventArgs e)
        {
            Status = SocketStatus.Connected;
            Singleton<Event.EventModule>.Ins.WatchEvent(Event.EventUnityType.FixedUpdate, OnUpdate);
            Singleton<Event.EventModule>.Ins.TriggerEvent(SocketEvent.Connected);
        }
        private void OnClosed(object sender, CloseEventArgs e)
        {
            // A close during Connecting is not reported here, so a connect that never opens is
            // reported by the timer as ConnectError.
            if (Status != SocketStatus.Connecting)
            {
                LogUtil.LogError($"WebSocket连接关闭! Code: {e.StatusCode} Message: {e.Reason}");
                socket = null;
                Status = SocketStatus.Closed;
                // While paused, Closed is held back for Continue.
                if (Paused)
                {
                    needTriggerCloseEvent = true;
                    return;
                }
                Singleton<Event.EventModule>.Ins.TriggerEvent(SocketEvent.Closed);
            }
        }
        private void OnError(object sender, ErrorEventArgs e)
        {
            LogUtil.LogError("WebSocket连接错误：" + e.Message);
            try
            {
                // Exceptions from closing are ignored. The error is then reported as Closed, not
                // ConnectError, even during a connect.
                socket?.CloseAsync();
            }
            catch (Exception spex)
            {
            }
            socket = null;
            Status = SocketStatus.Error;
            if (Paused)
            {
                needTriggerCloseEvent = true;
                return;
            }
            Singleton<Event.EventModule>.Ins.TriggerEvent(SocketEvent.Closed);
        }
        private void OnMessage(object sender, MessageEventArgs e)
        {
            if (e.IsBinary)
            {
                // Empty binary frames are logged and dropped; text frames are ignored entirely.
                if (e.RawData.Length == 0)
                {
                    LogUtil.LogError("收到长度为0的数据！");
                    return;
                }
                // Uses >= rather than SocketWorker's >, so a frame exactly as long as receiveBuf
                // is also cut to its first 1000 bytes.
                if (e.RawData.Length >= receiveBuf.Length)
                {
                    LogUtil.LogError("接收的包数据长度超上限了，这个协议读取会出现异常");
                    var temp = new byte[1000];
                    Array.Copy(e.RawData, temp, temp.Length);
                    receiveBuf.WriteBytes(temp);
                }
                else
                {
                    receiveBuf.WriteBytes(e.RawData);
                }

                if (Decoder == null)
                {
                    Decoder = new DefaultSocketDecoder();
                }
                byte[] bytes;
                while ((bytes = Decoder.Decode(receiveBuf)) != null)
                {
                    HandleReceiveQueue(bytes);
                }
            }
        }

        private void OnUpdate() { DistributionProto(); }
    }
}
