/*
 * Decodes scene-object references from the socket stream: a type tag int followed by either a
 * packed hero id (tags 0 and 4) or one int (tags 1, 2, 3, 5, 6). The tag maps to a UnitType, and
 * the unit is looked up in UnitManager. LeagueDragon and OceanWorldTeam units are looked up under
 * MonsterMaster. The static Read overloads return results through out parameters, the instance
 * Read stores them in Type, Guid and Unit, and Write emits the tag and id for a unit. Unknown tags
 * log an error and return false after consuming only the tag.
 */
using AOT;
using Google.Protobuf.Collections;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
	public class SceneObject : Singleton<SceneObject>
	{
		
		public int Type { get; private set; }
		
		public long Guid { get; private set; }
		
		public UnitData Unit { get; private set; }

		/// <summary>
		/// Skips one reference by consuming its tag and id. An unknown tag consumes only the tag
		/// and logs nothing.
		/// </summary>
		public static void EmptyRead(ByteBuf buf)
		{
			int type = SocketByteUtil.ReadInt32(buf);
			switch (type)
			{
				case 0:
				case 4:
					HeroId.EmptyRead(buf);
					break;
				case 1:
				case 2:
				case 3:
				case 5:
				case 6:
					SocketByteUtil.ReadInt32(buf);
					break;
			}
		}
		
		/// <summary>
		/// 仅用于读取ID
		/// </summary>
		public static bool Read(ByteBuf buf, out int unitType, out long guid)
		{
			int type = SocketByteUtil.ReadInt32(buf);
			switch (type)
			{
				case 0:
					unitType = UnitType.MonsterMaster;
					// Tags 0 and 4 carry three ints packed by HeroId.ToLong, so guid is the hero's
					// packed long. Single-int tags are widened to long.
					guid = HeroId.ToLong(buf);
					break;
				case 1:
					unitType = UnitType.Monster;
					guid = SocketByteUtil.ReadInt32(buf);
					break;
				case 2:
					unitType = UnitType.UnionSeverBeast;
					guid = SocketByteUtil.ReadInt32(buf);
					break;
				case 3:
					unitType = UnitType.RemoteProp;
					guid = SocketByteUtil.ReadInt32(buf);
					break;
				case 5:
					unitType = UnitType.Collect;
					guid = SocketByteUtil.ReadInt32(buf);
					break;
				case 4:
					unitType = UnitType.LeagueDragon;
					guid = HeroId.ToLong(buf);
					break;
				case 6:
					unitType = UnitType.OceanWorldTeam;
					guid = SocketByteUtil.ReadInt32(buf);
					break;
				default:
					LogUtil.LogError($"尚未定义此类型：{type}");
					unitType = 0;
					guid = 0;
					return false;
			}
			return true;
		}

		public static bool Read(ByteBuf buf, out int unitType, out long guid, out UnitData unit)
		{
			int type = SocketByteUtil.ReadInt32(buf);
			switch (type)
			{
				case 0:
					unitType = UnitType.MonsterMaster;
					guid = HeroId.ToLong(buf);
					unit = Singleton<UnitManager>.Ins.GetUnit(guid, unitType);
					break;
				case 1:
					unitType = UnitType.Monster;
					guid = SocketByteUtil.ReadInt32(buf);
					unit = Singleton<UnitManager>.Ins.GetUnit(guid, unitType);
					break;
				case 2:
					unitType = UnitType.UnionSeverBeast;
					guid = SocketByteUtil.ReadInt32(buf);
					unit = Singleton<UnitManager>.Ins.GetUnit(guid, unitType);
					break;
				case 3:
					unitType = UnitType.RemoteProp;
					guid = SocketByteUtil.ReadInt32(buf);
					unit = Singleton<UnitManager>.Ins.GetUnit(guid, unitType);
					break;
				case 5:
					unitType = UnitType.Collect;
					guid = SocketByteUtil.ReadInt32(buf);
					unit = Singleton<UnitManager>.Ins.GetUnit(guid, unitType);
					break;
				case 4:
					unitType = UnitType.LeagueDragon;
					guid = HeroId.ToLong(buf);
					// The unit is fetched as MonsterMaster while unitType still reports
					// LeagueDragon. Tag 6 does the same for OceanWorldTeam, but with an int guid.
					unit = Singleton<UnitManager>.Ins.GetUnit(guid, UnitType.MonsterMaster);
					break;
				case 6:
					unitType = UnitType.OceanWorldTeam;
					guid = SocketByteUtil.ReadInt32(buf);
					unit = Singleton<UnitManager>.Ins.GetUnit(guid, UnitType.MonsterMaster);
					break;
				default:
					LogUtil.LogError($"尚未定义此类型：{type}");
					unitType = 0;
					guid = 0;
					unit =null;
					return false;
			}
			return true;
		}
		
		/// <summary>
		/// Repeats the lookup from the stored Type and Guid, for example after Read(buf, false). It
		/// applies the same MonsterMaster substitution and caches the result in Unit.
		/// </summary>
		public UnitData GetUnit()
		{
			if (Type == UnitType.LeagueDragon || Type == UnitType.OceanWorldTeam)
			{
				Unit = Singleton<UnitManager>.Ins.GetUnit(Guid, UnitType.MonsterMaster);
				return Unit;
			}

			Unit = Singleton<UnitManager>.Ins.GetUnit(Guid, Type);
			return Unit;
		}

		public bool Read(ByteBuf buf, bool getUnit = true)
		{
			// Unit is cleared first, so a false getUnit or an unknown tag leaves it null rather
			// than holding a previous unit. Type and Guid keep their old values on an unknown tag.
			Unit = null;
			int type = SocketByteUtil.ReadInt32(buf);
			switch (type)
			{
				case 0:
					Type = UnitType.MonsterMaster;
					Guid = HeroId.ToLong(buf);
					if (getUnit)
					{
						Unit = Singleton<UnitManager>.Ins.GetUnit(Guid, Type);
					}
					break;
				case 1:
					Type = UnitType.Monster;
					Guid = SocketByteUtil.ReadInt32(buf);
					if (getUnit)
					{
						Unit = Singleton<UnitManager>.Ins.GetUnit(Guid, Type);
					}
					break;
				case 2:
					Type = UnitType.UnionSeverBeast;
					Guid = SocketByteUtil.ReadInt32(buf);
					if (getUnit)
					{
						Unit = Singleton<UnitManager>.Ins.GetUnit(Guid, Type);
					}
					break;
				case 3:
					Type = UnitType.RemoteProp;
					Guid = SocketByteUtil.ReadInt32(buf);
					if (getUnit)
					{
						Unit = Singleton<UnitManager>.Ins.GetUnit(Guid, Type);
					}
					break;
				case 5:
					Type = UnitType.Collect;
					Guid = SocketByteUtil.ReadInt32(buf);
					if (getUnit)
					{
						Unit = Singleton<UnitManager>.Ins.GetUnit(Guid, Type);
					}
					break;
				case 4:
					Type = UnitType.LeagueDragon;
					Guid = HeroId.ToLong(buf);
					if (getUnit)
					{
						Unit = Singleton<UnitManager>.Ins.GetUnit(Guid, UnitType.MonsterMaster);
					}
					break;
				case 6:
					Type = UnitType.OceanWorldTeam;
					Guid = SocketByteUtil.ReadInt32(buf);
					if (getUnit)
					{
						Unit = Singleton<UnitManager>.Ins.GetUnit(Guid, UnitType.MonsterMaster);
					}
					break;
				default:
					LogUtil.LogError($"尚未定义此类型：{type}");
					return false;
			}
			return true;
		}

		/// <summary>
		/// SpriteUnit is written with tag 1 like Monster, so reading it back yields Monster.
		/// Single-int tags truncate Guid to int. Unit types without a branch here, such as
		/// LeagueDragon and OceanWorldTeam, write nothing. MonsterMaster writes the HeroData id in
		/// id, platform, server order, which is the order HeroId.ToLong(buf) reads.
		/// </summary>
		public void Write(ByteBuf buf, UnitData unit)
		{
			if (unit.Type == UnitType.MonsterMaster)
			{
				SocketByteUtil.WriteInt32(buf, 0);
				((HeroData) unit).HeroId.Encode(buf);
			}
			else if (unit.Type == UnitType.Monster || unit.Type == UnitType.SpriteUnit)
			{
				SocketByteUtil.WriteInt32(buf, 1);
				SocketByteUtil.WriteInt32(buf, (int)unit.Guid);
			}
			else if (unit.Type == UnitType.UnionSeverBeast)
			{
				SocketByteUtil.WriteInt32(buf, 2);
				SocketByteUtil.WriteInt32(buf, (int)unit.Guid);
			}
			else if (unit.Type == UnitType.RemoteProp)
			{
				SocketByteUtil.WriteInt32(buf, 3);
				SocketByteUtil.WriteInt32(buf, (int)unit.Guid);
			}
			else if (unit.Type == UnitType.Collect)
			{
				SocketByteUtil.WriteInt32(buf, 5);
				SocketByteUtil.WriteInt32(buf, (int)unit.Guid);
			}
		}
		
	}
}
