/*
 * Gives each requester type one shared instance and builds outgoing messages in a static
 * 10240-byte buffer. A subclass calls InitSendBuf with the module and message ids, writes its
 * fields into the returned buffer, then calls DoSend. DoSend prefixes the byte count and hands a
 * new array to the socket module. The calls must come in that order, because DoSend sends whatever
 * the buffer holds.
 */
using System;
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
	public abstract class BaseRequester<T> where T : class, new()
	{
		public static T Ins { get; private set; } = new T();

		public virtual void Initialize()
		{
		}
	
		/// <summary>
		/// Static fields of a generic class exist once per closed type, so each T has its own
		/// buffer. It is created lazily on first use and reused by every message of that type.
		/// </summary>
		private static ByteBuf sendBuf;

		protected static ByteBuf InitSendBuf(int modId, int messageId)
		{
			if (sendBuf == null)
			{
				sendBuf = new ByteBuf(10240);
			}

			sendBuf.Clear();

			SocketByteUtil.WriteInt32(sendBuf, modId);
			SocketByteUtil.WriteInt32(sendBuf, messageId);

			return sendBuf;
		}

		protected static void DoSend(bool nolimit = false)
		{
			// While not connected the message is dropped silently, and the bytes stay in the
			// buffer until the next InitSendBuf clears them.
			if (Singleton<HotUpdate.Socket.SocketModule>.Ins.Status != HotUpdate.Socket.SocketStatus.Connected)
			{
				return;
			}

			if (sendBuf != null)
			{
				// 协议体长度 + modId + protoId
				// 数据中不需要写入长度
				int dataLength = sendBuf.ReadableCount;
				if (dataLength <= 0)
				{
					return;
				}
				if (dataLength > 10240)
				{
					throw new Exception("哦呵，发送的数据超上限了哦~~");
				}
				// The count covers modId, messageId and body. newBuf holds the length prefix,
				// whose byte size GetInt32Bytes reports, followed by the readable bytes copied in
				// from offset allBufLength.
				int allBufLength = SocketByteUtil.GetInt32Bytes(dataLength);
				byte[] newBuf = new byte[allBufLength + dataLength];
				// Int32的开头为总长度
				SocketByteUtil.WriteInt32(newBuf, dataLength, 0);
				sendBuf.GetWritedBytes(newBuf, allBufLength);
				Singleton<HotUpdate.Socket.SocketModule>.Ins.Send(newBuf, nolimit);
			}
			else
			{
				LogUtil.LogError("发送的字节流为空");
			}
		}
	}
}
