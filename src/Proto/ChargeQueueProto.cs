/*
 * Encodes the continuous-charge state as a varint bool, a repeated list of nested
 * ChargeQueueRecordProto entries and a varint int32 event id. WriteTo emits them in field-number
 * order, with the list between the two scalars, and skips the scalars at their defaults.
 * CalculateSize must apply the same conditions. MergeFrom accepts any order, appends list entries
 * and skips unknown tags.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// Continuous-charge state: whether the free prize was taken, the charge record per tier, and the event id.
  /// </summary>
  public sealed class ChargeQueueProto : ProtoMessage<ChargeQueueProto>, pb::IMessage<ChargeQueueProto> {
    private static readonly pb::MessageParser<ChargeQueueProto> _parser = new pb::MessageParser<ChargeQueueProto>(() => new ChargeQueueProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChargeQueueProto> Parser { get { return _parser; } }

    public const int FreePrizeStatusFieldNumber = 1;
    private bool freePrizeStatus_;
    /// <summary>免费奖励领取状态</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool FreePrizeStatus {
      get { return freePrizeStatus_; }
      set {
        freePrizeStatus_ = value;
      }
    }

    public const int ChargeFieldNumber = 2;
    private static readonly pb::FieldCodec<ChargeQueueRecordProto> _repeated_charge_codec
        = pb::FieldCodec.ForMessage(18, ChargeQueueRecordProto.Parser);
    private readonly pbc::RepeatedField<ChargeQueueRecordProto> charge_ = new pbc::RepeatedField<ChargeQueueRecordProto>();
    /// <summary>充值记录</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<ChargeQueueRecordProto> Charge {
      get { return charge_; }
    }

    public const int IdFieldNumber = 3;
    private int id_;
    /// <summary>活动ID</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (FreePrizeStatus != false) {
        output.WriteRawTag(8);
        output.WriteBool(FreePrizeStatus);
      }
      // Placed between fields 1 and 3 to keep field-number order. MergeFrom does not depend on
      // that order, since it switches on each tag.
      charge_.WriteTo(output, _repeated_charge_codec);
      if (Id != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Id);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (FreePrizeStatus != false) {
        // Fixed two bytes, tag plus a one-byte bool, counted only when true.
        size += 1 + 1;
      }
      size += charge_.CalculateSize(_repeated_charge_codec);
      if (Id != 0) {
        // Id 200 is at least 128, so it needs two varint bytes; with the tag it adds 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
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
            FreePrizeStatus = input.ReadBool();
            break;
          }
          case 18: {
            charge_.AddEntriesFrom(input, _repeated_charge_codec);
            break;
          }
          case 24: {
            // Tag 24 is field 3 as a varint (3<<3|0).
            Id = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

}
