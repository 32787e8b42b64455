/*
 * Holds a packed list of int levels (field 1) and a single int Use (field 2), and moves them to
 * and from the protobuf wire format. WriteTo and CalculateSize must check the same fields under
 * the same conditions, so that the reported size matches the bytes written. MergeFrom reads tags
 * until its input ends.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

public sealed class BubbleProto : ProtoMessage<BubbleProto>, pb::IMessage<BubbleProto>
{
  private static readonly pb::MessageParser<BubbleProto> _parser = new pb::MessageParser<BubbleProto>(() => new BubbleProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<BubbleProto> Parser { get { return _parser; } }

  public BubbleProto() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Level {
    get { return level_; }
  }

  /// <summary>Field number for the "level" field.</summary>
  public const int LevelFieldNumber = 1;
  /// <summary>
  /// Codec tag 10 is field 1 with wire type 2, so the levels are written as one packed,
  /// length-delimited block. An empty list writes nothing.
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
    // A zero Use is the default and is left off the wire, so a reader sees 0 for it anyway.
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
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          input.SkipLastField();
          break;
        // Tag 8 is field 1 as a single unpacked varint and tag 10 is the packed form. Both append
        // to the list, so either encoding of levels is accepted.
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
