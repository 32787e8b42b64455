/*
 * Wraps the first-charge state: a varint int32 total and a repeated list of nested
 * ChargeFirstProto offers, each of which nests its own day records. WriteTo writes the total
 * first, when it is non-zero, then one length-prefixed message per offer. CalculateSize walks the
 * same structure, so it sums the sizes of all three levels. MergeFrom appends offers to the
 * existing list.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// First-charge state: the total charged and, per bought offer, its buy time and taken days.
  /// </summary>
  public sealed class ChargeFirstsProto : ProtoMessage<ChargeFirstsProto>, pb::IMessage<ChargeFirstsProto> {
    private static readonly pb::MessageParser<ChargeFirstsProto> _parser = new pb::MessageParser<ChargeFirstsProto>(() => new ChargeFirstsProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChargeFirstsProto> Parser { get { return _parser; } }

    public const int RmbFieldNumber = 1;
    private int rmb_;
    /// <summary>充值总额</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Rmb {
      get { return rmb_; }
      set {
        rmb_ = value;
      }
    }

    public const int ProtoFieldNumber = 2;
    private static readonly pb::FieldCodec<ChargeFirstProto> _repeated_proto_codec
        = pb::FieldCodec.ForMessage(18, ChargeFirstProto.Parser);
    private readonly pbc::RepeatedField<ChargeFirstProto> proto_ = new pbc::RepeatedField<ChargeFirstProto>();
    /// <summary>已购买</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<ChargeFirstProto> Proto {
      // Read-only reference to the live list; callers add or clear offers in place.
      get { return proto_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Rmb != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Rmb);
      }
      proto_.WriteTo(output, _repeated_proto_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Rmb != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Rmb);
      }
      size += proto_.CalculateSize(_repeated_proto_codec);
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
            // A total of 0 is never written, so after a round trip it reads back as 0 either way.
            Rmb = input.ReadInt32();
            break;
          }
          case 18: {
            proto_.AddEntriesFrom(input, _repeated_proto_codec);
            break;
          }
        }
      }
    }
  }

}
