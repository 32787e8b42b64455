/*
 * Holds Together and Energy as 32-bit integers and StartTime as a 64-bit integer, and moves them
 * through the protocol buffers wire format. WriteTo, CalculateSize and MergeFrom each handle
 * fields 1, 2 and 3 in that order using the varint tags 8, 16 and 24, and the size computed must
 * match the bytes written. Zero values are not emitted and read back as zero.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

	public sealed class GodProtectTeamDataProtoClient : ProtoMessage<GodProtectTeamDataProtoClient>, pb::IMessage<GodProtectTeamDataProtoClient> {
		private static readonly pb::MessageParser<global::Proto.GodProtectTeamDataProtoClient> _parser = new pb::MessageParser<global::Proto.GodProtectTeamDataProtoClient>(() => new global::Proto.GodProtectTeamDataProtoClient());
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<global::Proto.GodProtectTeamDataProtoClient> Parser { get { return _parser; } }

		/// <summary>Field number for the "together" field.</summary>
		public const int TogetherFieldNumber = 1;
		private int together_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int Together {
			get { return together_; }
			set {
				together_ = value;
			}
		}

		/// <summary>Field number for the "energy" field.</summary>
		public const int EnergyFieldNumber = 2;
		private int energy_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int Energy {
			get { return energy_; }
			set {
				energy_ = value;
			}
		}

		/// <summary>Field number for the "startTime" field.</summary>
		public const int StartTimeFieldNumber = 3;
		/// <summary>
		/// Stored as long so that it round-trips through WriteInt64 and ReadInt64; it is not
		/// clamped or converted.
		/// </summary>
		private long startTime_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public long StartTime {
			get { return startTime_; }
			set {
				startTime_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(pb::CodedOutputStream output) {
			if (Together != 0) {
				output.WriteRawTag(8);
				output.WriteInt32(Together);
			}
			if (Energy != 0) {
				output.WriteRawTag(16);
				output.WriteInt32(Energy);
			}
			// The 0L check matches the long type; a StartTime such as 1000000 needs a 3-byte
			// varint after the tag.
			if (StartTime != 0L) {
				output.WriteRawTag(24);
				output.WriteInt64(StartTime);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			int size = 0;
			if (Together != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Together);
			}
			if (Energy != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Energy);
			}
			if (StartTime != 0L) {
				// Int64 sizes run from 1 to 10 varint bytes; a negative Energy above would also
				// cost 10, because int32 is sign-extended.
				size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
			}
			return size;
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void MergeFrom(pb::CodedInputStream input) {
			uint tag;
			// The loop ends when ReadTag returns 0; a repeated tag overwrites, so the last value
			// on the wire wins.
			while ((tag = input.ReadTag()) != 0) {
				switch(tag) {
					default:
						input.SkipLastField();
						break;
					case 8: {
						Together = input.ReadInt32();
						break;
					}
					case 16: {
						Energy = input.ReadInt32();
						break;
					}
					case 24: {
						StartTime = input.ReadInt64();
						break;
					}
				}
			}
		}

	}

}

#endregion Designer generated code
#pragma warning restore 1591, 0612, 3021
