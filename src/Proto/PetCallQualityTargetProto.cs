/*
 * Protobuf message pairing an int32 PetQuality (field 1) with a list of PetCallTargetProto
 * messages (field 2). Encoding writes PetQuality first, then writes each target as its own
 * length-delimited entry through the shared codec. Decoding appends targets, so merging into a
 * non-empty instance adds to the existing list rather than replacing it.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.Diagnostics;
namespace Proto {
    ///<summary>自动生成</summary>
    public sealed class PetCallQualityTargetProto : ProtoMessage<PetCallQualityTargetProto>, IMessage<PetCallQualityTargetProto> {
        private static readonly MessageParser<PetCallQualityTargetProto> _parser = new MessageParser<PetCallQualityTargetProto>(() => new PetCallQualityTargetProto());
        [DebuggerNonUserCode]
        public static MessageParser<PetCallQualityTargetProto> Parser {
            get { return _parser; }
        }

        /// <summary>
        /// The list is created once and never replaced; because Target has no setter, callers
        /// change it in place.
        /// </summary>
        private readonly RepeatedField<PetCallTargetProto> target_ = new RepeatedField<PetCallTargetProto>();
        public const int PetQualityFieldNumber = 1;
        private int petQuality_;
        [DebuggerNonUserCode]
        public int PetQuality {
            get { return petQuality_; }
            set { petQuality_ = value; }
        }
        public const int TargetFieldNumber = 2;
        [DebuggerNonUserCode]
        public RepeatedField<PetCallTargetProto> Target {
            get { return target_; }
        }
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            if (PetQuality != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(PetQuality);
            }
            // Each element is written as tag 18, then its CalculateSize length, then its bytes; an
            // empty list writes nothing.
            target_.WriteTo(output, _repeated_target_codec);
        }
        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            if (PetQuality != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(PetQuality);
            }
            // The codec adds the tag byte, the length varint and the body for every element,
            // mirroring the WriteTo call above.
            size += target_.CalculateSize(_repeated_target_codec);
            return size;
        }
        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input) {
            uint num;
            while ((num = input.ReadTag()) != 0) {
                switch (num) {
                    case 8: {
                            PetQuality = input.ReadInt32();
                            continue;
                        }
                    case 18: {
                            target_.AddEntriesFrom(input, _repeated_target_codec);
                            continue;
                        }
                }
                // Only tags that neither case handles reach this line, because both cases continue
                // the loop; the unknown field is skipped.
                input.SkipLastField();
            }
        }
        #region Codecs
        /// <summary>
        /// Tag 18 is field 2 with the length-delimited wire type, and the nested parser decodes the
        /// bytes of each entry.
        /// </summary>
        private static readonly FieldCodec<PetCallTargetProto> _repeated_target_codec
            = FieldCodec.ForMessage(18, PetCallTargetProto.Parser);
        #endregion
    }
}
