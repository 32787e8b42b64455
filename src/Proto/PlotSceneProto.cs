/*
 * Protobuf message with int32 Chapter, Level and Difficulty (fields 1 to 3) and a repeated bool
 * StarStatus (field 4). The scalars follow the usual rule of skipping zero values. StarStatus is
 * written in packed form through its codec, and it is read back in either packed or unpacked form.
 * Because MergeFrom appends to StarStatus, decoding into a reused instance keeps the old entries
 * ahead of the new ones.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.Diagnostics;
namespace Proto {
    ///<summary>自动生成</summary>
    public sealed class PlotSceneProto : ProtoMessage<PlotSceneProto>, IMessage<PlotSceneProto> {
        private static readonly MessageParser<PlotSceneProto> _parser = new MessageParser<PlotSceneProto>(() => new PlotSceneProto());
        [DebuggerNonUserCode]
        public static MessageParser<PlotSceneProto> Parser {
            get { return _parser; }
        }

        public const int ChapterFieldNumber = 1;
        private int chapter_;
        [DebuggerNonUserCode]
        public int Chapter {
            get { return chapter_; }
            set { chapter_ = value; }
        }
        public const int LevelFieldNumber = 2;
        private int level_;
        [DebuggerNonUserCode]
        public int Level {
            get { return level_; }
            set { level_ = value; }
        }
        public const int DifficultyFieldNumber = 3;
        private int difficulty_;
        [DebuggerNonUserCode]
        public int Difficulty {
            get { return difficulty_; }
            set { difficulty_ = value; }
        }
        /// <summary>
        /// This list is readonly, and the number of entries is whatever the sender wrote; nothing
        /// here fixes it.
        /// </summary>
        private readonly RepeatedField<bool> starStatus_ = new RepeatedField<bool>();
        public const int StarStatusFieldNumber = 4;
        [DebuggerNonUserCode]
        public RepeatedField<bool> StarStatus {
            get { return starStatus_; }
        }
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            if (Chapter != 0) {
                output.WriteRawTag(8);
                output.WriteInt32(Chapter);
            }
            if (Level != 0) {
                output.WriteRawTag(16);
                output.WriteInt32(Level);
            }
            if (Difficulty != 0) {
                output.WriteRawTag(24);
                output.WriteInt32(Difficulty);
            }
            // In packed form this writes one tag 34, a length, then one byte per bool. False
            // entries are still written, unlike zero scalars, so the length and order of the list
            // survive.
            starStatus_.WriteTo(output, _repeated_starStatus_codec);
        }
        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            if (Chapter != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(Chapter);
            }
            if (Level != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(Level);
            }
            if (Difficulty != 0) {
                size += 1 + CodedOutputStream.ComputeInt32Size(Difficulty);
            }
            // For example, three entries cost 1 tag byte + 1 length byte + 3 value bytes = 5, and
            // an empty list costs 0.
            size += starStatus_.CalculateSize(_repeated_starStatus_codec);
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
                            Chapter = input.ReadInt32();
                            continue;
                        }
                    case 16: {
                            Level = input.ReadInt32();
                            continue;
                        }
                    case 24: {
                            Difficulty = input.ReadInt32();
                            continue;
                        }
                    // Tag 34 is field 4 in packed (length-delimited) form and tag 32 is field 4 as
                    // single varints; both are accepted and fed to the same list.
                    case 34:
                    case 32: {
                            starStatus_.AddEntriesFrom(input, _repeated_starStatus_codec);
                            continue;
                        }
                }
            }
        }
        #region Codecs
        /// <summary>
        /// The codec is built with the packed tag 34, and that is the form WriteTo uses.
        /// </summary>
        private static readonly FieldCodec<bool> _repeated_starStatus_codec
            = FieldCodec.ForBool(34);

        #endregion
    }
}
