/*
 * protobuf-net message contracts for dungeon state sent by the server: one for a material dungeon,
 * one for the rotating boss dungeon with a repeated list of best-damage entries, and one for the
 * weekly boss dungeon. Each property maps a private backing field to a fixed field number. Those
 * numbers, not the property names, identify fields on the wire, so existing numbers must not be
 * changed or reused. Every class implements IExtensible, so fields the contract does not know are
 * kept in extensionObject.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Proto
{
    [Serializable, ProtoContract(Name = @"MaterialDungeonProto")]
	public partial class MaterialDungeonProto : IExtensible
	{
		/// <summary>
		/// These fields match the arguments of MaterialDungeonInfo.Set(layer, times,
		/// challengeTimes), with Type naming the dungeon key.
		/// </summary>
		private int _Type;
		/// <summary>
		/// IsRequired makes the field always written, even at its default 0. TwosComplement encodes
		/// the int as a plain varint, so a negative value takes ten bytes.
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
		/// <summary>
		/// Returns the stored extension object, creating it only when createIfMissing is true.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

    [Serializable, ProtoContract(Name = @"GodProtectDungeonProto")]
	public partial class GodProtectDungeonProto : IExtensible
	{
		/// <summary>
		/// A 64-bit time that matches GodProtectDungeonInfo.startTime, from which GetIndex counts
		/// days.
		/// </summary>
		private long _StartTime;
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
		/// <summary>
		/// Repeated field: the list is created once and exposed without a setter, so
		/// deserialization adds into this instance, and it starts empty rather than null.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MaxHurtProto> _MaxHurt = new global::System.Collections.Generic.List<MaxHurtProto>();
		[ProtoMember(4, Name = @"MaxHurt", DataFormat = DataFormat.Default)]
		public global::System.Collections.Generic.List<MaxHurtProto> MaxHurt
		{
			get { return _MaxHurt; }
		}

		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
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
		/// Nested message holding the single best damage, and required, unlike the repeated MaxHurt
		/// of GodProtectDungeonProto.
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
		/// Field number 7 follows the six earlier fields without changing any of their numbers.
		/// </summary>
		[ProtoMember(7, IsRequired = true, Name = @"FastChallengeTimes", DataFormat = DataFormat.TwosComplement)]
		public int FastChallengeTimes
		{
			get { return _FastChallengeTimes; }
			set { _FastChallengeTimes = value; }
		}
		
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing) { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
