/*
 * Carries a signed 64-bit A and a 32-bit B through the protobuf wire format, and HeroProfileProto
 * nests it as its Power field. WriteTo and CalculateSize test the same conditions and count the
 * same bytes, so a length prefix taken from CalculateSize matches what WriteTo emits. The static
 * Parser builds a fresh instance and fills it through MergeFrom.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  #region Messages
  public sealed class BigIntProto : ProtoMessage<BigIntProto>, pb::IMessage<BigIntProto> {
    private static readonly pb::MessageParser<BigIntProto> _parser = new pb::MessageParser<BigIntProto>(() => new BigIntProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BigIntProto> Parser { get { return _parser; } }

    public const int AFieldNumber = 1;
    private long a_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long A {
      get { return a_; }
      set {
        a_ = value;
      }
    }

    public const int BFieldNumber = 2;
    private int b_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int B {
      get { return b_; }
      set {
        b_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is the proto3 default and is left off the wire, so an instance with A and B both zero
      // encodes to no bytes.
      if (A != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(A);
      }
      if (B != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(B);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (A != 0L) {
        // Example: A = 300 costs 1 tag byte plus the 2-byte varint 0xAC 0x02, 3 bytes in all; any
        // negative A costs 1 + 10.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(A);
      }
      if (B != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(B);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at end of input; a repeated tag overwrites the
      // earlier value, and any other tag is skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            A = input.ReadInt64();
            break;
          }
          case 16: {
            B = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
  #endregion

}
