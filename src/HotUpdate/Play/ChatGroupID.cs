/*
 * Identifies a chat group by platform, server and group id, which are written and read as three
 * Int32 values in that order. Equals and GetHashCode both use all three fields, and IsSame
 * compares them with the protobuf form.
 */
using HotUpdate;
using HotUpdate.Socket;
using Proto;
using System;

namespace HotUpdate.Play
{
	[Serializable]
	public class ChatGroupID 
	{
		public int PlatformId;
		public int ServerId;
		public int ChatGroupId;

		public void Decode(ByteBuf buf)
		{
			PlatformId = SocketByteUtil.ReadInt32(buf);
			ServerId = SocketByteUtil.ReadInt32(buf);
			ChatGroupId = SocketByteUtil.ReadInt32(buf);
		}

		public void Encode(ByteBuf buf)
		{
			SocketByteUtil.WriteInt32(buf, PlatformId);
			SocketByteUtil.WriteInt32(buf, ServerId);
			SocketByteUtil.WriteInt32(buf, ChatGroupId);
		}

		/// <summary>
		/// The parameter order is server, platform, group, which differs from the field and wire
		/// order.
		/// </summary>
		public void Initialize(int serverId, int platformId, int groupId)
		{
			this.PlatformId = platformId;
			this.ServerId = serverId;
			this.ChatGroupId = groupId;
		}

		public bool IsSame(ChatGroupIDProto proto)
		{
			return this.PlatformId == proto.PlatformId
				&& this.ServerId == proto.ServerId
				&& this.ChatGroupId == proto.ChatGroupId;
		}

		public override bool Equals(object obj)
		{
			ChatGroupID p = obj as ChatGroupID;
			return p != null && p.ChatGroupId == this.ChatGroupId
				&& p.ServerId == this.ServerId
				&& p.PlatformId == this.PlatformId;
		}

		public override int GetHashCode()
		{
			// XOR of the three fields gives equal ids equal hashes; (1, 2, 3) and (3, 2, 1) get
			// the same hash as well.
			return this.ChatGroupId ^ this.ServerId ^ this.PlatformId;
		}
	}
}
