/*
 * Protobuf message with three int32 fields: Chapter, Difficulty and StarPrizeCollectStat, as
 * fields 1 to 3. WriteTo, CalculateSize and MergeFrom all use the tag numbers 8, 16 and 24. A
 * change to one of them must be made in all three, or sizes and decoding will disagree with what
 * is written.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.Diagnostics;
namespace Proto {
    ///<summary>自动生成</summary>
    public sealed class PlotChapterProto : ProtoMessage<PlotChapterProto>, IMessage<PlotChapterProto> {
        private static readonly MessageParser<PlotChapterProto> _parser = new MessageParser<PlotChapterProto>(() => new PlotChapterProto());
        [DebuggerNonUserCode]
        public static MessageParser<PlotChapterProto> Parser {
            get { return _parser; }
        }

        public const int ChapterFieldNumber = 1;
        private int chapter_;
        [DebuggerNonUserCode]
        public int Chapter {
            get { return chapter_; }
            set { chapter_ = value; }
        }
        public const int DifficultyFieldNumber = 2;
        private int difficulty_;
        [DebuggerNonUserCode]
        public int Difficulty {
            get { return difficulty_; }
            set { difficulty_ = value; }
        }
        /// <summary>
        /// This is field 3, encoded as a varint under tag 24 and written only when nonzero.
        /// </summary>
        public const int StarPrizeCollectStatFieldNumber = 3;
        private int starPrizeCollectStat_;
        [DebuggerNonUserCode]
        public int StarPrizeCollectStat {
            get { return starPrizeCollectStat_; }
            set { starPrizeCollectStat_ = value; }
        }
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            // Zero fields are left out, so a chapter with all three values at zero encodes to no
            // bytes.
            if (Chapter != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(Chapter);
            }
            if (Difficulty != 0) {
                output.WriteRawTag(16);
                output.WriteInt32(Difficulty);
            }
            if (StarPrizeCollectStat != 0) {
                output.WriteRawTag(24);
                output.WriteInt32(StarPrizeCollectStat);
            }
        }
        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            // Values from 1 to 127 take one varint byte, so such a Chapter adds 2 bytes; values
            // from 128 to 16,383 add 3.
            if (Chapter != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(Chapter);
            }
            if (Difficulty != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(Difficulty);
            }
            if (StarPrizeCollectStat != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(StarPrizeCollectStat);
            }
            return size;
        }
        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input) {
            uint num;
            // A scalar that appears again in the input is overwritten, so its last occurrence
            // wins.
            while ((num = input.ReadTag()) != 0) {
                switch (num) {
                    // Fields this class does not know are skipped and not kept.
                    default: {
                            input.SkipLastField();
                            continue;
                        }
                    case 8: {
                            Chapter = input.ReadInt32();
                            continue;
                        }
                    case 16: {
                            Difficulty = input.ReadInt32();
                            continue;
                        }
                    case 24: {
                            StarPrizeCollectStat = input.ReadInt32();
                            continue;
                        }
                }
            }
        }
    }
}
