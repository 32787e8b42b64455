/*
 * Identifies a hero by local id, platform and server, and keeps ser, the same three packed into
 * one long, in step with them. Every setter path (both Initialize overloads, both Decode
 * overloads, CopyTo) either recomputes ser or derives the fields from it. IsSame compares packed
 * values, while Equals and GetHashCode use the fields. The wire order is id, platform, server,
 * unlike GuildId.
 */
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
	[System.Serializable]
	public class HeroId
	{
		/// <summary>
		/// Layout: platform in bits 48-63, server in bits 32-47, id in the low 32. Example: id 7,
		/// platform 1, server 2 gives ((1&lt;&lt;16)+2)&lt;&lt;32 + 7 = 281483566645255.
		/// </summary>
		private long ser;
		
		public int Id { get; private set; }
		public int PlatformId { get; private set; }
		public int ServerId { get; private set; }

		public void Initialize(int id, int platformId, int serverId)
		{
			Id = id;
			PlatformId = platformId;
			ServerId = serverId;
			ser = ToLong(id,platformId,serverId);
		}

		public void Initialize(long ser)
		{
			this.ser = ser;
			// Each field is masked back out of the long. A platform or server above 65535, or a
			// negative id, does not come back unchanged from this unpacking.
			Id = (int)(ser & 0xFFFFFFFF);
			ServerId = (int)((ser >> 32) & 0xFFFF);
			PlatformId = (int)((ser >> 48) & 0xFFFF);
		}

		public static long ToLong(int id, int platformId, int serverId)
		{
			return ((long)((platformId << 16) + serverId) << 32) + id;
		}
		
		/// <summary>
		/// Returns the tuple in ToLong's parameter order (id, platform, server), not in bit order.
		/// </summary>
		public static (int id, int platformId, int serverId) FromLong(long combined)
		{
			int id = (int)(combined & 0xFFFFFFFF);
			int s = (int)((combined >> 32) & 0xFFFF);
			int p = (int)((combined >> 48) & 0xFFFF);
			return (id, p, s);
		}

		public static void EmptyRead(ByteBuf buf)
		{
			SocketByteUtil.ReadInt32(buf);
			SocketByteUtil.ReadInt32(buf);
			SocketByteUtil.ReadInt32(buf);
		}
		
		public static long ToLong(ByteBuf buf)
		{
			// Arguments evaluate left to right, so the buffer is read as id, platform, server,
			// matching Encode.
			return ToLong(SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf), SocketByteUtil.ReadInt32(buf));
		}
		
		public bool IsSame(HeroId other)
		{
			// Compares against the other's stored ser, so a HeroId that was never initialized
			// compares as 0.
			return ser == other.ToLong();
		}
		
		public static bool IsSame(HeroId hero, HeroIDProto otherHero)
		{
			return hero.ToLong() == ToLong(otherHero.HeroID, otherHero.PlatformID, otherHero.ServerID);
		}

		public static bool IsSame(HeroIDProto hero, HeroIDProto otherHero)
		{
			return ToLong(hero.HeroID,hero.PlatformID,hero.ServerID) == ToLong(otherHero.HeroID,otherHero.PlatformID,otherHero.ServerID);
		}

		public void CopyTo(HeroId heroId)
		{
			heroId.Initialize(Id, PlatformId, ServerId);
		}
		public long ToLong()
		{
			return ser;
		}
		
		public void Decode(ByteBuf buf)
		{
			Id = SocketByteUtil.ReadInt32(buf);
			PlatformId = SocketByteUtil.ReadInt32(buf);
			ServerId = SocketByteUtil.ReadInt32(buf);
			ser = ToLong(Id, PlatformId, ServerId);
		}
		
		public void Decode(HeroIDProto heroIDProto)
		{
			DecodeForHeroIDProto(heroIDProto);
		}

		public void DecodeForHeroIDProto(HeroIDProto heroIDProto)
		{
			Initialize(heroIDProto.HeroID, heroIDProto.PlatformID, heroIDProto.ServerID);
		}

		public void Encode(ByteBuf buf)
		{
			SocketByteUtil.WriteInt32(buf, Id);
			SocketByteUtil.WriteInt32(buf, PlatformId);
			SocketByteUtil.WriteInt32(buf, ServerId);
		}
		
		public override bool Equals(object obj)
		{
			HeroId o = (HeroId)obj;
			if (o == null) return false;
			return o.Id == Id && o.ServerId == ServerId && o.PlatformId == PlatformId;
		}

		public override int GetHashCode()
		{
			// Equal fields give equal hashes, which keeps this consistent with Equals.
			return Id ^ ServerId ^ PlatformId;
		}
	}
}
