/*
 * Holds a stage number and a list of integer levels, and converts them to and from the protobuf
 * wire format field by field. WriteTo and CalculateSize apply the same presence tests, so whatever
 * one skips the other skips too. MergeFrom reads tags until the stream ends and dispatches on each
 * one.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  #region Messages

  /// <summary>
  ///序章数据
  /// </summary>
  public sealed class AwakenProto : ProtoMessage<AwakenProto>, pb::IMessage<AwakenProto> {
    public const int StageFieldNumber = 1;
    private int stage_;
    /// <summary>
    ///序章完成阶段
    /// </summary>
    public int Stage {
      get { return stage_; }
      set {
        stage_ = value;
      }
    }

    public const int LevelFieldNumber = 2;
    private readonly pbc::RepeatedField<int> level_ = new pbc::RepeatedField<int>();
    /// <summary>
    ///牌局等级
    /// </summary>
    public pbc::RepeatedField<int> Level {
      get { return level_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AwakenProto> Parser { get { return _parser; } }

    private static readonly pb::MessageParser<AwakenProto> _parser = new pb::MessageParser<AwakenProto>(() => new AwakenProto());
    /// <summary>
    /// Tag 18 is field 2 with the length-delimited wire type (2 &lt;&lt; 3 | 2). That makes the
    /// list packed: one tag, a byte length, then the varints. An empty list writes nothing.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_level_codec
        = pb::FieldCodec.ForInt32(18);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is the default and is left off the wire, so a reader that sees no tag 8 keeps its
      // current Stage; zero and absent look the same.
      if (Stage != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Stage);
      }
      level_.WriteTo(output, _repeated_level_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Stage != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Stage);
      }
      size += level_.CalculateSize(_repeated_level_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          Stage = input.ReadInt32();
          break;
        }
        case 18:
        // Both the packed form (18) and one varint per tag (16, which is 2 << 3 | 0) are accepted.
        // Entries are appended, so merging the same bytes twice doubles the list.
        case 16: {
          level_.AddEntriesFrom(input, _repeated_level_codec);
          break;
        }
      }
      }
    }

  }

  #endregion

}
