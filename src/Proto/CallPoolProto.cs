/*
 * Encodes one pool entry as two varint int32 fields, item id and count, each written only when it
 * is non-zero. MergeFrom reads the fields in whatever order they arrive and skips any tag it does
 * not know. After a round trip, a zero count cannot be told apart from a missing one.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One entry of a call group's pool: the item id and how many of it.
  /// </summary>
  public sealed class CallPoolProto : ProtoMessage<CallPoolProto>, pb::IMessage<CallPoolProto> {
    private static readonly pb::MessageParser<CallPoolProto> _parser = new pb::MessageParser<CallPoolProto>(() => new CallPoolProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CallPoolProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>道具ID</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int CountFieldNumber = 2;
    private int count_;
    /// <summary>数量</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        // Tag 8 is field 1 with wire type 0 (varint): 1<<3|0.
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Count != 0) {
        // Tag 16 is field 2 as a varint: 2<<3|0.
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // ComputeInt32Size gives the varint length: Id 300 takes 2 bytes, so with the tag the
        // field costs 3. A negative int32 is sign-extended and takes 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are read past and dropped, not kept, so re-serialising loses them.
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            Count = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

}
