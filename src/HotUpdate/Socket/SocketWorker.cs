/*
 * Runs a TCP client. Connect resolves the host, starts a watchdog thread with a 3 second limit and
 * begins an asynchronous connect. On success, ConnectCallback starts a send thread, the receive
 * loop and a FixedUpdate hook that calls DistributionProto. Status and connectSettled are shared
 * across the caller, watchdog, send and socket callback threads. Queued sends are drained every 20
 * ms unless paused. Received bytes are appended to receiveBuf and decoded into packets. While
 * paused, close events are held in needTriggerCloseEvent until Continue.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using AOT;
using UnityEngine;

namespace HotUpdate.Socket
{
    public class SocketWorker : BaseSocketWorker
    {
        /// <summary>
        /// 30 * 1024 = 30720 bytes is the most that one BeginReceive can read.
        /// </summary>
        private const int MAX_RECEIVE_BYTES = 30 * 1024;
        private System.Net.Sockets.Socket socket;
        private System.Threading.Thread connectThread;
        private System.Threading.Thread sendThread;
        private readonly byte[] receiveBytes;
        private string url;
        private int port;
        /// <summary>
        /// A pause counter read through Interlocked, because the send thread checks Paused.
        /// </summary>
        private long waiteForLogic = 0;
        private int length;
        /// <summary>
        /// Set to 1 by whichever of the watchdog and the connect callback settles a connect first;
        /// the other then leaves the connect alone.
        /// </summary>
        private int connectSettled;
        public override bool Paused => Interlocked.Read(ref waiteForLogic) > 0;
        public SocketWorker()
        {
            receiveBytes = new byte[MAX_RECEIVE_BYTES];
        }

        public override void WaitForLogic()
        {
            // Only steps up from 0, so repeated WaitForLogic calls leave the count at 1 and a
            // single Continue resumes.
            if (waiteForLogic == 0)
            {
                Interlocked.Increment(ref waiteForLogic);
            }
        }
        public override void Continue()
        {
            if (waiteForLogic > 0)
            {
                Interlocked.Decrement(ref waiteForLogic);
                // A Closed event that was held back while paused is raised here, once.
                if (needTriggerCloseEvent && !Paused)
                {
                    needTriggerCloseEvent = false;
                    Singleton<Event.EventModule>.Ins.TriggerEvent(SocketEvent.Closed);
                }
            }
        }
        public override void Send(byte[] bytes, bool nolimit = false)
        {
            if (Status != SocketStatus.Connected) { return; }
            // nolimit skips both the queue and the pause: the bytes are encoded and sent at once
            // on the caller's thread. A send failure is only logged, and Status is not changed.
            if (nolimit)
            {
                if (Encoder != null) { bytes = Encoder.Encode(bytes); }
                try
                {
                    InternalSend(bytes);
                }
                catch (Exception ex)
                {
                    LogUtil.LogError("Socket发送数据错误：" + ex.Message);
                }
            }
            else
            {
                // Queued bytes are encoded later by ThreadSend, just before sending.
                sendQueue.Enqueue(bytes);
            }
        }
        public override void Connect(string url, int port)
        {
            // Calls made while connecting or connected are ignored; from any other state the old
            // socket is cleared first.
            if (Status == SocketStatus.Connecting || Status == SocketStatus.Connected) { return; }
            Clear();
            this.url = url;
            this.port = port;
            Status = SocketStatus.Connecting;
            connectSettled = 0;
            // The watchdog starts before Dns.GetHostAddresses, so the 3 second window also covers
            // the blocking lookup.
            connectThread = new System.Threading.Thread(ThreadConnect) { IsBackground = true };
            connectThread.Start();
            var ipAddresses = Dns.GetHostAddresses(url);
            // The first resolved address chooses an IPv4 or IPv6 socket, and BeginConnect is given
            // the host name again.
            socket = new System.Net.Sockets.Socket(ipAddresses[0].AddressFamily, SocketType.Stream, ProtocolType.Tcp)
            {
                NoDelay = true
            };
            socket.BeginConnect(url, port, ConnectCallback, socket);
        }
        protected override void Clear()
        {
            // Thread references are only dropped here; each thread loop ends by itself once Status
            // no longer matches its condition.
            connectThread = null;
            if (sendThread != null) { sendThread = null; }
            if (socket != null)
            {
                // Close(0) closes the socket without waiting for unsent data.
                socket.Close(0);
                socket = null;
            }
            base.Clear();
            Singleton<Event.EventModule>.Ins.RemoveEvent(Event.EventUnityType.FixedUpdate, OnUpdate);
        }
        protected override void InternalSend(byte[] bytes)
        {
            base.InternalSend(bytes);
            // A synchronous send that throws on failure; Send and ThreadSend catch the exception.
            socket.Send(bytes);
        }

        /// <summary>
        /// Polls every 400 ms; if Status is still Connecting after more than 3 seconds and the
        /// connect callback has not settled the connect, the socket is closed and ConnectError raised.
        /// </summary>
        private void ThreadConnect()
        {
            var start = DateTime.Now.Ticks;
            while (Status == SocketStatus.Connecting)
            {
                //大于3秒就等于超时了
                if (((DateTime.Now.Ticks - start) / (float)TimeSpan.TicksPerSecond) > 3f)
                {
                    // A connect that the callback has settled meanwhile is left to it.
                    if (Interlocked.Exchange(ref connectSettled, 1) == 1) { return; }
                    // Error first, so the connect callback that the close sets off ignores it.
                    Status = SocketStatus.Error;
                    // No socket yet while the lookup is slow or after it failed.
                    socket?.Close();
                    socket = null;
                    Singleton<Event.EventModule>.Ins.TriggerEvent(SocketEvent.ConnectError);
                    return;
                }
                System.Threading.Thread.Sleep(400);
            }
        }
        private void ThreadSend()
        {
            byte[] bytes;
            while (Status == SocketStatus.Connected)
            {
                System.Threading.Thread.Sleep(20);
                // While paused, the queue is left as it is and checked again every 20 ms.
                if (Paused) { continue; }
                while (sendQueue.Count > 0 && sendQueue.TryDequeue(out bytes))
                {
                    if (Encoder != null) { bytes = Encoder.Encode(bytes); }
                    try
                    {
                        InternalSend(bytes);
                    }
                    catch (Exception ex)
                    {
                        Status = SocketStatus.Error;
                        if (Paused)//切游戏会停止计时器，消息队列停转，要是掉线，是不知道的
                        {
                            needTriggerCloseEvent = true;
                        }
                        else
                        {
                            Singleton<Event.EventModule>.Ins.TriggerEvent(SocketEvent.Closed);
                        }

                        // Leaves the inner loop. The outer loop then stops because Status is
                        // Error, and any bytes still queued stay in sendQueue.
                        break;
                    }
                }
            }
        }
        private void ConnectCallback(IAsyncResult ar)
        {
            // Connect finished either way; the watchdog thread ends on its own once Status leaves
            // Connecting or it finds the connect settled here.
            connectThread = null;
            // A connect that the watchdog has already given up on is not reported a second time.
            if (Status != SocketStatus.Connecting || Interlocked.Exchange(ref connectSettled, 1) == 1) { return; }

            try
            {
                // Exceptions are swallowed; socket.Connected below decides the result.
                socket.EndConnect(ar);
            }
            catch (System.Exception e)
            {
            }

            if (!socket.Connected)
            {
                socket.Close();
                socket = null;
                Status = SocketStatus.Error;
                Singleton<Event.EventModule>.Ins.TriggerEvent(SocketEvent.ConnectError);
                LogUtil.LogError($"Socket连接失败：{url}:{port}");
                return;
            }

            Status = SocketStatus.Connected;
            // The send thread starts only after Status is Connected, since its loop exits at once
            // otherwise.
            sendThread = new System.Threading.Thread(ThreadSend) { IsBackground = true };
            sendThread.Start();
            // The callback works on the socket field, so no state object is passed.
            socket.BeginReceive(receiveBytes, 0, receiveBytes.Length, SocketFlags.None, ReceiveCallback, null);
            var evt = Singleton<Event.EventModule>.Ins;
            // The FixedUpdate hook passes decoded packets on through DistributionProto; Clear
            // removes it again.
            evt.WatchEvent(Event.EventUnityType.FixedUpdate, OnUpdate);
            evt.TriggerEvent(SocketEvent.Connected);
        }
        private void ReceiveCallback(IAsyncResult ar)
        {

            if (Status != SocketStatus.Connected) { return; }
            length = 0;
            try
            {
                length = socket.EndReceive(ar);
                // A zero length read means the peer closed: the connection ends as on a receive
                // error, and no new BeginReceive is issued.
                if (length == 0) { throw new SocketException((int)SocketError.Disconnecting); }
            }
            catch (System.Exception e)
            {
                Status = SocketStatus.Error;

                LogUtil.LogError($"Socket接收消息错误，关闭连接");
                // Pending responders are dropped when the connection fails.
                responsers.Clear();
                if (Paused)//切游戏会停止计时器，消息队列停转，要是掉线，是不知道的
                {
                    needTriggerCloseEvent = true;
                }
                else
                {
                    Singleton<Event.EventModule>.Ins.TriggerEvent(SocketEvent.Closed);
                }

                return;
            }
            if (length > 0)
            {
                // When a read is longer than receiveBuf.Length, only its first 1000 bytes are kept
                // and the rest are discarded.
                if (length > receiveBuf.Length)
                {
                    LogUtil.LogError("接收的包数据长度超上限了，这个协议读取会出现异常");
                    var temp = new byte[1000];
                    Array.Copy(receiveBytes, temp, temp.Length);
                    receiveBuf.WriteBytes(temp);
                }
                else
                {
                    receiveBuf.WriteBytes(receiveBytes, length);
                }

                if (Decoder == null)
                {
                    // A DefaultSocketDecoder is created on first use when no decoder was set.
                    Decoder = new DefaultSocketDecoder();
                }
                byte[] bytes;
                // Decode is called again and again; each result goes to HandleReceiveQueue, and
                // the loop ends at the first null.
                while ((bytes = Decoder.Decode(receiveBuf)) != null)
                {
                    HandleReceiveQueue(bytes);
                }

                // The next receive is issued only after decoding, so receive callbacks never
                // overlap.
                socket.BeginReceive(receiveBytes, 0, receiveBytes.Length, SocketFlags.None, ReceiveCallback, null);
            }
        }

        private void OnUpdate()
        {
            DistributionProto();
        }
    }
}
