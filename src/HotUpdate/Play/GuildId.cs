/*
 * Holds a guild's platform, server and local id, filled from a proto, from three ints or from a
 * buffer. It is written back in platform, server, id order, the same order Decode reads. ToLong
 * packs the three into one long, while IsSame and IsSameServer compare the fields directly.
 */
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
	public class GuildId
	{
		public int Id { get; private set; }
		public int PlatformId { get; private set; }
		public int ServerId { get; private set; }
		
		public GuildId()
		{
						
		}

		public GuildId(GuildIdProto proto)
		{
			PlatformId = proto.PlatformID;
			ServerId = proto.ServerID;
			Id = proto.GuildID;
		}
		
		public void Clear()
		{
			Id = 0;
			PlatformId = 0;
			ServerId = 0;
		}

		/// <summary>
		/// Consumes the three ints of a guild id to skip it without keeping it.
		/// </summary>
		public static void EmptyRead(ByteBuf buf)
		{
			SocketByteUtil.ReadInt32(buf);
			SocketByteUtil.ReadInt32(buf);
			SocketByteUtil.ReadInt32(buf);
		}
		
		/// <summary>
		/// C# evaluates operands left to right, so this reads platform, server, id in wire order
		/// and packs them like the instance ToLong. Example: platform 1, server 2, id 3 gives
		/// (65536+2)&lt;&lt;32 = 281483566645248, plus 3 = 281483566645251.
		/// </summary>
		public static long ToLong(ByteBuf buf)
		{
			return ((long)((SocketByteUtil.ReadInt32(buf) << 16) + SocketByteUtil.ReadInt32(buf)) << 32) + SocketByteUtil.ReadInt32(buf);
		}
		
		public long ToLong()
		{
			// The shift and add run in 32-bit int before the cast. Platform therefore lands in the
			// top 16 bits and server in the next 16, and only fits when platform is below 32768
			// and server below 65536.
			return ((long)((PlatformId << 16) + ServerId) << 32) + Id;	
		}

		public void Initialize(int platformId, int serverId, int id)
		{
			PlatformId = platformId;
			ServerId = serverId;
			Id = id;
		}
		
		/// 是否是本服
		public bool IsSameServer(GuildId other)
		{
			return PlatformId == other.PlatformId && ServerId == other.ServerId;
		}

		public bool IsSame(GuildId other)
		{
			return PlatformId == other.PlatformId && ServerId == other.ServerId && Id == other.Id;
		}

		public bool IsSame(GuildIdProto other)
		{
			return PlatformId == other.PlatformID && ServerId == other.ServerID && Id == other.GuildID;
		}

		public static bool IsSame(GuildIdProto one, GuildIdProto other)
		{
			return one.PlatformID == other.PlatformID && one.ServerID == other.ServerID && one.GuildID == other.GuildID;
		}
		
		public void Decode(ByteBuf buf)
		{
			PlatformId = SocketByteUtil.ReadInt32(buf);
			ServerId = SocketByteUtil.ReadInt32(buf);
			Id = SocketByteUtil.ReadInt32(buf);
		}
		public void Encode(ByteBuf buf)
		{
			SocketByteUtil.WriteInt32(buf, PlatformId);
			SocketByteUtil.WriteInt32(buf, ServerId);
			SocketByteUtil.WriteInt32(buf, Id);
		}
	}
}
