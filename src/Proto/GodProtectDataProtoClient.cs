/*
 * Describes one entry made of a level, a list of integers, an opaque byte string and a list of
 * nested GodProtectDataAttrProtoClient messages, and serializes it in field order 1 to 4. The
 * level and the bytes are written only when nonzero or nonempty, while the two lists write
 * themselves through their static codecs; CalculateSize mirrors WriteTo step by step. MergeFrom
 * appends to the lists rather than replacing them, so parsing into a used instance accumulates
 * entries.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

	public sealed class GodProtectDataProtoClient : ProtoMessage<GodProtectDataProtoClient>, pb::IMessage<GodProtectDataProtoClient> {
		private static readonly pb::MessageParser<global::Proto.GodProtectDataProtoClient> _parser = new pb::MessageParser<global::Proto.GodProtectDataProtoClient>(() => new global::Proto.GodProtectDataProtoClient());
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<global::Proto.GodProtectDataProtoClient> Parser { get { return _parser; } }

		/// <summary>Field number for the "level" field.</summary>
		public const int LevelFieldNumber = 1;
		private int level_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int Level {
			get { return level_; }
			set {
				level_ = value;
			}
		}

		/// <summary>Field number for the "relicLevel" field.</summary>
		public const int RelicLevelFieldNumber = 2;
		/// <summary>
		/// Tag 18 is field 2 with the length-delimited wire type, so the integers are written
		/// packed: one tag and one length, then all the varints.
		/// </summary>
		private static readonly pb::FieldCodec<int> _repeated_relicLevel_codec
			= pb::FieldCodec.ForInt32(18);
		/// <summary>
		/// Read-only and never null; callers change the contents, not the reference.
		/// </summary>
		private readonly pbc::RepeatedField<int> relicLevel_ = new pbc::RepeatedField<int>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public pbc::RepeatedField<int> RelicLevel {
			get { return relicLevel_; }
		}

		/// <summary>Field number for the "cultivateLockStatus" field.</summary>
		public const int CultivateLockStatusFieldNumber = 3;
		private pb::ByteString cultivateLockStatus_ = pb::ByteString.Empty;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public pb::ByteString CultivateLockStatus {
			get { return cultivateLockStatus_; }
			set {
				// Null is rejected with an exception; an empty value is ByteString.Empty.
				cultivateLockStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		/// <summary>Field number for the "cultivateAttr" field.</summary>
		public const int CultivateAttrFieldNumber = 4;
		private static readonly pb::FieldCodec<global::Proto.GodProtectDataAttrProtoClient> _repeated_cultivateAttr_codec
			= pb::FieldCodec.ForMessage(34, global::Proto.GodProtectDataAttrProtoClient.Parser);
		private readonly pbc::RepeatedField<global::Proto.GodProtectDataAttrProtoClient> cultivateAttr_ = new pbc::RepeatedField<global::Proto.GodProtectDataAttrProtoClient>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public pbc::RepeatedField<global::Proto.GodProtectDataAttrProtoClient> CultivateAttr {
			get { return cultivateAttr_; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(pb::CodedOutputStream output) {
			if (Level != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(Level);
			}
			// An empty list writes nothing, so an all-default message serializes to zero bytes.
			relicLevel_.WriteTo(output, _repeated_relicLevel_codec);
			if (CultivateLockStatus.Length != 0) {
				output.WriteRawTag(26);
				output.WriteBytes(CultivateLockStatus);
			}
			cultivateAttr_.WriteTo(output, _repeated_cultivateAttr_codec);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			int size = 0;
			if (Level != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
			}
			size += relicLevel_.CalculateSize(_repeated_relicLevel_codec);
			if (CultivateLockStatus.Length != 0) {
				// ComputeBytesSize includes the length prefix: 3 bytes cost 1 + 3, and the tag
				// byte brings the total to 5.
				size += 1 + pb::CodedOutputStream.ComputeBytesSize(CultivateLockStatus);
			}
			size += cultivateAttr_.CalculateSize(_repeated_cultivateAttr_codec);
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						input.SkipLastField();
						break;
					case 8: {
						Level = input.ReadInt32();
						break;
					}
					// Both the packed (18) and unpacked (16) encodings of field 2 are accepted,
					// and AddEntriesFrom handles each.
					case 18:
					case 16: {
						relicLevel_.AddEntriesFrom(input, _repeated_relicLevel_codec);
						break;
					}
					case 26: {
						CultivateLockStatus = input.ReadBytes();
						break;
					}
					case 34: {
						// Each tag 34 adds one element, so n separate entries on the wire produce
						// n list items.
						cultivateAttr_.AddEntriesFrom(input, _repeated_cultivateAttr_codec);
						break;
					}
				}
			}
		}

	}

}

#endregion Designer generated code
#pragma warning restore 1591, 0612, 3021
