/*
 * Handler contract: a module id, setup calls, and two Receive overloads.
 */
using UnityEngine;

namespace HotUpdate.Socket
{
	public interface IResponser
	{
		int ModId{get;}
		void Initialize();
		void InitPriority();
		void Receive(ByteBuf buf);
		void Receive(int messageId, ByteBuf buf);
	}
}
