/*
 * Reads and writes one arena fight record in the protobuf wire format. WriteTo emits, in
 * field-number order, only the fields that differ from their default: the opponent and power as
 * nested length-prefixed messages and the two scores as varint int32s. CalculateSize must count
 * exactly the bytes WriteTo writes. MergeFrom reads tags until the stream ends, takes fields in
 * any order and skips tags it does not know.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One arena fight record: the opponent, their power, and the score after and before the fight.
  /// </summary>
  public sealed class ArenaRecordProto : ProtoMessage<ArenaRecordProto>, pb::IMessage<ArenaRecordProto> {
    /// <summary>
    /// Shared parser whose factory builds an empty record for MergeFrom to fill.
    /// </summary>
    private static readonly pb::MessageParser<ArenaRecordProto> _parser = new pb::MessageParser<ArenaRecordProto>(() => new ArenaRecordProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ArenaRecordProto> Parser { get { return _parser; } }

    public const int TargetFieldNumber = 1;
    private HeroProfileProto target_;
    /// <summary>对手</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HeroProfileProto Target {
      get { return target_; }
      set {
        // No null check here, unlike the ByteString setters in this document: null is allowed and
        // means no opponent, so WriteTo leaves field 1 out.
        target_ = value;
      }
    }

    public const int PowerFieldNumber = 2;
    private BigIntProto power_;
    /// <summary>对手战力</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BigIntProto Power {
      get { return power_; }
      set {
        power_ = value;
      }
    }

    public const int ScoreFieldNumber = 3;
    private int score_;
    /// <summary>积分</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Score {
      get { return score_; }
      set {
        score_ = value;
      }
    }

    public const int OldScoreFieldNumber = 4;
    private int oldScore_;
    /// <summary>原积分</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int OldScore {
      get { return oldScore_; }
      set {
        oldScore_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (target_ != null) {
        // Tag 10 is field 1 shifted left three bits, or'd with wire type 2 (length-delimited):
        // 1<<3|2 = 10.
        output.WriteRawTag(10);
        output.WriteMessage(Target);
      }
      if (power_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Power);
      }
      // A score of 0 is never written, so a reader gets the same 0 whether the field was zero or
      // absent.
      if (Score != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Score);
      }
      if (OldScore != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(OldScore);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (target_ != null) {
        // One byte for the tag plus the nested message's length prefix and body; the tag fits in
        // one byte because field numbers below 16 make single-byte varints.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Target);
      }
      if (power_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Power);
      }
      if (Score != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
      }
      if (OldScore != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(OldScore);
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
          case 10: {
            // If field 1 appears more than once, later copies merge into the existing opponent
            // rather than replacing it, as the protobuf rules require for message fields.
            if (target_ == null) {
              target_ = new HeroProfileProto();
            }
            input.ReadMessage(target_);
            break;
          }
          case 18: {
            if (power_ == null) {
              power_ = new BigIntProto();
            }
            input.ReadMessage(power_);
            break;
          }
          case 24: {
            // Tag 24 is field 3 as a varint (3<<3|0); if the field repeats, the last value read
            // wins.
            Score = input.ReadInt32();
            break;
          }
          case 32: {
            OldScore = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

}
