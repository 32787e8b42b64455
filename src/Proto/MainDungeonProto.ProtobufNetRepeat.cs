/*
 * Maps the main dungeon's progress message onto protobuf-net: six members, tagged 1 to 6, each a
 * property over a private field that the serializer reads and writes through the property.
 */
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
		/// IsRequired makes protobuf-net write the field even when it holds 0, and TwosComplement
		/// encodes ints as plain varints, so a negative value takes ten bytes on the wire.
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
		[ProtoMember(5, IsRequired = true, Name = @"LastDayLayer", DataFormat = DataFormat.TwosComplement)]
		public int LastDayLayer
		{
			get { return _LastDayLayer; }
			set { _LastDayLayer = value; }
		}
		private bool _LastDayPrizeStatus;
		/// <summary>
		/// The bool uses DataFormat.Default, which puts it on the wire as a varint of 0 or 1.
		/// </summary>
		[ProtoMember(6, IsRequired = true, Name = @"LastDayPrizeStatus", DataFormat = DataFormat.Default)]
		public bool LastDayPrizeStatus
		{
			get { return _LastDayPrizeStatus; }
			set { _LastDayPrizeStatus = value; }
		}
		private IExtension extensionObject;
	}
}
