/*
 * Protobuf message holding an int32 Id (field 1) and a repeated int32 Count (field 2). Id is
 * written only when it is nonzero. Count is written in packed form under tag 18, and it is read
 * back from either the packed tag 18 or the per-value tag 16, appending to the list each time.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.Diagnostics;
namespace Proto {
    ///<summary>自动生成</summary>
    public sealed class RushRankProto : ProtoMessage<RushRankProto>, IMessage<RushRankProto> {
        private static readonly MessageParser<RushRankProto> _parser = new MessageParser<RushRankProto>(() => new RushRankProto());
        [DebuggerNonUserCode]
        public static MessageParser<RushRankProto> Parser {
            get { return _parser; }
        }

        public const int IdFieldNumber = 1;
        private int id_;
        [DebuggerNonUserCode]
        public int Id {
            get { return id_; }
            set { id_ = value; }
        }
        /// <summary>
        /// This list is readonly and never replaced, so callers change its contents in place.
        /// </summary>
        private readonly RepeatedField<int> count_ = new RepeatedField<int>();
        public const int CountFieldNumber = 2;
        [DebuggerNonUserCode]
        public RepeatedField<int> Count {
            get { return count_; }
        }
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            if (Id != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(Id);
            }
            // All counts go out as one length-delimited block, and an empty list writes nothing.
            count_.WriteTo(output, _repeated_count_codec);
        }
        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            if (Id != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(Id);
            }
            // For example, Id = 7 and Count = [10, 20] gives 2 + (1 tag + 1 length + 2 values) = 6
            // bytes.
            size += count_.CalculateSize(_repeated_count_codec);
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
                            Id = input.ReadInt32();
                            continue;
                        }
                    // Both wire forms of field 2 land in the same list, and several packed runs in
                    // one input are joined in order.
                    case 18:
                    case 16: {
                            count_.AddEntriesFrom(input, _repeated_count_codec);
                            continue;
                        }
                }
            }
        }
        #region Codecs
        /// <summary>
        /// The packed tag 18 makes WriteTo write all counts in one length-delimited block.
        /// </summary>
        private static readonly FieldCodec<int> _repeated_count_codec
            = FieldCodec.ForInt32(18);
        #endregion
    }
}
