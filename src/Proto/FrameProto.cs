/*
 * Stores a list of int levels and one int Use and reads or writes them in protobuf form. The
 * layout matches the bubble and head messages field for field, so bytes from any of the three
 * decode the same way in the others.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

/// <summary>
/// 头像框
/// </summary>
public sealed class FrameProto : ProtoMessage<FrameProto>, pb::IMessage<FrameProto>
{
  private static readonly pb::MessageParser<FrameProto> _parser = new pb::MessageParser<FrameProto>(() => new FrameProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<FrameProto> Parser { get { return _parser; } }

  public FrameProto() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Level {
    get { return level_; }
  }

  /// <summary>Field number for the "level" field.</summary>
  public const int LevelFieldNumber = 1;
  /// <summary>
  /// The packed codec uses tag 10. For example, levels [1, 2, 300] write tag 10, length 4, then the
  /// varints 1 and 2 and the two-byte 300.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_level_codec
      = pb::FieldCodec.ForInt32(10);
  private readonly pbc::RepeatedField<int> level_ = new pbc::RepeatedField<int>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Use {
    get {return use_;}
    set {
      use_ = value;
    }
  }

  /// <summary>Field number for the "use" field.</summary>
  public const int UseFieldNumber = 2;
  private int use_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    level_.WriteTo(output, _repeated_level_codec);
    if (Use != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Use);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // The packed list size covers the tag, the length prefix and every element, and is 0 for an
    // empty list.
    size += level_.CalculateSize(_repeated_level_codec);
    if (Use != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Use);
    }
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
        // Unpacked tag 8 and packed tag 10 both append to level_, so a reader accepts levels in
        // either encoding.
        case 8:
        case 10: {
          level_.AddEntriesFrom(input, _repeated_level_codec);
          break;
        }
        case 16: {
          // Use keeps the last value read.
          Use = input.ReadInt32();
          break;
        }
      }
    }
  }

}

}

#endregion
