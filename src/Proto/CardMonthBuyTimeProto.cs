/*
 * Encodes one bought card as a varint int32 id and a varint int64 expiry time, each left out when
 * zero. It is the element type of CardMonthServerProto's BuyTimes list, which writes each entry as
 * a nested, length-prefixed message.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One bought month card: its CardMonthDB id and the time it expires.
  /// </summary>
  public sealed class CardMonthBuyTimeProto : ProtoMessage<CardMonthBuyTimeProto>, pb::IMessage<CardMonthBuyTimeProto> {
    private static readonly pb::MessageParser<CardMonthBuyTimeProto> _parser = new pb::MessageParser<CardMonthBuyTimeProto>(() => new CardMonthBuyTimeProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CardMonthBuyTimeProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>月卡ID</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int ExpireTimeFieldNumber = 2;
    /// <summary>
    /// A 64-bit value; zero counts as unset and is never written.
    /// </summary>
    private long expireTime_;
    /// <summary>过期时间</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ExpireTime {
      get { return expireTime_; }
      set {
        expireTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (ExpireTime != 0L) {
        output.WriteRawTag(16);
        // Tag 16 is field 2 as a varint. WriteInt64 uses no zigzag encoding, so a negative time
        // would take ten bytes.
        output.WriteInt64(ExpireTime);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (ExpireTime != 0L) {
        // Must match WriteTo: 1,000,000 lies between 2^14 and 2^21, so it takes 3 varint bytes,
        // plus 1 for the tag.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ExpireTime);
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
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            ExpireTime = input.ReadInt64();
            break;
          }
        }
      }
    }
  }

}
