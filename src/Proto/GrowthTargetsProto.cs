/*
 * Wraps at most one GrowthTargetProto as field 1 and serializes it as a length-delimited nested
 * message with tag 10. The field starts null: WriteTo and CalculateSize skip it while it is null,
 * and MergeFrom creates it the first time the tag appears and then merges into it.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

	public sealed class GrowthTargetsProto : ProtoMessage<GrowthTargetsProto>, pb::IMessage<GrowthTargetsProto> {
		private static readonly pb::MessageParser<global::Proto.GrowthTargetsProto> _parser = new pb::MessageParser<global::Proto.GrowthTargetsProto>(() => new global::Proto.GrowthTargetsProto());
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public static pb::MessageParser<global::Proto.GrowthTargetsProto> Parser { get { return _parser; } }

		/// <summary>Field number for the "normalGrowthTarget" field.</summary>
		public const int NormalGrowthTargetFieldNumber = 1;
		private global::Proto.GrowthTargetProto normalGrowthTarget_;
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public global::Proto.GrowthTargetProto NormalGrowthTarget {
			get { return normalGrowthTarget_; }
			// Null is accepted and means the field is absent, so nothing is written for it.
			set {
				normalGrowthTarget_ = value;
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public void WriteTo(pb::CodedOutputStream output) {
			if (normalGrowthTarget_ != null) {
				output.WriteRawTag(10);
				output.WriteMessage(NormalGrowthTarget);
			}
		}

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
		public int CalculateSize() {
			int size = 0;
			if (normalGrowthTarget_ != null) {
				// Adds the tag byte to ComputeMessageSize, which counts the length prefix and the
				// nested bytes; a set but empty nested message still costs 1 + 1 = 2.
				size += 1 + pb::CodedOutputStream.ComputeMessageSize(NormalGrowthTarget);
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
					case 10: {
						if (normalGrowthTarget_ == null) {
							normalGrowthTarget_ = new global::Proto.GrowthTargetProto();
						}
						// A second tag 10 merges into the same instance instead of replacing it.
						input.ReadMessage(normalGrowthTarget_);
						break;
					}
				}
			}
		}
	}

}

#endregion Designer generated code
#pragma warning restore 1591, 0612, 3021
