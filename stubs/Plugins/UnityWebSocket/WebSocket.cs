// Stand-in for UnityWebSocket (a WebSocket client plug-in for Unity): a real client over System.Net.WebSockets whose events are raised on the engine's loop.
using System;
using System.IO;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace UnityWebSocket
{
    public class OpenEventArgs : EventArgs
    {
    }

    public class CloseEventArgs : EventArgs
    {
        public ushort StatusCode { get; internal set; }
        public string Reason { get; internal set; }
    }

    public class ErrorEventArgs : EventArgs
    {
        public string Message { get; internal set; }
        public Exception Exception { get; internal set; }
    }

    public class MessageEventArgs : EventArgs
    {
        public bool IsBinary { get; internal set; }
        public bool IsText { get { return !IsBinary; } }
        public byte[] RawData { get; internal set; }
        public string Data { get { return IsBinary ? null : System.Text.Encoding.UTF8.GetString(RawData); } }
    }

    public class WebSocket
    {
        public string Address { get; private set; }

        public event EventHandler<OpenEventArgs> OnOpen;
        public event EventHandler<CloseEventArgs> OnClose;
        public event EventHandler<ErrorEventArgs> OnError;
        public event EventHandler<MessageEventArgs> OnMessage;

        private readonly SynchronizationContext m_Context;
        private ClientWebSocket m_Socket;
        private readonly CancellationTokenSource m_Cancel = new CancellationTokenSource();
        private readonly SemaphoreSlim m_SendLock = new SemaphoreSlim(1, 1);
        private bool m_Closed;

        public WebSocket(string address)
        {
            Address = address;
            // Events are posted to whatever context is current when the socket is built, and with
            // none they are raised on the thread the receive task resumes on; UnityWebSocket
            // instead queues them and dispatches them from its manager's update on the main
            // thread.
            m_Context = SynchronizationContext.Current;
        }

        public void ConnectAsync()
        {
            _ = Run();
        }

        public void SendAsync(byte[] data)
        {
            _ = Send(data);
        }

        public void CloseAsync()
        {
            _ = Close();
        }

        private async Task Run()
        {
            try
            {
                m_Socket = new ClientWebSocket();
                await m_Socket.ConnectAsync(new Uri(Address), m_Cancel.Token);
                Raise(() => OnOpen?.Invoke(this, new OpenEventArgs()));
                var buffer = new byte[64 * 1024];
                var message = new MemoryStream();
                while (m_Socket.State == WebSocketState.Open)
                {
                    WebSocketReceiveResult result = await m_Socket.ReceiveAsync(new ArraySegment<byte>(buffer), m_Cancel.Token);
                    if (result.MessageType == WebSocketMessageType.Close)
                    {
                        ushort code = (ushort)(result.CloseStatus ?? WebSocketCloseStatus.NormalClosure);
                        string reason = result.CloseStatusDescription;
                        try
                        {
                            await m_Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                        }
                        catch (Exception)
                        {
                        }
                        Closed(code, reason);
                        return;
                    }
                    message.Write(buffer, 0, result.Count);
                    if (result.EndOfMessage)
                    {
                        var args = new MessageEventArgs { IsBinary = result.MessageType == WebSocketMessageType.Binary, RawData = message.ToArray() };
                        message.SetLength(0);
                        Raise(() => OnMessage?.Invoke(this, args));
                    }
                }
                Closed((ushort)WebSocketCloseStatus.NormalClosure, null);
            }
            catch (Exception e)
            {
                if (m_Cancel.IsCancellationRequested)
                {
                    Closed((ushort)WebSocketCloseStatus.NormalClosure, "closed by client");
                    return;
                }
                Raise(() => OnError?.Invoke(this, new ErrorEventArgs { Message = e.Message, Exception = e }));
                Closed((ushort)WebSocketCloseStatus.EndpointUnavailable, e.Message);
            }
        }

        private async Task Send(byte[] data)
        {
            await m_SendLock.WaitAsync();
            try
            {
                if (m_Socket != null && m_Socket.State == WebSocketState.Open)
                    await m_Socket.SendAsync(new ArraySegment<byte>(data), WebSocketMessageType.Binary, true, m_Cancel.Token);
            }
            catch (Exception e)
            {
                Raise(() => OnError?.Invoke(this, new ErrorEventArgs { Message = e.Message, Exception = e }));
            }
            finally
            {
                m_SendLock.Release();
            }
        }

        private async Task Close()
        {
            try
            {
                if (m_Socket != null && m_Socket.State == WebSocketState.Open)
                {
                    await m_Socket.CloseAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
                    return;
                }
            }
            catch (Exception)
            {
            }
            m_Cancel.Cancel();
        }

        private void Closed(ushort code, string reason)
        {
            if (m_Closed)
                return;
            m_Closed = true;
            m_Socket?.Dispose();
            Raise(() => OnClose?.Invoke(this, new CloseEventArgs { StatusCode = code, Reason = reason }));
        }

        private void Raise(Action callback)
        {
            if (m_Context != null)
                m_Context.Post(_ => callback(), null);
            else
                callback();
        }
    }
}
