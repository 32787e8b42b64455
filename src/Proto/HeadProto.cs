/*
 * Holds a packed int list in field 1 and an int Use in field 2, with the same wire layout as the
 * bubble and frame messages. WriteTo and CalculateSize skip the same defaults, and MergeFrom
 * appends levels and overwrites Use.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

/// <summary>
/// 头像
/// </summary>
public sealed class HeadProto : ProtoMessage<HeadProto>, pb::IMessage<HeadProto>
{
  private static readonly pb::MessageParser<HeadProto> _parser = new pb::MessageParser<HeadProto>(() => new HeadProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<HeadProto> Parser { get { return _parser; } }

  public HeadProto() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Level {
    get { return level_; }
  }

  /// <summary>Field number for the "level" field.</summary>
  public const int LevelFieldNumber = 1;
  private static readonly pb::FieldCodec<int> _repeated_level_codec
      = pb::FieldCodec.ForInt32(10);
  /// <summary>
  /// The list is readonly and exposed only through a getter, so it is never null and callers change
  /// its contents in place.
  /// </summary>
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
    // Tag 16 is field 2 as a varint. Use = 0 is left out, while for example Use = 200 costs 1 + 2
    // bytes.
    if (Use != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Use);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    size += level_.CalculateSize(_repeated_level_codec);
    if (Use != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Use);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Merging does not clear state first, so reading into an instance that already has levels
    // appends to them.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Other tags are skipped without being kept.
          input.SkipLastField();
          break;
        case 8:
        case 10: {
          level_.AddEntriesFrom(input, _repeated_level_codec);
          break;
        }
        case 16: {
          Use = input.ReadInt32();
          break;
        }
      }
    }
  }

}

}

#endregion
