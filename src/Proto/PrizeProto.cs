/*
 * Protobuf message with an int64 Exp (field 1), a list of ItemProto messages (field 2), a repeated
 * int32 Type (field 3) and a repeated int64 Value (field 4). WriteTo emits Exp only when it is
 * nonzero and then writes each list through its codec, with the two numeric lists in packed form.
 * MergeFrom appends to all three lists and accepts the numeric ones packed or unpacked. Nothing in
 * this code ties the length of Type to the length of Value.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System;
using System.Diagnostics;
namespace Proto {
    ///<summary>自动生成</summary>
    public sealed class PrizeProto : ProtoMessage<PrizeProto>, IMessage<PrizeProto> {
        private static readonly MessageParser<PrizeProto> _parser = new MessageParser<PrizeProto>(() => new PrizeProto());
        [DebuggerNonUserCode]
        public static MessageParser<PrizeProto> Parser {
            get { return _parser; }
        }

        public const int ExpFieldNumber = 1;
        /// <summary>
        /// Exp is stored as int64 and written as a varint under tag 8.
        /// </summary>
        private long exp_;
        [DebuggerNonUserCode]
        public long Exp {
            get { return exp_; }
            set { exp_ = value; }
        }
        private readonly RepeatedField<ItemProto> item_ = new RepeatedField<ItemProto>();
        public const int ItemFieldNumber = 2;
        [DebuggerNonUserCode]
        public RepeatedField<ItemProto> Item {
            get { return item_; }
        }
        /// <summary>
        /// Each list has its own codec in the Codecs region, and WriteTo, CalculateSize and
        /// MergeFrom all go through that codec.
        /// </summary>
        private readonly RepeatedField<int> type_ = new RepeatedField<int>();
        public const int TypeFieldNumber = 3;
        [DebuggerNonUserCode]
        public RepeatedField<int> Type {
            get { return type_; }
        }
        private readonly RepeatedField<long> value_ = new RepeatedField<long>();
        public const int ValueFieldNumber = 4;
        [DebuggerNonUserCode]
        public RepeatedField<long> Value {
            get { return value_; }
        }
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            if (Exp != 0) {
                output.WriteRawTag(8);
                output.WriteInt64(Exp);
            }
            // Items are written as separate tag-18 blocks, each sized by that ItemProto's own
            // length.
            item_.WriteTo(output, _repeated_item_codec);
            type_.WriteTo(output, _repeated_type_codec);
            value_.WriteTo(output, _repeated_value_codec);
        }
        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            if (Exp != 0) {
                size += 1 + CodedOutputStream.ComputeInt64Size(Exp);
            }
            size += item_.CalculateSize(_repeated_item_codec);
            // Packed int32 example: values 1, 2 and 300 cost 1 + 1 + 2 = 4 value bytes, plus 1
            // length byte and 1 tag byte, so 6 in all.
            size += type_.CalculateSize(_repeated_type_codec);
            size += value_.CalculateSize(_repeated_value_codec);
            return size;
        }
        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input) {
            uint num;
            while ((num = input.ReadTag()) != 0) {
                switch (num) {
                    default: {
                            input.SkipLastField();
                            continue;
                        }
                    case 8: {
                            Exp = input.ReadInt64();
                            continue;
                        }
                    case 18: {
                            item_.AddEntriesFrom(input, _repeated_item_codec);
                            continue;
                        }
                    // Tag 26 is the packed form of field 3 and tag 24 the single-varint form; both
                    // append to Type.
                    case 26:
                    case 24: {
                            type_.AddEntriesFrom(input, _repeated_type_codec);
                            continue;
                        }
                    // Field 4 has the same pairing: 34 for packed values and 32 for single values,
                    // and both are appended to Value.
                    case 34:
                    case 32: {
                            value_.AddEntriesFrom(input, _repeated_value_codec);
                            continue;
                        }
                }
            }
        }
        #region Codecs
        private static readonly FieldCodec<ItemProto> _repeated_item_codec
            = FieldCodec.ForMessage(18, ItemProto.Parser);
        /// <summary>
        /// The packed tags 26 and 34 set the form WriteTo uses, and an empty list writes no tag at
        /// all.
        /// </summary>
        private static readonly FieldCodec<int> _repeated_type_codec
            = FieldCodec.ForInt32(26);
        private static readonly FieldCodec<long> _repeated_value_codec
            = FieldCodec.ForInt64(34);
        #endregion
    }
}
