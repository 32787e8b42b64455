/*
 * Holds the month-card state as two repeated fields: nested CardMonthBuyTimeProto entries and a
 * list of bools. WriteTo and CalculateSize hand both lists to RepeatedField with static codecs.
 * MergeFrom appends to the existing lists, so parsing into a message that already holds entries
 * adds to them instead of replacing them. Both lists are read-only references that callers change
 * in place.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// Month-card state: the bought cards with their expiry times, and today's prize flag per
  /// card type (index 0 is type 1).
  /// </summary>
  public sealed class CardMonthServerProto : ProtoMessage<CardMonthServerProto>, pb::IMessage<CardMonthServerProto> {
    private static readonly pb::MessageParser<CardMonthServerProto> _parser = new pb::MessageParser<CardMonthServerProto>(() => new CardMonthServerProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CardMonthServerProto> Parser { get { return _parser; } }

    public const int BuyTimesFieldNumber = 1;
    private static readonly pb::FieldCodec<CardMonthBuyTimeProto> _repeated_buyTimes_codec
        = pb::FieldCodec.ForMessage(10, CardMonthBuyTimeProto.Parser);
    private readonly pbc::RepeatedField<CardMonthBuyTimeProto> buyTimes_ = new pbc::RepeatedField<CardMonthBuyTimeProto>();
    /// <summary>已购月卡</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<CardMonthBuyTimeProto> BuyTimes {
      get { return buyTimes_; }
    }

    public const int TodayPrizeStatusFieldNumber = 2;
    private static readonly pb::FieldCodec<bool> _repeated_todayPrizeStatus_codec
        = pb::FieldCodec.ForBool(18);
    private readonly pbc::RepeatedField<bool> todayPrizeStatus_ = new pbc::RepeatedField<bool>();
    /// <summary>今日奖励领取状态</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<bool> TodayPrizeStatus {
      get { return todayPrizeStatus_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      buyTimes_.WriteTo(output, _repeated_buyTimes_codec);
      // Empty lists write nothing, so a state with no cards and no flags serialises to zero bytes.
      todayPrizeStatus_.WriteTo(output, _repeated_todayPrizeStatus_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += buyTimes_.CalculateSize(_repeated_buyTimes_codec);
      size += todayPrizeStatus_.CalculateSize(_repeated_todayPrizeStatus_codec);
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
          case 10: {
            buyTimes_.AddEntriesFrom(input, _repeated_buyTimes_codec);
            break;
          }
          // Accepts both the packed form (18) and single unpacked bools (16, field 2 as a varint).
          case 18:
          case 16: {
            todayPrizeStatus_.AddEntriesFrom(input, _repeated_todayPrizeStatus_codec);
            break;
          }
        }
      }
    }
  }

}
