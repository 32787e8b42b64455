/*
 * Holds one summon history entry made of four scalar numbers, and encodes, sizes and decodes it in
 * protobuf wire format. Its bytes are nested inside PetCallProto's Record list, whose codec
 * length-prefixes each entry and uses Parser to rebuild it. WriteTo and CalculateSize both skip
 * any field equal to zero. MergeFrom reads tags until it gets 0 and overwrites each field it
 * finds.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class PetCallRecordProto : ProtoMessage<PetCallRecordProto>, pb::IMessage<PetCallRecordProto> {
    /// <summary>
    /// The factory supplies an empty instance for the outer message's record codec to merge each
    /// nested entry into.
    /// </summary>
    private static readonly pb::MessageParser<PetCallRecordProto> _parser = new pb::MessageParser<PetCallRecordProto>(() => new PetCallRecordProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PetCallRecordProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PetCallRecordProto> Parser { get { return _parser; } }

    public const int TypeFieldNumber = 1;
    private int type_;
    /// <summary>
    ///1 玩家自己召唤 2 其他玩家召唤
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public const int IdFieldNumber = 2;
    private int id_;
    /// <summary>
    ///召唤的宠物 id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int CountFieldNumber = 3;
    private int count_;
    /// <summary>
    ///召唤数量
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    public const int TimeFieldNumber = 4;
    private long time_;
    /// <summary>
    ///召唤时间
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // For varints the tags are (field number << 3) | 0, giving 8, 16, 24 and 32 for fields 1 to
      // 4. Each tag fits in one byte because every field number is below 16.
      if (Type != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Type);
      }
      if (Id != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Id);
      }
      if (Count != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Count);
      }
      // Time is a 64-bit field and is written with WriteInt64; a zero time is left out and reads
      // back as 0.
      if (Time != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(Time);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      if (Time != 0L) {
        // For example, Time 1,000,000 needs 3 varint bytes (21 bits at 7 bits per byte) plus 1 tag
        // byte, 4 bytes in all.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Time);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or at the end of the current length limit, which
      // is how a nested entry stops at its own boundary.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Fields this type does not know are skipped, so the entry still parses when the input
          // carries extra fields.
          default:
            input.SkipLastField();
            break;
          case 8: {
            Type = input.ReadInt32();
            break;
          }
          case 16: {
            Id = input.ReadInt32();
            break;
          }
          case 24: {
            Count = input.ReadInt32();
            break;
          }
          case 32: {
            Time = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
