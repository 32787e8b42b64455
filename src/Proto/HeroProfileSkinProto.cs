/*
 * Encodes and decodes two int32 values, Idx as field 1 and Id as field 2, in the protobuf wire
 * format. CalculateSize counts exactly the bytes WriteTo emits, and Parser creates an empty
 * instance that MergeFrom then fills.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {
  public sealed class HeroProfileSkinProto : ProtoMessage<HeroProfileSkinProto>, pb::IMessage<HeroProfileSkinProto> {
    private static readonly pb::MessageParser<HeroProfileSkinProto> _parser = new pb::MessageParser<HeroProfileSkinProto>(() => new HeroProfileSkinProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HeroProfileSkinProto> Parser { get { return _parser; } }

    public const int IdxFieldNumber = 1;
    private int idx_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Idx {
      get { return idx_; }
      set {
        idx_ = value;
      }
    }

    public const int IdFieldNumber = 2;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero values are left off the wire, so a field written as zero and a field never set decode
      // alike.
      if (Idx != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Idx);
      }
      if (Id != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Id);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Idx != 0) {
        // Example: Idx = 3 costs 1 tag byte plus 1 varint byte, 2 in all; Idx = 128 needs a 2-byte
        // varint, 3 in all; a negative Idx is sign-extended to ten varint bytes, 11 in all.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Idx);
      }
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Tags 8 and 16 are fields 1 and 2 with the varint wire type; a repeated tag keeps its last
      // value, and anything else, including these field numbers with another wire type, is
      // skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Idx = input.ReadInt32();
            break;
          }
          case 16: {
            Id = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
