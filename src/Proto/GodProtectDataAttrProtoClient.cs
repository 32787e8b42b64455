/*
 * Carries three integers, Type, Value and Position, and converts them to and from the protocol
 * buffers wire format. WriteTo emits each nonzero field as a one-byte tag followed by a varint,
 * CalculateSize must predict exactly those bytes, and MergeFrom reads tags until input ends and
 * sets the matching property. Tags 8, 16 and 24 are fields 1 to 3 with the varint wire type, and
 * all three methods must use the same tags.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

	public sealed class GodProtectDataAttrProtoClient : ProtoMessage<GodProtectDataAttrProtoClient>, pb::IMessage<GodProtectDataAttrProtoClient> {
		private static readonly pb::MessageParser<global::Proto.GodProtectDataAttrProtoClient> _parser = new pb::MessageParser<global::Proto.GodProtectDataAttrProtoClient>(() => new global::Proto.GodProtectDataAttrProtoClient());
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<global::Proto.GodProtectDataAttrProtoClient> Parser { get { return _parser; } }

		/// <summary>Field number for the "type" field.</summary>
		public const int TypeFieldNumber = 1;
		private int type_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int Type {
			get { return type_; }
			set {
				type_ = value;
			}
		}

		/// <summary>Field number for the "value" field.</summary>
		public const int ValueFieldNumber = 2;
		private long value_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public long Value {
			get { return value_; }
			set {
				value_ = value;
			}
		}

		/// <summary>Field number for the "position" field.</summary>
		public const int PositionFieldNumber = 3;
		private int position_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int Position {
			get { return position_; }
			set {
				position_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(pb::CodedOutputStream output) {
			// A zero value is the default and is left out, so a reader that finds no tag for a
			// field keeps 0.
			if (Type != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(Type);
			}
			if (Value != 0L) {
				output.WriteRawTag(16);
				output.WriteInt64(Value);
			}
			if (Position != 0) {
				output.WriteRawTag(24);
				output.WriteInt32(Position);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			int size = 0;
			if (Type != 0) {
				// One tag byte plus the varint length: Type = 5 costs 1 + 1 = 2 bytes, while a
				// negative Type costs 1 + 10.
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
			}
			if (Value != 0L) {
				size += 1 + pb::CodedOutputStream.ComputeInt64Size(Value);
			}
			if (Position != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Position);
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// ReadTag returns 0 at end of input, which ends the loop; a field seen twice keeps its
			// last value, and absent fields keep what they already held.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						// Unknown fields are skipped rather than rejected.
						input.SkipLastField();
						break;
					case 8: {
						Type = input.ReadInt32();
						break;
					}
					case 16: {
						Value = input.ReadInt64();
						break;
					}
					case 24: {
						Position = input.ReadInt32();
						break;
					}
				}
			}
		}

	}

}

#endregion Designer generated code
#pragma warning restore 1591, 0612, 3021
