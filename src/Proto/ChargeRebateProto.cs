/*
 * Carries an int id, an int amount, a bool flag and a byte string, and encodes them in the
 * protobuf wire format. Each field is written only when it differs from its default (0, false or
 * empty). Tags 8, 16, 24 and 34 are field numbers 1 to 4 shifted left by three, plus the wire
 * type. CalculateSize mirrors the same conditions, so its count matches what WriteTo emits.
 * MergeFrom keeps the last value seen for each field.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One accumulative charge rebate event: its id, the amount charged, the free prize's and the tiers' taken flags.
  /// </summary>
  public sealed class ChargeRebateProto : ProtoMessage<ChargeRebateProto>, pb::IMessage<ChargeRebateProto> {
    private static readonly pb::MessageParser<ChargeRebateProto> _parser = new pb::MessageParser<ChargeRebateProto>(() => new ChargeRebateProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChargeRebateProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>活动ID</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int RmbFieldNumber = 2;
    /// <summary>
    /// Negative values are accepted, but they encode as ten-byte varints because an Int32 is
    /// sign-extended to 64 bits.
    /// </summary>
    private int rmb_;
    /// <summary>累计充值</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Rmb {
      get { return rmb_; }
      set {
        rmb_ = value;
      }
    }

    public const int FreePrizeStatusFieldNumber = 3;
    private bool freePrizeStatus_;
    /// <summary>免费奖励领取状态</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool FreePrizeStatus {
      get { return freePrizeStatus_; }
      set {
        freePrizeStatus_ = value;
      }
    }

    public const int PrizeStatusFieldNumber = 4;
    /// <summary>
    /// Never null: it starts empty and the setter guards against null.
    /// </summary>
    private pb::ByteString prizeStatus_ = pb::ByteString.Empty;
    /// <summary>档位领奖状态</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString PrizeStatus {
      get { return prizeStatus_; }
      set {
        prizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is not written, so an id of 0 reads back the same as an absent one.
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Rmb != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Rmb);
      }
      // False is not written; only true goes out, as tag 24 followed by one byte.
      if (FreePrizeStatus != false) {
        output.WriteRawTag(24);
        output.WriteBool(FreePrizeStatus);
      }
      if (PrizeStatus.Length != 0) {
        output.WriteRawTag(34);
        output.WriteBytes(PrizeStatus);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // One tag byte plus the varint size, e.g. Id 300 needs two varint bytes, giving 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Rmb != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Rmb);
      }
      if (FreePrizeStatus != false) {
        // One tag byte plus one byte for the bool, matching what WriteTo emits.
        size += 1 + 1;
      }
      if (PrizeStatus.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(PrizeStatus);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Fields may arrive in any order or more than once, and for these scalars the last one read
      // wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and discarded, so they are lost if the message is
            // written again.
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            Rmb = input.ReadInt32();
            break;
          }
          case 24: {
            FreePrizeStatus = input.ReadBool();
            break;
          }
          case 34: {
            PrizeStatus = input.ReadBytes();
            break;
          }
        }
      }
    }
  }

}
