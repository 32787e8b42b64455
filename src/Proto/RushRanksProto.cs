/*
 * Protobuf wrapper holding a single list of RushRankProto messages under field 1. Encoding writes
 * each entry as a tag-10 length-delimited block sized by that entry's CalculateSize. Decoding
 * appends one parsed entry per tag-10 block and skips any other tag.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.Diagnostics;
namespace Proto {
    ///<summary>自动生成</summary>
    public sealed class RushRanksProto : ProtoMessage<RushRanksProto>, IMessage<RushRanksProto> {
        private static readonly MessageParser<RushRanksProto> _parser = new MessageParser<RushRanksProto>(() => new RushRanksProto());
        [DebuggerNonUserCode]
        public static MessageParser<RushRanksProto> Parser {
            get { return _parser; }
        }

        /// <summary>
        /// This list is the only state; an empty list encodes to zero bytes and decodes back to an
        /// empty list.
        /// </summary>
        private readonly RepeatedField<RushRankProto> data_ = new RepeatedField<RushRankProto>();
        public const int DataFieldNumber = 1;
        [DebuggerNonUserCode]
        public RepeatedField<RushRankProto> Data {
            get { return data_; }
        }
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            // Entries are written in list order, each one preceded by tag 10 and its length.
            data_.WriteTo(output, _repeated_data_codec);
        }
        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            size += data_.CalculateSize(_repeated_data_codec);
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
                    // Entries are appended in input order, so merging into an existing instance
                    // extends Data rather than replacing it.
                    case 10: {
                            data_.AddEntriesFrom(input, _repeated_data_codec);
                            continue;
                        }
                }
            }
        }
        #region Codecs
        /// <summary>
        /// Tag 10 is field 1 with the length-delimited wire type.
        /// </summary>
        private static readonly FieldCodec<RushRankProto> _repeated_data_codec
            = FieldCodec.ForMessage(10, RushRankProto.Parser);
        #endregion
    }
}
