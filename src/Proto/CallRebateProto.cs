/*
 * Encodes one rebate event as two varint int32 fields, the event id and the call count, plus a
 * length-prefixed byte string of prize bits. Fields are written in number order, each only when it
 * is non-default, and CalculateSize counts the same fields under the same conditions. MergeFrom
 * fills them from any tag order. Its byte-string assignment goes through a setter that rejects
 * null, so PrizeStatus never holds null.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One call-rebate event: its id, the calls made and the taken prizes as a bit set.
  /// </summary>
  public sealed class CallRebateProto : ProtoMessage<CallRebateProto>, pb::IMessage<CallRebateProto> {
    private static readonly pb::MessageParser<CallRebateProto> _parser = new pb::MessageParser<CallRebateProto>(() => new CallRebateProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CallRebateProto> Parser { get { return _parser; } }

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

    public const int CallCountFieldNumber = 2;
    private int callCount_;
    /// <summary>召唤次数</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CallCount {
      get { return callCount_; }
      set {
        callCount_ = value;
      }
    }

    public const int PrizeStatusFieldNumber = 3;
    private pb::ByteString prizeStatus_ = pb::ByteString.Empty;
    /// <summary>领奖状态</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString PrizeStatus {
      get { return prizeStatus_; }
      set {
        // Throws on null, so callers and MergeFrom can only store a real ByteString here.
        prizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (CallCount != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(CallCount);
      }
      if (PrizeStatus.Length != 0) {
        // Tag 26 is field 3 with wire type 2: 3<<3|2.
        output.WriteRawTag(26);
        output.WriteBytes(PrizeStatus);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (CallCount != 0) {
        // A CallCount of 0 adds nothing here and writes nothing in WriteTo. Both must skip the
        // same fields, because when this message is nested, its length prefix comes from this sum.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CallCount);
      }
      if (PrizeStatus.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(PrizeStatus);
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
            CallCount = input.ReadInt32();
            break;
          }
          case 26: {
            // Replaces the whole status instead of merging bytes, so the last occurrence wins.
            PrizeStatus = input.ReadBytes();
            break;
          }
        }
      }
    }
  }

}
