/*
 * Singleton front for the one socket worker: Initialize creates it as a WebSocketWorker, and every
 * other member forwards to it. Initialize therefore has to run first, or the null socket field
 * throws. Responders are created here by type and initialized only after the worker accepts them.
 * MAX_RECEIVE_BYTES (61440, i.e. 60 × 1024) caps a packet in DefaultSocketDecoder and sizes the
 * worker's receive buffer.
 */
using AOT;
using HotUpdate;

namespace HotUpdate.Socket
{
    public class SocketModule : Singleton<SocketModule>
    {
        /// <summary>
        /// 最大接收字节数
        /// </summary>
        public const int MAX_RECEIVE_BYTES = 61440;

        /// <summary>
        /// 当前连接状态
        /// </summary>
        public SocketStatus Status => socket.Status;
        
        /// <summary>
        /// 解码器
        /// </summary>
        public ISocketDecoder Decoder
        {
            get => socket.Decoder;
            set => socket.Decoder = value;
        }

        /// <summary>
        /// 编码器
        /// </summary>
        public ISocketEncoder Encoder
        {
            get => socket.Encoder;
            set => socket.Encoder = value;
        }

        /// <summary>
        /// 是否暂停接收协议数据
        /// </summary>
        public bool Paused => socket.Paused;
        
        private BaseSocketWorker socket;

        public override void Initialize()
        {
            socket = new WebSocketWorker();
        }

        /// <summary>
        /// 连接
        /// </summary>
        public void Connect(string url, int port)
        {
            socket.Connect(url, port);
        }

        /// <summary>
        /// 发送消息
        /// </summary>
        public void Send(byte[] bytes, bool nolimit = false)
        {
            socket.Send(bytes, nolimit);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            socket.Close();
        }

        /// <summary>
        /// 添加消息监听
        /// </summary>
        public void AddResponser<T>() where T : IResponser, new()
        {
            // A new instance is made per call; if the worker refuses it (module id -1 or already
            // present), it is discarded without Initialize.
            IResponser responser = new T();

            if (AddResponser(responser))
            {
                responser.Initialize();
            }
        }

        /// <summary>
        /// 注册协议优先级
        /// </summary>
        /// <param name="modId">协议消息模块</param>
        /// <param name="messageId">协议消息Id</param>
        /// <param name="priority">优先级（0高-2低）建议登录放0优先级，进入游戏后3种都可用</param>
        public void RegisterProtoPriority(int modId, int messageId, int priority)
        {
            // The worker uses priority to pick a receive queue unless it is SocketPriority.Frame;
            // a pair cannot change priority until all its registrations are released.
            socket.RegisterProtoPriority(modId, messageId, priority);
        }

        /// <summary>
        /// 取消注册协议优先级
        /// </summary>
        /// <param name="modId">协议消息模块</param>
        /// <param name="messageId">协议消息Id</param>
        public void UnRegisterProtoPriority(int modId, int messageId)
        {
            // Each call releases one registration of the pair; the priority stops applying only
            // after the last one.
            socket.UnRegisterProtoPriority(modId, messageId);
        }

        /// <summary>
        /// 是否己添加模块
        /// </summary>
        public bool IsAddResponsers(int modId)
        {
            return socket.IsAddResponsers(modId);
        }

        /// <summary>
        /// 处理完当前逻辑流程
        /// </summary>
        public void WaitForLogic()
        {
            socket.WaitForLogic();
        }
        
        /// <summary>
        /// 继续处理协议数据
        /// </summary>
        public void Continue()
        {
            socket.Continue();
        }

        private bool AddResponser(IResponser responser)
        {
            return socket.AddResponser(responser);
        }
    }
}
