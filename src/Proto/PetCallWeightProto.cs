/*
 * Protobuf message holding an int32 Id and an int32 Weight as fields 1 and 2; in this code it is
 * the element type of PetCallTargetProto's weight list. Both fields are written only when nonzero,
 * and CalculateSize mirrors that rule. MergeFrom fills the fields from tags 8 and 16 until the
 * input ends.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.Diagnostics;
namespace Proto {
    ///<summary>自动生成</summary>
    public sealed class PetCallWeightProto : ProtoMessage<PetCallWeightProto>, IMessage<PetCallWeightProto> {
        private static readonly MessageParser<PetCallWeightProto> _parser = new MessageParser<PetCallWeightProto>(() => new PetCallWeightProto());
        [DebuggerNonUserCode]
        public static MessageParser<PetCallWeightProto> Parser {
            get { return _parser; }
        }

        /// <summary>
        /// Tags follow field × 8 + 0 for varints, giving 8 for Id and 16 for Weight.
        /// </summary>
        public const int IdFieldNumber = 1;
        private int id_;
        [DebuggerNonUserCode]
        public int Id {
            get { return id_; }
            set { id_ = value; }
        }
        public const int WeightFieldNumber = 2;
        private int weight_;
        [DebuggerNonUserCode]
        public int Weight {
            get { return weight_; }
            set { weight_ = value; }
        }
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            // A zero Id or Weight is left out entirely, so a reader gets 0 for it by default.
            if (Id != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(Id);
            }
            if (Weight != 0) {
                output.WriteRawTag(16);
                output.WriteInt32(Weight);
            }
        }
        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            if (Id != 0) {
                // For example, Id = 5 and Weight = 0 gives 1 + 1 = 2 bytes, while a message with
                // both fields zero has size 0 and is written as an empty body.
                size += 1 + CodedOutputStream.ComputeInt32Size(Id);
            }
            if (Weight != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(Weight);
            }
            return size;
        }
        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input) {
            uint num;
            // When this message is read as a nested entry, the input is limited to that entry's
            // length, so ReadTag returns 0 at the entry's end.
            while ((num = input.ReadTag()) != 0) {
                switch (num) {
                    // Unknown tags are skipped and lost, so re-encoding this object drops them.
                    default: {
                            input.SkipLastField();
                            continue;
                        }
                    case 8: {
                            Id = input.ReadInt32();
                            continue;
                        }
                    case 16: {
                            Weight = input.ReadInt32();
                            continue;
                        }
                }
            }
        }
    }
}
