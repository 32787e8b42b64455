/*
 * Wraps two lists of messages: Data holds GodProtectDataProtoClient entries and TeamData holds
 * GodProtectTeamDataProtoClient entries. Each list serializes itself through a static codec as one
 * length-delimited record per element, with tag 10 for field 1 and tag 18 for field 2, and
 * CalculateSize adds up the same two lists. MergeFrom appends decoded elements to the existing
 * lists and skips any other tag.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

	public sealed class GodProtectDatasProtoClient : ProtoMessage<GodProtectDatasProtoClient>, pb::IMessage<GodProtectDatasProtoClient> {
		private static readonly pb::MessageParser<global::Proto.GodProtectDatasProtoClient> _parser = new pb::MessageParser<global::Proto.GodProtectDatasProtoClient>(() => new global::Proto.GodProtectDatasProtoClient());
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<global::Proto.GodProtectDatasProtoClient> Parser { get { return _parser; } }

		/// <summary>Field number for the "data" field.</summary>
		public const int DataFieldNumber = 1;
		/// <summary>
		/// The codec reuses the element type's Parser, so each nested record is decoded into a new
		/// instance.
		/// </summary>
		private static readonly pb::FieldCodec<global::Proto.GodProtectDataProtoClient> _repeated_data_codec
			= pb::FieldCodec.ForMessage(10, global::Proto.GodProtectDataProtoClient.Parser);
		/// <summary>
		/// Readonly list: the instance keeps the same collection for its lifetime, and callers fill
		/// it in place.
		/// </summary>
		private readonly pbc::RepeatedField<global::Proto.GodProtectDataProtoClient> data_ = new pbc::RepeatedField<global::Proto.GodProtectDataProtoClient>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public pbc::RepeatedField<global::Proto.GodProtectDataProtoClient> Data {
			get { return data_; }
		}

		/// <summary>Field number for the "teamData" field.</summary>
		public const int TeamDataFieldNumber = 2;
		private static readonly pb::FieldCodec<global::Proto.GodProtectTeamDataProtoClient> _repeated_teamData_codec
			= pb::FieldCodec.ForMessage(18, global::Proto.GodProtectTeamDataProtoClient.Parser);
		private readonly pbc::RepeatedField<global::Proto.GodProtectTeamDataProtoClient> teamData_ = new pbc::RepeatedField<global::Proto.GodProtectTeamDataProtoClient>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public pbc::RepeatedField<global::Proto.GodProtectTeamDataProtoClient> TeamData {
			get { return teamData_; }
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(pb::CodedOutputStream output) {
			data_.WriteTo(output, _repeated_data_codec);
			// Data is written before TeamData, which keeps field numbers ascending; with both
			// lists empty, nothing is written.
			teamData_.WriteTo(output, _repeated_teamData_codec);
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			int size = 0;
			// Each element costs a tag byte, a length varint and its own CalculateSize; one
			// element of 2 bytes adds 1 + 1 + 2 = 4.
			size += data_.CalculateSize(_repeated_data_codec);
			size += teamData_.CalculateSize(_repeated_teamData_codec);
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
					case 10: {
						data_.AddEntriesFrom(input, _repeated_data_codec);
						break;
					}
					case 18: {
						teamData_.AddEntriesFrom(input, _repeated_teamData_codec);
						break;
					}
				}
			}
		}

	}

}

#endregion Designer generated code
#pragma warning restore 1591, 0612, 3021
