/*
 * Carries one record of fourteen fields: nested messages for a hero profile, a master id and three
 * prizes, two repeated lists (defend records and courtier ids), several int64 times, a bool and
 * two int32 values. WriteTo emits fields in field-number order and skips any that hold the default
 * (null message, zero number, false). CalculateSize adds up exactly the same pieces, so a caller
 * can size a buffer first. MergeFrom reads tag by tag: a field seen twice keeps its last scalar
 * value, merges into an existing nested message, or appends to a list.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

public sealed class ConquerProto : ProtoMessage<ConquerProto>, pb::IMessage<ConquerProto>
{
  private static readonly pb::MessageParser<ConquerProto> _parser = new pb::MessageParser<ConquerProto>(() => new ConquerProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ConquerProto> Parser { get { return _parser; } }

  public ConquerProto() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public HeroProfileProto HeroProfile {
    get {return heroProfile_;}
    // The setter stores the reference as given, including null, and a null simply drops field 1
    // from the next write.
    set {
      heroProfile_ = value;
    }
  }

  /// <summary>Field number for the "heroProfile" field.</summary>
  public const int HeroProfileFieldNumber = 1;
  private HeroProfileProto heroProfile_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long ProtectEndTime {
    get {return protectEndTime_;}
    set {
      protectEndTime_ = value;
    }
  }

  /// <summary>Field number for the "protectEndTime" field.</summary>
  public const int ProtectEndTimeFieldNumber = 2;
  private long protectEndTime_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<ConquerRecordProto> Defends {
    get { return defends_; }
  }

  /// <summary>Field number for the "defends" field.</summary>
  public const int DefendsFieldNumber = 3;
  /// <summary>
  /// Each defend record is written as its own tag 26 (field 3, length-delimited), followed by the
  /// record's byte length and bytes. Lists of messages are not packed.
  /// </summary>
  private static readonly pb::FieldCodec<ConquerRecordProto> _repeated_defends_codec
      = pb::FieldCodec.ForMessage(26, global::Proto.ConquerRecordProto.Parser);
  private readonly pbc::RepeatedField<ConquerRecordProto> defends_ = new pbc::RepeatedField<ConquerRecordProto>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public HeroIDProto Master {
    get {return master_;}
    set {
      master_ = value;
    }
  }

  /// <summary>Field number for the "master" field.</summary>
  public const int MasterFieldNumber = 4;
  private HeroIDProto master_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<HeroIDProto> Courtier {
    get { return courtier_; }
  }

  /// <summary>Field number for the "courtier" field.</summary>
  public const int CourtierFieldNumber = 5;
  /// <summary>
  /// Tag 42 is field 5, length-delimited, and each courtier id is framed separately like the defend
  /// records.
  /// </summary>
  private static readonly pb::FieldCodec<HeroIDProto> _repeated_courtier_codec
      = pb::FieldCodec.ForMessage(42, HeroIDProto.Parser);
  private readonly pbc::RepeatedField<HeroIDProto> courtier_ = new pbc::RepeatedField<HeroIDProto>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PrizeProto HisPrize {
    get {return hisPrize_;}
    set {
      hisPrize_ = value;
    }
  }

  /// <summary>Field number for the "hisPrize" field.</summary>
  public const int HisPrizeFieldNumber = 6;
  private PrizeProto hisPrize_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PrizeProto Prize {
    get {return prize_;}
    set {
      prize_ = value;
    }
  }

  /// <summary>Field number for the "prize" field.</summary>
  public const int PrizeFieldNumber = 7;
  private PrizeProto prize_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public PrizeProto TodayPrize {
    get {return todayPrize_;}
    set {
      todayPrize_ = value;
    }
  }

  /// <summary>Field number for the "todayPrize" field.</summary>
  public const int TodayPrizeFieldNumber = 8;
  private PrizeProto todayPrize_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool PrizeStatus {
    get {return prizeStatus_;}
    set {
      prizeStatus_ = value;
    }
  }

  /// <summary>Field number for the "prizeStatus" field.</summary>
  public const int PrizeStatusFieldNumber = 9;
  private bool prizeStatus_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long PrizeStartTime {
    get {return prizeStartTime_;}
    set {
      prizeStartTime_ = value;
    }
  }

  /// <summary>Field number for the "prizeStartTime" field.</summary>
  public const int PrizeStartTimeFieldNumber = 10;
  private long prizeStartTime_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long PrizeEndTime {
    get {return prizeEndTime_;}
    set {
      prizeEndTime_ = value;
    }
  }

  /// <summary>Field number for the "prizeEndTime" field.</summary>
  public const int PrizeEndTimeFieldNumber = 11;
  private long prizeEndTime_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long LogoutTime {
    get {return logoutTime_;}
    set {
      logoutTime_ = value;
    }
  }

  /// <summary>Field number for the "logoutTime" field.</summary>
  public const int LogoutTimeFieldNumber = 12;
  private long logoutTime_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CardMonthPer {
    get {return cardMonthPer_;}
    set {
      cardMonthPer_ = value;
    }
  }

  /// <summary>Field number for the "cardMonthPer" field.</summary>
  public const int CardMonthPerFieldNumber = 13;
  private int cardMonthPer_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int GoddessBlessPer {
    get {return goddessBlessPer_;}
    set {
      goddessBlessPer_ = value;
    }
  }

  /// <summary>Field number for the "goddessBlessPer" field.</summary>
  public const int GoddessBlessPerFieldNumber = 14;
  private int goddessBlessPer_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // A null nested message is skipped entirely. A non-null one is written even if all its own
    // fields are default, which gives tag 10 followed by a zero length.
    if (heroProfile_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(HeroProfile);
    }
    if (ProtectEndTime != 0L) {
      output.WriteRawTag(16);
      output.WriteInt64(ProtectEndTime);
    }
    // Repeated fields are written in their field-number position between the other fields, and an
    // empty list adds no bytes at all.
    defends_.WriteTo(output, _repeated_defends_codec);
    if (master_ != null) {
      output.WriteRawTag(34);
      output.WriteMessage(Master);
    }
    courtier_.WriteTo(output, _repeated_courtier_codec);
    if (hisPrize_ != null) {
      output.WriteRawTag(50);
      output.WriteMessage(HisPrize);
    }
    if (prize_ != null) {
      output.WriteRawTag(58);
      output.WriteMessage(Prize);
    }
    if (todayPrize_ != null) {
      output.WriteRawTag(66);
      output.WriteMessage(TodayPrize);
    }
    // Only true is written. False is the default and is left out, so a reader's untouched field
    // already reads as false.
    if (PrizeStatus != false) {
      output.WriteRawTag(72);
      output.WriteBool(PrizeStatus);
    }
    if (PrizeStartTime != 0L) {
      output.WriteRawTag(80);
      output.WriteInt64(PrizeStartTime);
    }
    if (PrizeEndTime != 0L) {
      output.WriteRawTag(88);
      output.WriteInt64(PrizeEndTime);
    }
    if (LogoutTime != 0L) {
      output.WriteRawTag(96);
      output.WriteInt64(LogoutTime);
    }
    if (CardMonthPer != 0) {
      output.WriteRawTag(104);
      output.WriteInt32(CardMonthPer);
    }
    if (GoddessBlessPer != 0) {
      output.WriteRawTag(112);
      output.WriteInt32(GoddessBlessPer);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Every scalar or message term is 1 plus its payload size, because all fourteen tags (10 to
    // 112) are below 128 and fit in a single varint byte. A field number of 16 or higher would
    // need a two-byte tag, and this constant would no longer hold.
    int size = 0;
    if (heroProfile_ != null) {
      // ComputeMessageSize covers the nested message's length prefix plus its body, so the nested
      // type's own CalculateSize is part of this total.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(HeroProfile);
    }
    if (ProtectEndTime != 0L) {
      // For example, ProtectEndTime = 300 needs 9 bits and so a two-byte varint, giving 1 + 2 = 3
      // bytes. A negative int64 always takes 10 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(ProtectEndTime);
    }
    size += defends_.CalculateSize(_repeated_defends_codec);
    if (master_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Master);
    }
    size += courtier_.CalculateSize(_repeated_courtier_codec);
    if (hisPrize_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(HisPrize);
    }
    if (prize_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Prize);
    }
    if (todayPrize_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(TodayPrize);
    }
    if (PrizeStatus != false) {
      // A bool is always one varint byte, so true costs one tag byte plus one.
      size += 1 + 1;
    }
    if (PrizeStartTime != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(PrizeStartTime);
    }
    if (PrizeEndTime != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(PrizeEndTime);
    }
    if (LogoutTime != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(LogoutTime);
    }
    if (CardMonthPer != 0) {
      // Int32 values are varints too, and a negative CardMonthPer is sign-extended and costs 10
      // bytes rather than 5.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CardMonthPer);
    }
    if (GoddessBlessPer != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(GoddessBlessPer);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or at the end of the current nested message's
    // length limit, and that ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Tags this type does not recognize are skipped and not kept, so a round trip through
          // this type drops them. This includes known field numbers that arrive with an unexpected
          // wire type.
          input.SkipLastField();
          break;
        case 10: {
          // Later occurrences of field 1 merge into the same instance instead of replacing it. A
          // new instance is created only the first time the field is seen.
          if (heroProfile_ == null) {
            heroProfile_ = new HeroProfileProto();
          }
          input.ReadMessage(heroProfile_);
          break;
        }
        case 16: {
          // Scalars simply overwrite, so the last occurrence in the input wins.
          ProtectEndTime = input.ReadInt64();
          break;
        }
        case 26: {
          // Each tag 26 appends defend records, and the list is not cleared here, so merging into
          // an instance that already has entries adds to them.
          defends_.AddEntriesFrom(input, _repeated_defends_codec);
          break;
        }
        case 34: {
          if (master_ == null) {
            master_ = new HeroIDProto();
          }
          input.ReadMessage(master_);
          break;
        }
        case 42: {
          courtier_.AddEntriesFrom(input, _repeated_courtier_codec);
          break;
        }
        case 50: {
          if (hisPrize_ == null) {
            hisPrize_ = new PrizeProto();
          }
          input.ReadMessage(hisPrize_);
          break;
        }
        case 58: {
          if (prize_ == null) {
            prize_ = new PrizeProto();
          }
          input.ReadMessage(prize_);
          break;
        }
        case 66: {
          if (todayPrize_ == null) {
            todayPrize_ = new PrizeProto();
          }
          input.ReadMessage(todayPrize_);
          break;
        }
        case 72: {
          PrizeStatus = input.ReadBool();
          break;
        }
        case 80: {
          PrizeStartTime = input.ReadInt64();
          break;
        }
        case 88: {
          PrizeEndTime = input.ReadInt64();
          break;
        }
        case 96: {
          LogoutTime = input.ReadInt64();
          break;
        }
        case 104: {
          CardMonthPer = input.ReadInt32();
          break;
        }
        case 112: {
          GoddessBlessPer = input.ReadInt32();
          break;
        }
      }
    }
  }

}

}

#endregion
