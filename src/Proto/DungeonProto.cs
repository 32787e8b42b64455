using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
    [Serializable, ProtoContract(Name = @"MainDungeonProto")]
	public partial class MainDungeonProto : IExtensible
	{
		private int _MaxLayer;
		/// <summary>
		/// Fields marked IsRequired are always written, even when they hold 0. The field numbers
		/// are part of the wire format and must not be renumbered.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"MaxLayer", DataFormat = DataFormat.TwosComplement)]
		public int MaxLayer
		{
			get { return _MaxLayer; }
			set { _MaxLayer = value; }
		}
		private int _Layer;
		[ProtoMember(2, IsRequired = true, Name = @"Layer", DataFormat = DataFormat.TwosComplement)]
		public int Layer
		{
			get { return _Layer; }
			set { _Layer = value; }
		}
		private int _MaxTaskId;
		[ProtoMember(3, IsRequired = true, Name = @"MaxTaskId", DataFormat = DataFormat.TwosComplement)]
		public int MaxTaskId
		{
			get { return _MaxTaskId; }
			set { _MaxTaskId = value; }
		}
		private int _TaskId;
		[ProtoMember(4, IsRequired = true, Name = @"TaskId", DataFormat = DataFormat.TwosComplement)]
		public int TaskId
		{
			get { return _TaskId; }
			set { _TaskId = value; }
		}
		private int _LastDayLayer;
		/// <summary>
		/// The main dungeon state includes the previous day's layer and a flag saying whether that
		/// day's prize was taken.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = @"LastDayLayer", DataFormat = DataFormat.TwosComplement)]
		public int LastDayLayer
		{
			get { return _LastDayLayer; }
			set { _LastDayLayer = value; }
		}
		private bool _LastDayPrizeStatus;
		[ProtoMember(6, IsRequired = true, Name = @"LastDayPrizeStatus", DataFormat = DataFormat.Default)]
		public bool LastDayPrizeStatus
		{
			get { return _LastDayPrizeStatus; }
			set { _LastDayPrizeStatus = value; }
		}
		private IExtension extensionObject;
	}

    [Serializable, ProtoContract(Name = @"MaterialDungeonProto")]
	public partial class MaterialDungeonProto : IExtensible
	{
		private int _Type;
		/// <summary>
		/// Type is the key DungeonData uses to find the matching info.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"Type", DataFormat = DataFormat.TwosComplement)]
		public int Type
		{
			get { return _Type; }
			set { _Type = value; }
		}
		private int _Layer;
		[ProtoMember(2, IsRequired = true, Name = @"Layer", DataFormat = DataFormat.TwosComplement)]
		public int Layer
		{
			get { return _Layer; }
			set { _Layer = value; }
		}
		private int _Times;
		[ProtoMember(3, IsRequired = true, Name = @"Times", DataFormat = DataFormat.TwosComplement)]
		public int Times
		{
			get { return _Times; }
			set { _Times = value; }
		}
		private int _ChallengeTimes;
		[ProtoMember(4, IsRequired = true, Name = @"ChallengeTimes", DataFormat = DataFormat.TwosComplement)]
		public int ChallengeTimes
		{
			get { return _ChallengeTimes; }
			set { _ChallengeTimes = value; }
		}
		private IExtension extensionObject;
	}

    [Serializable, ProtoContract(Name = @"GodProtectDungeonProto")]
	public partial class GodProtectDungeonProto : IExtensible
	{
		private long _StartTime;
		/// <summary>
		/// StartTime is the rotation anchor GodProtectDungeonInfo uses to work out today's map
		/// index.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"StartTime", DataFormat = DataFormat.TwosComplement)]
		public long StartTime
		{
			get { return _StartTime; }
			set { _StartTime = value; }
		}
		private int _Times;
		[ProtoMember(2, IsRequired = true, Name = @"Times", DataFormat = DataFormat.TwosComplement)]
		public int Times
		{
			get { return _Times; }
			set { _Times = value; }
		}
		private int _ChallengeTimes;
		[ProtoMember(3, IsRequired = true, Name = @"ChallengeTimes", DataFormat = DataFormat.TwosComplement)]
		public int ChallengeTimes
		{
			get { return _ChallengeTimes; }
			set { _ChallengeTimes = value; }
		}
		private readonly global::System.Collections.Generic.List<MaxHurtProto> _MaxHurt = new global::System.Collections.Generic.List<MaxHurtProto>();
		/// <summary>
		/// The repeated best-damage entries are not marked required, so an empty list sends nothing
		/// on the wire.
		/// </summary>
		[ProtoMember(4, Name = @"MaxHurt", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<MaxHurtProto> MaxHurt
		{
			get { return _MaxHurt; }
		}

		private IExtension extensionObject;
	}

    [Serializable, ProtoContract(Name = @"RingDungeonProto")]
	public partial class RingDungeonProto : IExtensible
	{
		private int _Season;
		[ProtoMember(1, IsRequired = true, Name = @"Season", DataFormat = DataFormat.TwosComplement)]
		public int Season
		{
			get { return _Season; }
			set { _Season = value; }
		}
		private int _Times;
		[ProtoMember(2, IsRequired = true, Name = @"Times", DataFormat = DataFormat.TwosComplement)]
		public int Times
		{
			get { return _Times; }
			set { _Times = value; }
		}
		private int _ChallengeTimes;
		[ProtoMember(3, IsRequired = true, Name = @"ChallengeTimes", DataFormat = DataFormat.TwosComplement)]
		public int ChallengeTimes
		{
			get { return _ChallengeTimes; }
			set { _ChallengeTimes = value; }
		}
		private BigIntProto _MaxHurt;
		/// <summary>
		/// The best damage is sent as a BigIntProto because the values can go beyond the range of a
		/// long.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = @"MaxHurt", DataFormat = DataFormat.Default)]
		public BigIntProto MaxHurt
		{
			get { return _MaxHurt; }
			set { _MaxHurt = value; }
		}
		private long _StartTime;
		[ProtoMember(5, IsRequired = true, Name = @"StartTime", DataFormat = DataFormat.TwosComplement)]
		public long StartTime
		{
			get { return _StartTime; }
			set { _StartTime = value; }
		}
		private int _Level;
		[ProtoMember(6, IsRequired = true, Name = @"Level", DataFormat = DataFormat.TwosComplement)]
		public int Level
		{
			get { return _Level; }
			set { _Level = value; }
		}
		private int _FastChallengeTimes;
		/// <summary>
		/// FastChallengeTimes is sent on the wire but is not among the values RingDungeonInfo.Set
		/// takes.
		/// </summary>
		[ProtoMember(7, IsRequired = true, Name = @"FastChallengeTimes", DataFormat = DataFormat.TwosComplement)]
		public int FastChallengeTimes
		{
			get { return _FastChallengeTimes; }
			set { _FastChallengeTimes = value; }
		}
		
		private IExtension extensionObject;
	}
}
