/*
 * Groups two scalars, a packed list of integers and two opaque byte strings, and converts them to
 * and from the protocol buffers wire format. WriteTo goes through fields 1 to 5 in order, skipping
 * zero scalars and empty byte strings, and CalculateSize adds the same parts in the same order so
 * buffers can be sized before writing. MergeFrom overwrites scalars and byte strings and appends
 * list entries, so an instance can be filled from several inputs in turn.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

	public sealed class GrowthTargetProto : ProtoMessage<GrowthTargetProto>, pb::IMessage<GrowthTargetProto> {
		private static readonly pb::MessageParser<global::Proto.GrowthTargetProto> _parser = new pb::MessageParser<global::Proto.GrowthTargetProto>(() => new global::Proto.GrowthTargetProto());
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<global::Proto.GrowthTargetProto> Parser { get { return _parser; } }

		/// <summary>Field number for the "openTime" field.</summary>
		public const int OpenTimeFieldNumber = 1;
		private long openTime_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public long OpenTime {
			get { return openTime_; }
			set {
				openTime_ = value;
			}
		}

		/// <summary>Field number for the "score" field.</summary>
		public const int ScoreFieldNumber = 2;
		private int score_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int Score {
			get { return score_; }
			set {
				score_ = value;
			}
		}

		/// <summary>Field number for the "targetProgresses" field.</summary>
		public const int TargetProgressesFieldNumber = 3;
		/// <summary>
		/// Tag 26 is field 3 length-delimited, so the list is written packed: one tag, one total
		/// length, then each value as a varint.
		/// </summary>
		private static readonly pb::FieldCodec<int> _repeated_targetProgresses_codec
			= pb::FieldCodec.ForInt32(26);
		private readonly pbc::RepeatedField<int> targetProgresses_ = new pbc::RepeatedField<int>();
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public pbc::RepeatedField<int> TargetProgresses {
			get { return targetProgresses_; }
		}

		/// <summary>Field number for the "taskPrizeStatus" field.</summary>
		public const int TaskPrizeStatusFieldNumber = 4;
		/// <summary>
		/// Starts as ByteString.Empty rather than null, so the Length checks in WriteTo and
		/// CalculateSize need no null test.
		/// </summary>
		private pb::ByteString taskPrizeStatus_ = pb::ByteString.Empty;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public pb::ByteString TaskPrizeStatus {
			get { return taskPrizeStatus_; }
			set {
				// CheckNotNull throws on null, which keeps the non-null rule that WriteTo relies
				// on.
				taskPrizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		/// <summary>Field number for the "scorePrizeStatus" field.</summary>
		public const int ScorePrizeStatusFieldNumber = 5;
		private pb::ByteString scorePrizeStatus_ = pb::ByteString.Empty;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public pb::ByteString ScorePrizeStatus {
			get { return scorePrizeStatus_; }
			set {
				scorePrizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(pb::CodedOutputStream output) {
			if (OpenTime != 0L) {
				output.WriteRawTag(8);
				output.WriteInt64(OpenTime);
			}
			if (Score != 0) {
				output.WriteRawTag(16);
				output.WriteInt32(Score);
			}
			// Writes nothing for an empty list; for the values 1, 2 and 300 it writes tag 26,
			// length 4, then 1 + 1 + 2 varint bytes.
			targetProgresses_.WriteTo(output, _repeated_targetProgresses_codec);
			if (TaskPrizeStatus.Length != 0) {
				output.WriteRawTag(34);
				output.WriteBytes(TaskPrizeStatus);
			}
			if (ScorePrizeStatus.Length != 0) {
				output.WriteRawTag(42);
				output.WriteBytes(ScorePrizeStatus);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			int size = 0;
			if (OpenTime != 0L) {
				size += 1 + pb::CodedOutputStream.ComputeInt64Size(OpenTime);
			}
			if (Score != 0) {
				size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
			}
			// Includes the tag and length prefix of the packed block, so the three-value example
			// above counts 6 bytes.
			size += targetProgresses_.CalculateSize(_repeated_targetProgresses_codec);
			if (TaskPrizeStatus.Length != 0) {
				size += 1 + pb::CodedOutputStream.ComputeBytesSize(TaskPrizeStatus);
			}
			if (ScorePrizeStatus.Length != 0) {
				size += 1 + pb::CodedOutputStream.ComputeBytesSize(ScorePrizeStatus);
			}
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
						OpenTime = input.ReadInt64();
						break;
					}
					case 16: {
						Score = input.ReadInt32();
						break;
					}
					// Packed tag 26 and unpacked tag 24 are both read into the same list, matching
					// either encoding of field 3.
					case 26:
					case 24: {
						targetProgresses_.AddEntriesFrom(input, _repeated_targetProgresses_codec);
						break;
					}
					case 34: {
						// ReadBytes replaces the whole value; it does not append to earlier bytes.
						TaskPrizeStatus = input.ReadBytes();
						break;
					}
					case 42: {
						ScorePrizeStatus = input.ReadBytes();
						break;
					}
				}
			}
		}

	}

}

#endregion Designer generated code
#pragma warning restore 1591, 0612, 3021
