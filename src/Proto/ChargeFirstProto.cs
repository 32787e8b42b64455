/*
 * Encodes one bought offer as a varint int32 id, a varint int64 buy time and a repeated list of
 * nested ChargeFirstRecordProto entries. The scalars are written only when non-zero. The list is
 * written as one tag-26 message per entry, in list order, and CalculateSize counts the same parts.
 * MergeFrom appends records, so each parse into the same instance makes PrizeRecord longer. This
 * type is in turn the element of ChargeFirstsProto's list.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One bought first-charge offer: its id, when it was bought and each day's prize record.
  /// </summary>
  public sealed class ChargeFirstProto : ProtoMessage<ChargeFirstProto>, pb::IMessage<ChargeFirstProto> {
    private static readonly pb::MessageParser<ChargeFirstProto> _parser = new pb::MessageParser<ChargeFirstProto>(() => new ChargeFirstProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChargeFirstProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>首充ID</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int TimeFieldNumber = 2;
    private long time_;
    /// <summary>购买时间</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    public const int PrizeRecordFieldNumber = 3;
    private static readonly pb::FieldCodec<ChargeFirstRecordProto> _repeated_prizeRecord_codec
        = pb::FieldCodec.ForMessage(26, ChargeFirstRecordProto.Parser);
    private readonly pbc::RepeatedField<ChargeFirstRecordProto> prizeRecord_ = new pbc::RepeatedField<ChargeFirstRecordProto>();
    /// <summary>领奖记录</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<ChargeFirstRecordProto> PrizeRecord {
      get { return prizeRecord_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Time != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(Time);
      }
      // Written last, after the scalars, in field-number order; an empty list adds no bytes.
      prizeRecord_.WriteTo(output, _repeated_prizeRecord_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Time != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Time);
      }
      // Each record adds one tag byte, its length prefix and its body. Two records each holding
      // Status true and ItemId 5 have 4-byte bodies, so they add 2 × (1 + 1 + 4) = 12.
      size += prizeRecord_.CalculateSize(_repeated_prizeRecord_codec);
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
            Time = input.ReadInt64();
            break;
          }
          case 26: {
            // Appends rather than replaces, so calling MergeFrom twice on one instance duplicates
            // records; parse into a fresh message to get a single copy.
            prizeRecord_.AddEntriesFrom(input, _repeated_prizeRecord_codec);
            break;
          }
        }
      }
    }
  }

}
