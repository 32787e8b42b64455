/*
 * Protobuf container holding two lists: PlotSceneProto entries (field 1) and PlotChapterProto
 * entries (field 2). Every element is written as a length-delimited nested message, all scenes
 * before all chapters, and each element's length comes from its own CalculateSize. On decode the
 * lists are filled in the order their entries appear, so scene and chapter entries may be
 * interleaved in the input.
 */
using Google.Protobuf;
using Google.Protobuf.Collections;
using System.Diagnostics;
namespace Proto {
    ///<summary>自动生成</summary>
    public sealed class PlotsProto : ProtoMessage<PlotsProto>, IMessage<PlotsProto> {
        private static readonly MessageParser<PlotsProto> _parser = new MessageParser<PlotsProto>(() => new PlotsProto());
        [DebuggerNonUserCode]
        public static MessageParser<PlotsProto> Parser {
            get { return _parser; }
        }

        /// <summary>
        /// Neither list has a setter, so callers add, remove or clear entries in place.
        /// </summary>
        private readonly RepeatedField<PlotSceneProto> scene_ = new RepeatedField<PlotSceneProto>();
        public const int SceneFieldNumber = 1;
        [DebuggerNonUserCode]
        public RepeatedField<PlotSceneProto> Scene {
            get { return scene_; }
        }
        private readonly RepeatedField<PlotChapterProto> chapter_ = new RepeatedField<PlotChapterProto>();
        public const int ChapterFieldNumber = 2;
        [DebuggerNonUserCode]
        public RepeatedField<PlotChapterProto> Chapter {
            get { return chapter_; }
        }
        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output) {
            // All scenes are written before any chapter; each list keeps its own element order.
            scene_.WriteTo(output, _repeated_scene_codec);
            chapter_.WriteTo(output, _repeated_chapter_codec);
        }
        [DebuggerNonUserCode]
        public int CalculateSize() {
            int size = 0;
            // Each element counts as one tag byte, plus the varint of its size, plus its size; for
            // example, a scene of 6 bytes adds 1 + 1 + 6 = 8.
            size += scene_.CalculateSize(_repeated_scene_codec);
            size += chapter_.CalculateSize(_repeated_chapter_codec);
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
                    // Each occurrence of tag 10 parses one scene from the bytes covered by its
                    // length prefix and appends it.
                    case 10: {
                            scene_.AddEntriesFrom(input, _repeated_scene_codec);
                            continue;
                        }
                    case 18: {
                            chapter_.AddEntriesFrom(input, _repeated_chapter_codec);
                            continue;
                        }
                }
            }
        }
        #region Codecs
        /// <summary>
        /// Tags 10 and 18 are fields 1 and 2 with the length-delimited wire type, matching the
        /// cases in MergeFrom.
        /// </summary>
        private static readonly FieldCodec<PlotSceneProto> _repeated_scene_codec
            = FieldCodec.ForMessage(10, PlotSceneProto.Parser);
        private static readonly FieldCodec<PlotChapterProto> _repeated_chapter_codec
            = FieldCodec.ForMessage(18, PlotChapterProto.Parser);
        #endregion
    }
}
