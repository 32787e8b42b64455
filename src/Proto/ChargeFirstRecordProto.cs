/*
 * Encodes one day's record as a varint bool and a varint int32 item id, each left out when false
 * or zero. It is the element type of ChargeFirstProto's PrizeRecord list, where each instance is
 * written as a nested, length-prefixed message.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One day of a first-charge offer: whether it was taken and the item chosen.
  /// </summary>
  public sealed class ChargeFirstRecordProto : ProtoMessage<ChargeFirstRecordProto>, pb::IMessage<ChargeFirstRecordProto> {
    private static readonly pb::MessageParser<ChargeFirstRecordProto> _parser = new pb::MessageParser<ChargeFirstRecordProto>(() => new ChargeFirstRecordProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChargeFirstRecordProto> Parser { get { return _parser; } }

    public const int StatusFieldNumber = 1;
    private bool status_;
    /// <summary>是否已领取</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Status {
      get { return status_; }
      set {
        status_ = value;
      }
    }

    public const int ItemIdFieldNumber = 2;
    private int itemId_;
    /// <summary>选择的道具</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ItemId {
      get { return itemId_; }
      set {
        itemId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Only true is written; false is the default and costs no bytes.
      if (Status != false) {
        output.WriteRawTag(8);
        output.WriteBool(Status);
      }
      if (ItemId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ItemId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Status != false) {
        // Fixed cost of one tag byte plus one value byte, since a bool varint is always a single
        // byte.
        size += 1 + 1;
      }
      if (ItemId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ItemId);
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
            // Tag 8 is field 1 as a varint; a later occurrence overwrites the earlier one.
            Status = input.ReadBool();
            break;
          }
          case 16: {
            // Tag 16 is field 2 as a varint; an ItemId of 0 reads back the same as a missing one.
            ItemId = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

}
