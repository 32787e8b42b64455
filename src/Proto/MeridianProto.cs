/*
 * Stores a stage number and a list of Int32 levels in protobuf form. Stage follows the
 * omit-when-zero rule. The level list is written packed, as one length-delimited record under tag
 * 18, and MergeFrom appends values to the existing list.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using sys = global::System;
using scg = global::System.Collections.Generic;
using pbr = global::Google.Protobuf.Reflection;
namespace Proto {
  public sealed class MeridianProto : ProtoMessage<MeridianProto>, pb::IMessage<MeridianProto> {
    private static readonly pb::MessageParser<MeridianProto> _parser = new pb::MessageParser<MeridianProto>(() => new MeridianProto());
    /// <summary>
    /// No setter exists, so the list is filled in place, and repeated merges keep adding to it.
    /// </summary>
    private readonly pbc::RepeatedField<int> level_ = new pbc::RepeatedField<int>();

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MeridianProto> Parser { get { return _parser; } }

    public const int StageFieldNumber = 1;
    private int stage_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int Stage {
      get { return stage_; }
      set {
        stage_ = value;
      }
    }

    public const int LevelFieldNumber = 2;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Level {
      get { return level_; }
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Stage != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Stage);
      }
      // An empty level list writes nothing, not even an empty packed record.
      level_.WriteTo(output, _repeated_level_codec);
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Stage != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Stage);
      }
      size += level_.CalculateSize(_repeated_level_codec);
      return size;
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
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
          // Both tag forms are accepted for field 2: 18 for a packed run of varints and 16 for a
          // single unpacked varint. AddEntriesFrom decodes either form and appends.
          case 18:
          case 16: {
            level_.AddEntriesFrom(input, _repeated_level_codec);
            break;
          }
        }
      }
    }

    #region Static Expression
    
    /// <summary>
    /// 18 is field 2 with wire type 2 (packed). Levels {1, 2, 300} encode as tag 18, length 4, then
    /// 1, 2 and the two-byte 300, for 6 bytes in total.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_level_codec
        = pb::FieldCodec.ForInt32(18);
    #endregion

  }
}
