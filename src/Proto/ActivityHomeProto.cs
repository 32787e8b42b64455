/*
 * Defines protobuf messages for activity entrance icons, equipment state, exchanges and festival
 * sign-ins and tasks, each reading and writing the protobuf wire format through matched tag
 * numbers. Every type pairs three methods: WriteTo emits each non-default field as a tag and its
 * value, CalculateSize adds up the same bytes without writing, and MergeFrom reads tags in a loop,
 * overwriting scalars and appending to lists. The methods must agree on tags and skip conditions,
 * because nested messages are length-prefixed with CalculateSize's result. List messages reach
 * their entry types through static codecs built on each entry type's shared Parser.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

#region Messages
/// <summary>
/// One entrance icon: a group number plus four strings under field numbers 1 and 4 to 7, so the
/// tags jump from 8 straight to 34 with no field 2 or 3 here.
/// </summary>
public sealed class EntranceIconProto : ProtoMessage<EntranceIconProto>, pb::IMessage<EntranceIconProto>
{
  /// <summary>
  /// Shared parser whose factory makes an empty EntranceIconProto for each parse, which the parse
  /// then fills through MergeFrom.
  /// </summary>
  private static readonly pb::MessageParser<EntranceIconProto> _parser = new pb::MessageParser<EntranceIconProto>(() => new EntranceIconProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<EntranceIconProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "group" field.</summary>
  public const int GroupFieldNumber = 1;
  private int group_;
  /// <summary>
  /// 分组
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Group {
    get { return group_; }
    set {
      group_ = value;
    }
  }

  /// <summary>Field number for the "iconTxt" field.</summary>
  public const int IconTxtFieldNumber = 4;
  /// <summary>
  /// Starts as "" rather than null and the setter rejects null, so WriteTo and CalculateSize can
  /// read Length without a null check; the other string fields follow the same rule.
  /// </summary>
  private string iconTxt_ = "";
  /// <summary>
  /// 图标文字
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string IconTxt {
    get { return iconTxt_; }
    set {
      iconTxt_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "iconRes" field.</summary>
  public const int IconResFieldNumber = 5;
  private string iconRes_ = "";
  /// <summary>
  /// 图标资源
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string IconRes {
    get { return iconRes_; }
    set {
      iconRes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "adName" field.</summary>
  public const int AdNameFieldNumber = 6;
  private string adName_ = "";
  /// <summary>
  /// 广告名称
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string AdName {
    get { return adName_; }
    set {
      adName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "adRes" field.</summary>
  public const int AdResFieldNumber = 7;
  private string adRes_ = "";
  /// <summary>
  /// 广告资源
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public string AdRes {
    get { return adRes_; }
    set {
      adRes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>
  /// Writes fields in ascending field-number order, each only when it differs from its default, so
  /// an all-default message writes zero bytes.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Zero is the proto3 default and is left off the wire; a reader that never sees tag 8 keeps
    // Group at 0, so the round trip still gives the same value.
    if (Group != 0) {
      // Tag 8 is (1 << 3) | 0: field 1 with wire type 0, a varint.
      output.WriteRawTag(8);
      output.WriteInt32(Group);
    }
    if (IconTxt.Length != 0) {
      // Tag 34 is (4 << 3) | 2: field 4, length-delimited; 42, 50 and 58 below apply the same
      // formula to fields 5, 6 and 7.
      output.WriteRawTag(34);
      output.WriteString(IconTxt);
    }
    if (IconRes.Length != 0) {
      output.WriteRawTag(42);
      output.WriteString(IconRes);
    }
    if (AdName.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(AdName);
    }
    if (AdRes.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(AdRes);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // Each term is one tag byte (every tag in these types is below 128, so it fits in one varint
    // byte) plus the value's encoded size; for example Group = 300 adds 1 + 2 = 3 and a 5-byte
    // UTF-8 IconTxt adds 1 + (1 + 5) = 7.
    int size = 0;
    if (Group != 0) {
      // A negative Group costs 1 + 10 bytes, because int32 negatives are sign-extended to 64-bit
      // varints.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Group);
    }
    if (IconTxt.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(IconTxt);
    }
    if (IconRes.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(IconRes);
    }
    if (AdName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(AdName);
    }
    if (AdRes.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(AdRes);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the enclosing length-limited message, which
    // ends the loop.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        // Unknown tags, such as fields this type does not declare, are skipped instead of failing
        // the parse; their values are dropped, so writing this message back out leaves them out.
        default:
          input.SkipLastField();
          break;
        case 8: {
          // A repeated tag overwrites the earlier value, so the last one wins; merging into a
          // filled message replaces only the fields present in the input.
          Group = input.ReadInt32();
          break;
        }
        case 34: {
          IconTxt = input.ReadString();
          break;
        }
        case 42: {
          IconRes = input.ReadString();
          break;
        }
        case 50: {
          AdName = input.ReadString();
          break;
        }
        case 58: {
          AdRes = input.ReadString();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Equipment state: a list of item ids, a list of ItemProto entries, six int counters and a list of
/// EquipTargetProto, with the lists handled through static codecs.
/// </summary>
public sealed class EquipsProto : ProtoMessage<EquipsProto>, pb::IMessage<EquipsProto>
{
  private static readonly pb::MessageParser<EquipsProto> _parser = new pb::MessageParser<EquipsProto>(() => new EquipsProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<EquipsProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "idx" field.</summary>
  public const int IdxFieldNumber = 1;
  /// <summary>
  /// Codec tag 10 is (1 &lt;&lt; 3) | 2, so Idx is written packed as one length-delimited block;
  /// ids [1, 300] become tag 10, length 3, then the bytes 01 AC 02.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_idx_codec
      = pb::FieldCodec.ForInt32(10);
  /// <summary>
  /// Read-only reference with no setter: callers change the list in place, and MergeFrom only ever
  /// appends to it.
  /// </summary>
  private readonly pbc::RepeatedField<int> idx_ = new pbc::RepeatedField<int>();
  /// <summary>
  /// 背包,穿戴装备道具ID
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Idx {
    get { return idx_; }
  }

  /// <summary>Field number for the "equip" field.</summary>
  public const int EquipFieldNumber = 2;
  /// <summary>
  /// Each ItemProto is written as its own tag-18 record with a length prefix, so n items make n
  /// records, and ItemProto.Parser reads each one back.
  /// </summary>
  private static readonly pb::FieldCodec<global::Proto.ItemProto> _repeated_equip_codec
      = pb::FieldCodec.ForMessage(18, global::Proto.ItemProto.Parser);
  private readonly pbc::RepeatedField<global::Proto.ItemProto> equip_ = new pbc::RepeatedField<global::Proto.ItemProto>();
  /// <summary>
  /// 已加工装备信息
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::Proto.ItemProto> Equip {
    get { return equip_; }
  }

  /// <summary>Field number for the "fjLevel" field.</summary>
  public const int FjLevelFieldNumber = 3;
  private int fjLevel_;
  /// <summary>
  /// 装备增幅等级
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int FjLevel {
    get { return fjLevel_; }
    set {
      fjLevel_ = value;
    }
  }

  /// <summary>Field number for the "fjExp" field.</summary>
  public const int FjExpFieldNumber = 4;
  private int fjExp_;
  /// <summary>
  /// 装备增幅经验
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int FjExp {
    get { return fjExp_; }
    set {
      fjExp_ = value;
    }
  }

  /// <summary>Field number for the "washFreeCount" field.</summary>
  public const int WashFreeCountFieldNumber = 5;
  private int washFreeCount_;
  /// <summary>
  /// 装备免费洗练次数
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int WashFreeCount {
    get { return washFreeCount_; }
    set {
      washFreeCount_ = value;
    }
  }

  /// <summary>Field number for the "suitOwnedCount" field.</summary>
  public const int SuitOwnedCountFieldNumber = 6;
  private int suitOwnedCount_;
  /// <summary>
  /// 套装拥有数(已穿戴)
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SuitOwnedCount {
    get { return suitOwnedCount_; }
    set {
      suitOwnedCount_ = value;
    }
  }

  /// <summary>Field number for the "qhTotalLevelId" field.</summary>
  public const int QhTotalLevelIdFieldNumber = 7;
  private int qhTotalLevelId_;
  /// <summary>
  /// 套装强化总等级(色球ID)
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int QhTotalLevelId {
    get { return qhTotalLevelId_; }
    set {
      qhTotalLevelId_ = value;
    }
  }

  /// <summary>Field number for the "washTotalStarId" field.</summary>
  public const int WashTotalStarIdFieldNumber = 8;
  private int washTotalStarId_;
  /// <summary>
  /// 套装隐藏星级总值(色球ID)
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int WashTotalStarId {
    get { return washTotalStarId_; }
    set {
      washTotalStarId_ = value;
    }
  }

  /// <summary>Field number for the "targets" field.</summary>
  public const int TargetsFieldNumber = 9;
  private static readonly pb::FieldCodec<global::Proto.EquipTargetProto> _repeated_targets_codec
      = pb::FieldCodec.ForMessage(74, global::Proto.EquipTargetProto.Parser);
  private readonly pbc::RepeatedField<global::Proto.EquipTargetProto> targets_ = new pbc::RepeatedField<global::Proto.EquipTargetProto>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::Proto.EquipTargetProto> Targets {
    get { return targets_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // RepeatedField.WriteTo writes nothing for an empty list, matching the skip-on-default rule
    // used for the scalars.
    idx_.WriteTo(output, _repeated_idx_codec);
    equip_.WriteTo(output, _repeated_equip_codec);
    if (FjLevel != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(FjLevel);
    }
    if (FjExp != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(FjExp);
    }
    if (WashFreeCount != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(WashFreeCount);
    }
    if (SuitOwnedCount != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(SuitOwnedCount);
    }
    // QhTotalLevelId and WashTotalStarId are plain ints on the wire like the other counters;
    // nothing in this class checks their values.
    if (QhTotalLevelId != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(QhTotalLevelId);
    }
    if (WashTotalStarId != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(WashTotalStarId);
    }
    // Targets, field 9, comes after the scalars to keep field-number order; reading does not
    // depend on that order, because MergeFrom dispatches on each tag.
    targets_.WriteTo(output, _repeated_targets_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // Uses the same codec as WriteTo, so for the packed Idx it counts one tag, one length varint
    // and the packed payload, and it adds 0 when the list is empty.
    size += idx_.CalculateSize(_repeated_idx_codec);
    size += equip_.CalculateSize(_repeated_equip_codec);
    if (FjLevel != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(FjLevel);
    }
    if (FjExp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(FjExp);
    }
    if (WashFreeCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(WashFreeCount);
    }
    if (SuitOwnedCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SuitOwnedCount);
    }
    if (QhTotalLevelId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(QhTotalLevelId);
    }
    if (WashTotalStarId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(WashTotalStarId);
    }
    // Each target adds a one-byte tag, a length varint and the entry's own CalculateSize result.
    size += targets_.CalculateSize(_repeated_targets_codec);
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
        // Both wire forms of field 1 are accepted: tag 8 carries one unpacked varint and tag 10 a
        // packed block, and AddEntriesFrom appends either way.
        case 8:
        case 10: {
          // Because entries are appended, merging two inputs into one message concatenates their
          // id lists instead of replacing the first.
          idx_.AddEntriesFrom(input, _repeated_idx_codec);
          break;
        }
        case 18: {
          // Adds one ItemProto for each tag-18 record; existing entries are kept.
          equip_.AddEntriesFrom(input, _repeated_equip_codec);
          break;
        }
        case 24: {
          FjLevel = input.ReadInt32();
          break;
        }
        case 32: {
          FjExp = input.ReadInt32();
          break;
        }
        case 40: {
          WashFreeCount = input.ReadInt32();
          break;
        }
        case 48: {
          SuitOwnedCount = input.ReadInt32();
          break;
        }
        case 56: {
          QhTotalLevelId = input.ReadInt32();
          break;
        }
        case 64: {
          WashTotalStarId = input.ReadInt32();
          break;
        }
        case 74: {
          // Tag 74 is (9 << 3) | 2; each record adds one EquipTargetProto parsed by that type's
          // own MergeFrom.
          targets_.AddEntriesFrom(input, _repeated_targets_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Pairs a group number with a raw byte string, Status; this class passes those bytes through
/// without reading any of them.
/// </summary>
public sealed class EquipTargetProto : ProtoMessage<EquipTargetProto>, pb::IMessage<EquipTargetProto>
{
  private static readonly pb::MessageParser<EquipTargetProto> _parser = new pb::MessageParser<EquipTargetProto>(() => new EquipTargetProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<EquipTargetProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "group" field.</summary>
  public const int GroupFieldNumber = 1;
  private int group_;
  /// <summary>
  /// 分组
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Group {
    get { return group_; }
    set {
      group_ = value;
    }
  }

  /// <summary>Field number for the "status" field.</summary>
  public const int StatusFieldNumber = 2;
  /// <summary>
  /// Starts as ByteString.Empty and the setter rejects null, so Status.Length can always be read.
  /// </summary>
  private pb::ByteString status_ = pb::ByteString.Empty;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString Status {
    get { return status_; }
    set {
      status_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Group != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Group);
    }
    if (Status.Length != 0) {
      // Tag 18 is (2 << 3) | 2: field 2 as length-delimited bytes.
      output.WriteRawTag(18);
      output.WriteBytes(Status);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Group != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Group);
    }
    if (Status.Length != 0) {
      // ComputeBytesSize counts the length varint plus the bytes, so a 3-byte Status adds 1 + (1 +
      // 3) = 5.
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(Status);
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
          Group = input.ReadInt32();
          break;
        }
        case 18: {
          // A later tag-18 record replaces Status as a whole; its bytes are not merged with the
          // earlier ones.
          Status = input.ReadBytes();
          break;
        }
      }
    }
  }

}

/// <summary>
/// 每日兑换任务
/// </summary>
public sealed class ExchangesProto : ProtoMessage<ExchangesProto>, pb::IMessage<ExchangesProto>
{
  /// <summary>
  /// Wrapper whose only field is a list of ExchangeProto entries.
  /// </summary>
  private static readonly pb::MessageParser<ExchangesProto> _parser = new pb::MessageParser<ExchangesProto>(() => new ExchangesProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ExchangesProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "exchange" field.</summary>
  public const int ExchangeFieldNumber = 1;
  /// <summary>
  /// Each ExchangeProto is written under tag 10, (1 &lt;&lt; 3) | 2, as a length-prefixed nested
  /// message.
  /// </summary>
  private static readonly pb::FieldCodec<global::Proto.ExchangeProto> _repeated_exchange_codec
      = pb::FieldCodec.ForMessage(10, global::Proto.ExchangeProto.Parser);
  private readonly pbc::RepeatedField<global::Proto.ExchangeProto> exchange_ = new pbc::RepeatedField<global::Proto.ExchangeProto>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::Proto.ExchangeProto> Exchange {
    get { return exchange_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    exchange_.WriteTo(output, _repeated_exchange_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    size += exchange_.CalculateSize(_repeated_exchange_codec);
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
          // Appends, so parsing into an existing ExchangesProto adds entries after the ones
          // already there.
          exchange_.AddEntriesFrom(input, _repeated_exchange_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
/// One exchange entry: an Id and a packed list of counts under field 2.
/// </summary>
public sealed class ExchangeProto : ProtoMessage<ExchangeProto>, pb::IMessage<ExchangeProto>
{
  private static readonly pb::MessageParser<ExchangeProto> _parser = new pb::MessageParser<ExchangeProto>(() => new ExchangeProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ExchangeProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "count" field.</summary>
  public const int CountFieldNumber = 2;
  /// <summary>
  /// Tag 18 makes Count packed: counts [2, 5] are written as tag 18, length 2, then the bytes 02
  /// 05.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_count_codec
      = pb::FieldCodec.ForInt32(18);
  private readonly pbc::RepeatedField<int> count_ = new pbc::RepeatedField<int>();
  /// <summary>
  /// 累计次数
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Count {
    get { return count_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Id 0 is left off the wire and reads back as 0, the same as an unset Id.
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    // Count follows Id, in field-number order; an empty list writes nothing.
    count_.WriteTo(output, _repeated_count_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    size += count_.CalculateSize(_repeated_count_codec);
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
        // Accepts both encodings of field 2: tag 16 carries one unpacked varint and tag 18 a
        // packed block, and both append to Count.
        case 16:
        case 18: {
          count_.AddEntriesFrom(input, _repeated_count_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Wrapper whose only field is a list of FestivalSigninProto entries, nested under tag 10.
/// </summary>
public sealed class FestivalSigninsProto : ProtoMessage<FestivalSigninsProto>, pb::IMessage<FestivalSigninsProto>
{
  private static readonly pb::MessageParser<FestivalSigninsProto> _parser = new pb::MessageParser<FestivalSigninsProto>(() => new FestivalSigninsProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<FestivalSigninsProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "data" field.</summary>
  public const int DataFieldNumber = 1;
  private static readonly pb::FieldCodec<global::Proto.FestivalSigninProto> _repeated_data_codec
      = pb::FieldCodec.ForMessage(10, global::Proto.FestivalSigninProto.Parser);
  private readonly pbc::RepeatedField<global::Proto.FestivalSigninProto> data_ = new pbc::RepeatedField<global::Proto.FestivalSigninProto>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::Proto.FestivalSigninProto> Data {
    get { return data_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Writes one length-prefixed record per entry, each sized by that entry's CalculateSize.
    data_.WriteTo(output, _repeated_data_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    size += data_.CalculateSize(_repeated_data_codec);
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
          // Adds each parsed entry after any already in Data.
          data_.AddEntriesFrom(input, _repeated_data_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
/// One festival sign-in record: an Id, a sign-in count, a byte string of prize flags and a 64-bit
/// open time.
/// </summary>
public sealed class FestivalSigninProto : ProtoMessage<FestivalSigninProto>, pb::IMessage<FestivalSigninProto>
{
  private static readonly pb::MessageParser<FestivalSigninProto> _parser = new pb::MessageParser<FestivalSigninProto>(() => new FestivalSigninProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<FestivalSigninProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "signedDay" field.</summary>
  public const int SignedDayFieldNumber = 2;
  private int signedDay_;
  /// <summary>
  /// 签到次数
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int SignedDay {
    get { return signedDay_; }
    set {
      signedDay_ = value;
    }
  }

  /// <summary>Field number for the "prizeStatus" field.</summary>
  public const int PrizeStatusFieldNumber = 3;
  /// <summary>
  /// When no flag bytes are set, field 3 is not written and reads back as ByteString.Empty, so any
  /// bit lookup has to cope with fewer bytes than its bit index needs.
  /// </summary>
  private pb::ByteString prizeStatus_ = pb::ByteString.Empty;
  /// <summary>
  /// 领取状态（bit位存储,用AND位运算）
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString PrizeStatus {
    get { return prizeStatus_; }
    set {
      prizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "openTime" field.</summary>
  public const int OpenTimeFieldNumber = 4;
  /// <summary>
  /// Stored as long and written as an int64 varint; this class does not check the value or its
  /// unit.
  /// </summary>
  private long openTime_;
  /// <summary>
  /// 开放时间
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long OpenTime {
    get { return openTime_; }
    set {
      openTime_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (SignedDay != 0) {
      // Tag 16 is (2 << 3) | 0: field 2 as a varint.
      output.WriteRawTag(16);
      output.WriteInt32(SignedDay);
    }
    if (PrizeStatus.Length != 0) {
      // Tag 26 is (3 << 3) | 2: field 3 as length-delimited bytes.
      output.WriteRawTag(26);
      output.WriteBytes(PrizeStatus);
    }
    // Compared with 0L because the field is a long; tag 32 is (4 << 3) | 0, a varint.
    if (OpenTime != 0L) {
      output.WriteRawTag(32);
      output.WriteInt64(OpenTime);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (SignedDay != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(SignedDay);
    }
    if (PrizeStatus.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(PrizeStatus);
    }
    if (OpenTime != 0L) {
      // ComputeInt64Size gives the varint length, up to 10 bytes; OpenTime = 1 adds 1 + 1 = 2.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(OpenTime);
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
          SignedDay = input.ReadInt32();
          break;
        }
        case 26: {
          PrizeStatus = input.ReadBytes();
          break;
        }
        case 32: {
          // ReadInt64 matches the WriteInt64 used in WriteTo; reading this field with a 32-bit
          // read would cut off large values.
          OpenTime = input.ReadInt64();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Wrapper whose only field is a list of FestivalTaskProto entries, nested under tag 10.
/// </summary>
public sealed class FestivalTasksProto : ProtoMessage<FestivalTasksProto>, pb::IMessage<FestivalTasksProto>
{
  private static readonly pb::MessageParser<FestivalTasksProto> _parser = new pb::MessageParser<FestivalTasksProto>(() => new FestivalTasksProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<FestivalTasksProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "data" field.</summary>
  public const int DataFieldNumber = 1;
  private static readonly pb::FieldCodec<global::Proto.FestivalTaskProto> _repeated_data_codec
      = pb::FieldCodec.ForMessage(10, global::Proto.FestivalTaskProto.Parser);
  /// <summary>
  /// Read-only list reference; callers and MergeFrom change its contents, never the list itself.
  /// </summary>
  private readonly pbc::RepeatedField<global::Proto.FestivalTaskProto> data_ = new pbc::RepeatedField<global::Proto.FestivalTaskProto>();
  /// <summary>
  /// 已接取任务
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::Proto.FestivalTaskProto> Data {
    get { return data_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    data_.WriteTo(output, _repeated_data_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    // Adds, for each entry, one tag byte, a length varint and that entry's own CalculateSize.
    size += data_.CalculateSize(_repeated_data_codec);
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
          // Appends each parsed FestivalTaskProto, so merging repeatedly adds to Data and never
          // clears it.
          data_.AddEntriesFrom(input, _repeated_data_codec);
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
