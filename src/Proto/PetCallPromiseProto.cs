/*
 * Protobuf message holding five int32 fields: Type, Group, PetQuality, MinCount and MaxCount, as
 * fields 1 to 5. WriteTo emits each nonzero field as a one-byte tag plus a varint, in field-number
 * order. CalculateSize walks the same conditions so its total matches the bytes WriteTo produces.
 * MergeFrom reads tags until the input ends and overwrites the matching property. Zero values are
 * never written, so after decoding an absent field and a zero field look the same.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System;
using System.Diagnostics;
namespace Proto {
    ///<summary>自动生成</summary>
    public sealed class PetCallPromiseProto : ProtoMessage<PetCallPromiseProto>, IMessage<PetCallPromiseProto> {
        /// <summary>
        /// Shared parser for this type; each parse builds a fresh instance through this factory and
        /// fills it by calling MergeFrom.
        /// </summary>
        private static readonly MessageParser<PetCallPromiseProto> _parser = new MessageParser<PetCallPromiseProto>(() => new PetCallPromiseProto());
        [DebuggerNonUserCode]
        public static MessageParser<PetCallPromiseProto> Parser {
            get { return _parser; }
        }

        /// <summary>
        /// The field numbers feed the wire tags used below: tag = field number × 8 + wire type,
        /// with varint wire type 0, so Type's tag is 8 and MaxCount's is 40.
        /// </summary>
        public const int TypeFieldNumber = 1;
        private int type_;
        [DebuggerNonUserCode]
        public int Type {
            get { return type_; }
            set { type_ = value; }
        }
        public const int GroupFieldNumber = 2;
        private int group_;
        [DebuggerNonUserCode]
        public int Group {
            get { return group_; }
            set { group_ = value; }
        }
        public const int PetQualityFieldNumber = 3;
        private int petQuality_;
        [DebuggerNonUserCode]
        public int PetQuality {
            get { return petQuality_; }
            set { petQuality_ = value; }
        }
        public const int MinCountFieldNumber = 4;
        private int minCount_;
        [DebuggerNonUserCode]
        public int MinCount {
            get { return minCount_; }
            set { minCount_ = value; }
        }
        public const int MaxCountFieldNumber = 5;
        private int maxCount_;
        [DebuggerNonUserCode]
        public int MaxCount {
            get { return maxCount_; }
            set { maxCount_ = value; }
        }
        /// <summary>
        /// Fields are written in ascending field-number order, and each condition here must match
        /// the one in CalculateSize.
        /// </summary>
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            // A zero field is skipped, as proto3 does by default, since a reader treats a missing
            // field as zero anyway.
            if (Type != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(Type);
            }
            if (Group != 0) {
                output.WriteRawTag(16);
                output.WriteInt32(Group);
            }
            if (PetQuality != 0) {
                output.WriteRawTag(24);
                output.WriteInt32(PetQuality);
            }
            if (MinCount != 0) {
                output.WriteRawTag(32);
                output.WriteInt32(MinCount);
            }
            if (MaxCount != 0) {
                output.WriteRawTag(40);
                output.WriteInt32(MaxCount);
            }
        }
        /// <summary>
        /// When this message is nested in another one, the enclosing message uses this result as
        /// the length prefix, so it must equal what WriteTo emits.
        /// </summary>
        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            if (Type != 0) {
                // The cost is one tag byte plus the varint length. For example, Type = 300 costs 1
                // + 2 = 3 bytes, while any negative value costs 1 + 10 = 11 because int32
                // negatives are sign-extended to 64 bits.
                size += 1 + CodedOutputStream.ComputeInt32Size(Type);
            }
            if (Group != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(Group);
            }
            if (PetQuality != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(PetQuality);
            }
            if (MinCount != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(MinCount);
            }
            if (MaxCount != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(MaxCount);
            }
            return size;
        }
        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input) {
            uint num;
            // ReadTag returns 0 at the end of the input, which ends the loop; a scalar seen twice
            // keeps its last value.
            while ((num = input.ReadTag()) != 0) {
                switch (num) {
                    // An unknown tag is skipped and dropped, not kept; this includes a known field
                    // number arriving with an unexpected wire type.
                    default: {
                            input.SkipLastField();
                            continue;
                        }
                    case 8: {
                            Type = input.ReadInt32();
                            continue;
                        }
                    case 16: {
                            Group = input.ReadInt32();
                            continue;
                        }
                    case 24: {
                            PetQuality = input.ReadInt32();
                            continue;
                        }
                    case 32: {
                            MinCount = input.ReadInt32();
                            continue;
                        }
                    case 40: {
                            MaxCount = input.ReadInt32();
                            continue;
                        }
                }
            }
        }
    }
}
