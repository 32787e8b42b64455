/*
 * Contracts for the socket layer: a connection status enum, byte-level decoder and encoder hooks,
 * and the internal worker interface that connects, sends, closes and routes to responders.
 * ProtoPriority names the integer levels 0 to 3, with several aliases for each level, such as
 * DEFAULT, Normal and 1.
 */
using System.Text;
using System.Net.Sockets;
using System.Timers;

namespace HotUpdate.Socket
{
	/// <summary>
	/// Closed is 0, so a status left at its default value reads as Closed.
	/// </summary>
	public enum SocketStatus
	{
		Closed = 0,
		Connecting = 1,
		Connected = 2,
		Error = 3,
	}
	
	/// <summary>
	/// Decode turns a ByteBuf into a byte array; Encode is the byte-array counterpart on the send
	/// side.
	/// </summary>
	public interface ISocketDecoder
	{
		byte[] Decode(ByteBuf buf);
	}
	public interface ISocketEncoder
	{
		byte[] Encode(byte[] bytes);
	}

    internal interface ISocketWorker
    {
        SocketStatus Status { get; }
        ISocketDecoder Decoder { get; set; }
        ISocketEncoder Encoder { get; set; }
        void Connect(string url,int port);
        void Send(byte[] bytes, bool nolimit = false);
        void Close();
        bool AddResponser(IResponser responser);
        /// <summary>
        /// A priority is keyed by the pair of module id and message id, and UnRegisterProtoPriority
        /// takes the same pair.
        /// </summary>
        void RegisterProtoPriority(int modId,int messageId,int priority);
        void UnRegisterProtoPriority(int modId,int messageId);
        void WaitForLogic();
        void Continue();
        bool Paused { get; }
    }


    /// <summary>
    /// 协议发送优先级
    /// </summary>
    public static class ProtoPriority
    {
        /// <summary>
        /// 最小值
        /// </summary>
        public const int MIN = 0;
        /// <summary>
        /// 最小值
        /// </summary>
        public const int LOWEST = MIN;
        /// <summary>
        /// 默认优先级
        /// </summary>
        public const int DEFAULT = 1;
        /// <summary>
        /// 优先级A
        /// </summary>
        public const int A = 2;
        /// <summary>
        /// 最大值
        /// </summary>
        public const int MAX = 3;
        /// <summary>
        /// 最大值
        /// </summary>
        public const int IMMED = MAX;
        /// <summary>
        /// 普通（默认）
        /// </summary>
        public const int Normal = DEFAULT;
        /// <summary>
        /// 高：比普通先分发
        /// </summary>
        public const int High = A;
        /// <summary>
        /// 紧急：收到当帧就分发
        /// </summary>
        public const int Urgent = IMMED;
    }
}
