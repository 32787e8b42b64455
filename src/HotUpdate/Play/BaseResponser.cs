/*
 * Dispatches one module's incoming messages to handlers keyed by message id. Subclasses fill
 * handlers in OnInit and register send priorities with the socket module in OnInitPriority;
 * Initialize runs both, once. Receive either reads the message id from the buffer or takes one
 * already read, then calls the matching handler with the same buffer. Ids without a handler are
 * ignored.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
	public abstract class BaseResponser : IResponser
	{
		public abstract int ModId { get; }
	
		/// <summary>
		/// Guards only Initialize. InitPriority is public and can be run again on its own.
		/// </summary>
		private bool inited = false;
		private Action<ByteBuf> action;
		private int messageId;
		protected Dictionary<int, Action<ByteBuf>> handlers = new Dictionary<int, Action<ByteBuf>>();

		public void Initialize()
		{
			if (inited)
			{
				return;
			}
			inited = true;
			OnInit();
			InitPriority();
		}

		public void InitPriority()
		{
			OnInitPriority();
		}

		public void Receive(ByteBuf buf)
		{
			// Reading the id advances the buffer, so the handler starts reading right after it.
			messageId = SocketByteUtil.ReadInt32(buf);
			if (handlers.TryGetValue(messageId, out action))
			{
				action(buf);
			}
		}

		public void Receive(int messageId, ByteBuf buf)
		{
			if (handlers.TryGetValue(messageId, out action))
			{
				action(buf);
			}
		}

		protected virtual void OnInit()
		{
		}
		protected virtual void OnInitPriority()
		{
		}
		protected void RegisterProtoPriority(int messageId, int priority)
		{
			Singleton<HotUpdate.Socket.SocketModule>.Ins.RegisterProtoPriority(ModId,messageId, priority);
		}

		protected void UnRegisterProtoPriority(int messageId)
		{
			Singleton<HotUpdate.Socket.SocketModule>.Ins.UnRegisterProtoPriority(ModId,messageId);
		}

	}
}
