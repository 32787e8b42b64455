/*
 * Protobuf message with a list of PetCallWeightProto entries (field 1), two int64 values StartTime
 * and EndTime (fields 2 and 3) and an int32 Chance (field 4). WriteTo emits the list first and
 * then each nonzero scalar. CalculateSize adds up exactly the same pieces, so an enclosing message
 * can write a correct length prefix. MergeFrom appends weight entries in input order and
 * overwrites each scalar with the last value read.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.Diagnostics;
namespace Proto {
    ///<summary>自动生成</summary>
    public sealed class PetCallTargetProto : ProtoMessage<PetCallTargetProto>, IMessage<PetCallTargetProto> {
        private static readonly MessageParser<PetCallTargetProto> _parser = new MessageParser<PetCallTargetProto>(() => new PetCallTargetProto());
        [DebuggerNonUserCode]
        public static MessageParser<PetCallTargetProto> Parser {
            get { return _parser; }
        }

        /// <summary>
        /// This list is readonly; callers add or clear entries in place, and decoding only ever
        /// appends.
        /// </summary>
        private readonly RepeatedField<PetCallWeightProto> weight_ = new RepeatedField<PetCallWeightProto>();
        public const int WeightFieldNumber = 1;
        [DebuggerNonUserCode]
        public RepeatedField<PetCallWeightProto> Weight {
            get { return weight_; }
        }
        public const int StartTimeFieldNumber = 2;
        /// <summary>
        /// StartTime is stored as int64 and written as a plain varint, so a negative value takes
        /// the full ten bytes.
        /// </summary>
        private long startTime_;
        [DebuggerNonUserCode]
        public long StartTime {
            get { return startTime_; }
            set { startTime_ = value; }
        }
        public const int EndTimeFieldNumber = 3;
        private long endTime_;
        [DebuggerNonUserCode]
        public long EndTime {
            get { return endTime_; }
            set { endTime_ = value; }
        }
        public const int ChanceFieldNumber = 4;
        private int chance_;
        [DebuggerNonUserCode]
        public int Chance {
            get { return chance_; }
            set { chance_ = value; }
        }
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            // Weight entries go out under tag 10, each wrapped with its own length, and their
            // order in the list is kept on the wire.
            weight_.WriteTo(output, _repeated_weight_codec);
            if (StartTime != 0) {
                output.WriteRawTag(16);
                output.WriteInt64(StartTime);
            }
            if (EndTime != 0) {
                output.WriteRawTag(24);
                output.WriteInt64(EndTime);
            }
            if (Chance != 0) {
                output.WriteRawTag(32);
                output.WriteInt32(Chance);
            }
        }
        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            size += weight_.CalculateSize(_repeated_weight_codec);
            if (StartTime != 0) {
                // For example, StartTime = 1,000,000 fits in a 3-byte varint (up to 2,097,151 fits
                // in 21 bits), so this step adds 1 + 3 = 4.
                size += 1 + CodedOutputStream.ComputeInt64Size(StartTime);
            }
            if (EndTime != 0) {
                size += 1 + CodedOutputStream.ComputeInt64Size(EndTime);
            }
            if (Chance != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(Chance);
            }
            return size;
        }
        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input) {
            uint num;
            // ReadTag returns 0 when the input or the current nested limit is used up, which ends
            // the loop.
            while ((num = input.ReadTag()) != 0) {
                switch (num) {
                    default: {
                            input.SkipLastField();
                            continue;
                        }
                    case 10: {
                            // Each occurrence of tag 10 parses one PetCallWeightProto and adds it
                            // to the end of the list.
                            weight_.AddEntriesFrom(input, _repeated_weight_codec);
                            continue;
                        }
                    case 16: {
                            StartTime = input.ReadInt64();
                            continue;
                        }
                    case 24: {
                            EndTime = input.ReadInt64();
                            continue;
                        }
                    case 32: {
                            Chance = input.ReadInt32();
                            continue;
                        }
                }
            }
        }
        #region Codecs
        /// <summary>
        /// Tag 10 is field 1 with the length-delimited wire type, matching the case in MergeFrom.
        /// </summary>
        private static readonly FieldCodec<PetCallWeightProto> _repeated_weight_codec
            = FieldCodec.ForMessage(10, PetCallWeightProto.Parser);
        #endregion
    }
}
