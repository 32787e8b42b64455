/*
 * Defines the shop and sale messages and reads and writes them in the protobuf wire format with
 * Google.Protobuf streams. SalesProto, ShopDataProto and ShopClientsProto each hold a list of
 * nested messages, written one length-prefixed entry per element. SaleProto, SavageLandTasksProto,
 * BuyHistoryProto, ShopLimitTimeProto and ShopAdcCountProto hold scalar values, and SaleProto and
 * ShopDataProto also hold packed int lists. In every class, CalculateSize must count the same
 * bytes that WriteTo emits, because a parent message writes that count as the length prefix before
 * a nested entry. MergeFrom overwrites scalars and appends to lists, and it drops tags it does not
 * recognise.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {
  #region Messages
  /// <summary>
  /// Carries only a list of SaleProto entries, which travel under field 1 as length-delimited
  /// records.
  /// </summary>
  public sealed class SalesProto : ProtoMessage<SalesProto>, pb::IMessage<SalesProto> {
    /// <summary>
    /// The parser creates an empty instance from this factory and fills it through MergeFrom, so
    /// every parse starts with an empty Sale list.
    /// </summary>
    private static readonly pb::MessageParser<SalesProto> _parser = new pb::MessageParser<SalesProto>(() => new SalesProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SalesProto> Parser { get { return _parser; } }

    public SalesProto() {
    }

    /// <summary>
    /// Tag 10 is (1 &lt;&lt; 3) | 2, that is field 1 with the length-delimited wire type, and each
    /// SaleProto element is written under it with its own size prefix.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.SaleProto> _repeated_sale_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.SaleProto.Parser);
    /// <summary>
    /// The list is readonly and has no setter, so callers change its contents through Add or Clear
    /// instead of replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.SaleProto> sale_ = new pbc::RepeatedField<global::Proto.SaleProto>();
    /// <summary>Field number for the "sale" field.</summary>
    public const int SaleFieldNumber = 1;
    /// <summary>
    /// 闲侠礼包
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.SaleProto> Sale {
      get { return sale_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes each element as tag 10, then its CalculateSize length, then its bytes; an empty
      // list writes nothing at all.
      sale_.WriteTo(output, _repeated_sale_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Per element this adds one tag byte, the varint length of the element's size and the
      // element's size, so three empty SaleProto entries give 3 × (1 + 1 + 0) = 6.
      size += sale_.CalculateSize(_repeated_sale_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; the input's limits decide
      // how far that end is.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised fields are skipped by their wire type and not kept, so writing the
            // message again leaves them out.
            input.SkipLastField();
            break;
          case 10: {
            // Appends parsed entries to whatever the list already holds, so calling MergeFrom
            // twice on one instance gives the concatenation.
            sale_.AddEntriesFrom(input, _repeated_sale_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 闲侠sale的节点
  /// </summary>
  public sealed class SaleProto : ProtoMessage<SaleProto>, pb::IMessage<SaleProto> {
    /// <summary>
    /// SaleProto pairs a scalar Id with a list of ints, and each is written only when it is
    /// non-zero or non-empty.
    /// </summary>
    private static readonly pb::MessageParser<SaleProto> _parser = new pb::MessageParser<SaleProto>(() => new SaleProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SaleProto> Parser { get { return _parser; } }

    public SaleProto() {
    }

    /// <summary>
    /// Tag 18 is (2 &lt;&lt; 3) | 2, so the Count values are written packed: one tag, one byte
    /// length, then each value as a varint.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_count_codec
        = pb::FieldCodec.ForInt32(18);
    private readonly pbc::RepeatedField<int> count_ = new pbc::RepeatedField<int>();
    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>
    /// id
    /// </summary>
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
    /// 购买次数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Count {
      get { return count_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A zero Id is left out of the output, and a reader sees the same 0 because that is the
      // field's default.
      if (Id != 0) {
        // Tag 8 is field 1 with the varint wire type, and it is one byte long because field
        // numbers below 16 fit in a single tag byte.
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      // With the packed codec an empty Count list writes no bytes, and a non-empty one writes a
      // single tag-18 block holding every value.
      count_.WriteTo(output, _repeated_count_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // One tag byte plus the varint length: Id 5 costs 1 + 1 = 2 bytes, Id 300 costs 1 + 2 = 3,
        // and a negative Id costs 1 + 10 = 11 because it is sign-extended to 64 bits.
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
            // If the input repeats tag 8, the later value replaces the earlier one.
            Id = input.ReadInt32();
            break;
          }
          // Accepts Count both packed (tag 18) and as single varints (tag 16, field 2 with wire
          // type 0), so input from either writer style parses into the same list.
          case 18:
          case 16: {
            count_.AddEntriesFrom(input, _repeated_count_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 蛮荒伏妖
  /// </summary>
  public sealed class SavageLandTasksProto : ProtoMessage<SavageLandTasksProto>, pb::IMessage<SavageLandTasksProto> {
    /// <summary>
    /// SavageLandTasksProto holds two int fields and has no lists, so its size is at most 22 bytes:
    /// two tag bytes plus two varints of up to 10 bytes each.
    /// </summary>
    private static readonly pb::MessageParser<SavageLandTasksProto> _parser = new pb::MessageParser<SavageLandTasksProto>(() => new SavageLandTasksProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SavageLandTasksProto> Parser { get { return _parser; } }

    public SavageLandTasksProto() {
    }

    /// <summary>Field number for the "TaskID" field.</summary>
    public const int TaskIDFieldNumber = 1;
    private int taskID_;
    /// <summary>
    /// 任务id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TaskID {
      get { return taskID_; }
      set {
        taskID_ = value;
      }
    }

    /// <summary>Field number for the "TargetCount" field.</summary>
    public const int TargetCountFieldNumber = 2;
    private int targetCount_;
    /// <summary>
    /// 任务总数量
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TargetCount {
      get { return targetCount_; }
      set {
        targetCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each field is written only when it is non-zero, so an instance with both values at 0
      // serialises to zero bytes.
      if (TaskID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(TaskID);
      }
      if (TargetCount != 0) {
        // Tag 16 is (2 << 3) | 0, that is field 2 as a varint.
        output.WriteRawTag(16);
        output.WriteInt32(TargetCount);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TaskID != 0) {
        // The byte counts here must stay in step with the conditions in WriteTo; a mismatch would
        // misstate the length prefix a parent message writes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TaskID);
      }
      if (TargetCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetCount);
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
            // Reading TaskID and TargetCount in either order gives the same result, because each
            // tag sets only its own field.
            TaskID = input.ReadInt32();
            break;
          }
          case 16: {
            TargetCount = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 服务器端商店数据的集合
  /// </summary>
  public sealed class ShopDataProto : ProtoMessage<ShopDataProto>, pb::IMessage<ShopDataProto> {
    /// <summary>
    /// ShopDataProto combines four boolean flags with four lists, and the lists use fields 1, 6, 7
    /// and 8.
    /// </summary>
    private static readonly pb::MessageParser<ShopDataProto> _parser = new pb::MessageParser<ShopDataProto>(() => new ShopDataProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShopDataProto> Parser { get { return _parser; } }

    public ShopDataProto() {
    }

    /// <summary>
    /// Tag 10 is field 1, length-delimited, and each BuyHistoryProto is written as its own record
    /// under it.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.BuyHistoryProto> _repeated_buyHistory_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.BuyHistoryProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.BuyHistoryProto> buyHistory_ = new pbc::RepeatedField<global::Proto.BuyHistoryProto>();
    /// <summary>Field number for the "BuyHistory" field.</summary>
    public const int BuyHistoryFieldNumber = 1;
    /// <summary>
    /// 商品的购买历史
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.BuyHistoryProto> BuyHistory {
      get { return buyHistory_; }
    }

    /// <summary>Field number for the "AdvPrivilege" field.</summary>
    public const int AdvPrivilegeFieldNumber = 2;
    /// <summary>
    /// The boolean flags default to false, and false values are never written.
    /// </summary>
    private bool advPrivilege_;
    /// <summary>
    /// 通灵月卡特权
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AdvPrivilege {
      get { return advPrivilege_; }
      set {
        advPrivilege_ = value;
      }
    }

    /// <summary>Field number for the "NvShenPrivilege" field.</summary>
    public const int NvShenPrivilegeFieldNumber = 3;
    private bool nvShenPrivilege_;
    /// <summary>
    /// 通灵·女娲月卡特权
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool NvShenPrivilege {
      get { return nvShenPrivilege_; }
      set {
        nvShenPrivilege_ = value;
      }
    }

    /// <summary>Field number for the "SweepPrivilege" field.</summary>
    public const int SweepPrivilegeFieldNumber = 4;
    private bool sweepPrivilege_;
    /// <summary>
    /// 扫荡次数增加特权
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool SweepPrivilege {
      get { return sweepPrivilege_; }
      set {
        sweepPrivilege_ = value;
      }
    }

    /// <summary>Field number for the "MainDungeonPrivilege" field.</summary>
    public const int MainDungeonPrivilegeFieldNumber = 5;
    private bool mainDungeonPrivilege_;
    /// <summary>
    /// 跳过并扫荡主线副本特权
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool MainDungeonPrivilege {
      get { return mainDungeonPrivilege_; }
      set {
        mainDungeonPrivilege_ = value;
      }
    }

    /// <summary>Field number for the "LimitTimes" field.</summary>
    public const int LimitTimesFieldNumber = 6;
    /// <summary>
    /// Tag 50 is (6 &lt;&lt; 3) | 2, that is field 6 length-delimited, used for each
    /// ShopLimitTimeProto record.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.ShopLimitTimeProto> _repeated_limitTimes_codec
        = pb::FieldCodec.ForMessage(50, global::Proto.ShopLimitTimeProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.ShopLimitTimeProto> limitTimes_ = new pbc::RepeatedField<global::Proto.ShopLimitTimeProto>();
    /// <summary>
    /// 商城限时道具
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.ShopLimitTimeProto> LimitTimes {
      get { return limitTimes_; }
    }

    /// <summary>Field number for the "AdvCounts" field.</summary>
    public const int AdvCountsFieldNumber = 7;
    /// <summary>
    /// Tag 58 is (7 &lt;&lt; 3) | 2, that is field 7 length-delimited, used for each
    /// ShopAdcCountProto record.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.ShopAdcCountProto> _repeated_advCounts_codec
        = pb::FieldCodec.ForMessage(58, global::Proto.ShopAdcCountProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.ShopAdcCountProto> advCounts_ = new pbc::RepeatedField<global::Proto.ShopAdcCountProto>();
    /// <summary>
    /// 广告次数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.ShopAdcCountProto> AdvCounts {
      get { return advCounts_; }
    }

    /// <summary>Field number for the "SkipIds" field.</summary>
    public const int SkipIdsFieldNumber = 8;
    /// <summary>
    /// Tag 66 is (8 &lt;&lt; 3) | 2, so SkipIds is written as a single packed block of varints.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_skipIds_codec
        = pb::FieldCodec.ForInt32(66);
    private readonly pbc::RepeatedField<int> skipIds_ = new pbc::RepeatedField<int>();
    /// <summary>
    /// 直升功能商品的购买历史
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SkipIds {
      get { return skipIds_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order, from 1 through 8; MergeFrom does not rely on
      // this order.
      buyHistory_.WriteTo(output, _repeated_buyHistory_codec);
      // A true flag writes tag 16 and the byte 1, and a false flag writes nothing, which reads
      // back as false.
      if (AdvPrivilege != false) {
        output.WriteRawTag(16);
        output.WriteBool(AdvPrivilege);
      }
      if (NvShenPrivilege != false) {
        // Tags 24, 32 and 40 are fields 3, 4 and 5 with the varint wire type.
        output.WriteRawTag(24);
        output.WriteBool(NvShenPrivilege);
      }
      if (SweepPrivilege != false) {
        output.WriteRawTag(32);
        output.WriteBool(SweepPrivilege);
      }
      if (MainDungeonPrivilege != false) {
        output.WriteRawTag(40);
        output.WriteBool(MainDungeonPrivilege);
      }
      limitTimes_.WriteTo(output, _repeated_limitTimes_codec);
      advCounts_.WriteTo(output, _repeated_advCounts_codec);
      skipIds_.WriteTo(output, _repeated_skipIds_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += buyHistory_.CalculateSize(_repeated_buyHistory_codec);
      if (AdvPrivilege != false) {
        // A true bool always costs two bytes, one tag byte and one value byte, so all four flags
        // set add 8.
        size += 1 + 1;
      }
      if (NvShenPrivilege != false) {
        size += 1 + 1;
      }
      if (SweepPrivilege != false) {
        size += 1 + 1;
      }
      if (MainDungeonPrivilege != false) {
        size += 1 + 1;
      }
      // Each list adds its own tag, length and payload bytes, and an empty list adds 0.
      size += limitTimes_.CalculateSize(_repeated_limitTimes_codec);
      size += advCounts_.CalculateSize(_repeated_advCounts_codec);
      size += skipIds_.CalculateSize(_repeated_skipIds_codec);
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
            // Entries are appended, so merging two ShopDataProto inputs into one instance
            // concatenates their BuyHistory lists.
            buyHistory_.AddEntriesFrom(input, _repeated_buyHistory_codec);
            break;
          }
          case 16: {
            // ReadBool treats any non-zero varint as true.
            AdvPrivilege = input.ReadBool();
            break;
          }
          case 24: {
            NvShenPrivilege = input.ReadBool();
            break;
          }
          case 32: {
            SweepPrivilege = input.ReadBool();
            break;
          }
          case 40: {
            MainDungeonPrivilege = input.ReadBool();
            break;
          }
          case 50: {
            limitTimes_.AddEntriesFrom(input, _repeated_limitTimes_codec);
            break;
          }
          case 58: {
            advCounts_.AddEntriesFrom(input, _repeated_advCounts_codec);
            break;
          }
          // Accepts SkipIds packed (tag 66) and as single varints (tag 64, field 8 with wire type
          // 0), and both are appended to the same list.
          case 66:
          case 64: {
            skipIds_.AddEntriesFrom(input, _repeated_skipIds_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 保存server端购买历史的数组数据
  /// </summary>
  public sealed class BuyHistoryProto : ProtoMessage<BuyHistoryProto>, pb::IMessage<BuyHistoryProto> {
    private static readonly pb::MessageParser<BuyHistoryProto> _parser = new pb::MessageParser<BuyHistoryProto>(() => new BuyHistoryProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BuyHistoryProto> Parser { get { return _parser; } }

    public BuyHistoryProto() {
    }

    /// <summary>Field number for the "ShopItemID" field.</summary>
    public const int ShopItemIDFieldNumber = 1;
    /// <summary>
    /// BuyHistoryProto holds four independent numeric fields, and each one is omitted when it is
    /// zero.
    /// </summary>
    private int shopItemID_;
    /// <summary>
    /// 商品 ID
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ShopItemID {
      get { return shopItemID_; }
      set {
        shopItemID_ = value;
      }
    }

    /// <summary>Field number for the "LimitTime" field.</summary>
    public const int LimitTimeFieldNumber = 2;
    /// <summary>
    /// LimitTime is a 64-bit value, so it uses the Int64 writer and size functions instead of the
    /// Int32 ones.
    /// </summary>
    private long limitTime_;
    /// <summary>
    /// 限时道具：开始限时的时间点
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long LimitTime {
      get { return limitTime_; }
      set {
        limitTime_ = value;
      }
    }

    /// <summary>Field number for the "Count" field.</summary>
    public const int CountFieldNumber = 3;
    private int count_;
    /// <summary>
    /// 购买数量
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    /// <summary>Field number for the "ItemId" field.</summary>
    public const int ItemIdFieldNumber = 4;
    private int itemId_;
    /// <summary>
    /// 限时道具ID
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ItemId {
      get { return itemId_; }
      set {
        itemId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ShopItemID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ShopItemID);
      }
      // The 0L comparison matches the long type, and a zero time is left out just like the int
      // fields.
      if (LimitTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(LimitTime);
      }
      if (Count != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Count);
      }
      if (ItemId != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(ItemId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ShopItemID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShopItemID);
      }
      if (LimitTime != 0L) {
        // A 64-bit varint takes up to 10 bytes, so a large positive LimitTime costs 1 + 10 = 11
        // bytes at most, and a negative one always does.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LimitTime);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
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
            ShopItemID = input.ReadInt32();
            break;
          }
          case 16: {
            // ReadInt64 reads the full 64-bit varint, so values above the int range keep their
            // value.
            LimitTime = input.ReadInt64();
            break;
          }
          case 24: {
            // Count and ItemId use tags 24 and 32, fields 3 and 4 as varints, matching the
            // constants declared above.
            Count = input.ReadInt32();
            break;
          }
          case 32: {
            ItemId = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// 限时道具（勾玉礼包）
  /// </summary>
  public sealed class ShopLimitTimeProto : ProtoMessage<ShopLimitTimeProto>, pb::IMessage<ShopLimitTimeProto> {
    private static readonly pb::MessageParser<ShopLimitTimeProto> _parser = new pb::MessageParser<ShopLimitTimeProto>(() => new ShopLimitTimeProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShopLimitTimeProto> Parser { get { return _parser; } }

    public ShopLimitTimeProto() {
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    /// <summary>
    /// ShopLimitTimeProto combines an int Id, a long EndTime and a bool ExpiredTip, and each is
    /// written only when it differs from its default.
    /// </summary>
    private int id_;
    /// <summary>
    /// 限时礼包的ID
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "endTime" field.</summary>
    public const int EndTimeFieldNumber = 2;
    private long endTime_;
    /// <summary>
    /// 结束时间的毫秒数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    /// <summary>Field number for the "ExpiredTip" field.</summary>
    public const int ExpiredTipFieldNumber = 3;
    private bool expiredTip_;
    /// <summary>
    /// 是否已经过期提示过
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ExpiredTip {
      get { return expiredTip_; }
      set {
        expiredTip_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      // A zero EndTime is omitted, so a reader cannot tell an unset EndTime from one set to 0.
      if (EndTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(EndTime);
      }
      if (ExpiredTip != false) {
        output.WriteRawTag(24);
        output.WriteBool(ExpiredTip);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (EndTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
      }
      if (ExpiredTip != false) {
        // ExpiredTip set to true adds exactly 2 bytes: tag 24 and the value byte.
        size += 1 + 1;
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
            // EndTime is read as a 64-bit varint to match WriteInt64 in WriteTo.
            EndTime = input.ReadInt64();
            break;
          }
          case 24: {
            ExpiredTip = input.ReadBool();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// ShopAdcCountProto holds an int Id and an int Count under fields 1 and 2, and it is carried
  /// inside ShopDataProto as AdvCounts.
  /// </summary>
  public sealed class ShopAdcCountProto : ProtoMessage<ShopAdcCountProto>, pb::IMessage<ShopAdcCountProto> {
    private static readonly pb::MessageParser<ShopAdcCountProto> _parser = new pb::MessageParser<ShopAdcCountProto>(() => new ShopAdcCountProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShopAdcCountProto> Parser { get { return _parser; } }

    public ShopAdcCountProto() {
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>
    /// 广告id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "count" field.</summary>
    public const int CountFieldNumber = 2;
    private int count_;
    /// <summary>
    /// 观看广告次数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // The Id and Count fields are independent: each is left out when it is zero.
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Count != 0) {
        // For example, Id 1 and Count 3 give (1 + 1) + (1 + 1) = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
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
            // As in the other scalar messages, a repeated tag 16 keeps only the last Count value
            // read.
            Count = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// ShopClientsProto wraps a list of ShopClientProto entries stored under field 1.
  /// </summary>
  public sealed class ShopClientsProto : ProtoMessage<ShopClientsProto>, pb::IMessage<ShopClientsProto> {
    private static readonly pb::MessageParser<ShopClientsProto> _parser = new pb::MessageParser<ShopClientsProto>(() => new ShopClientsProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ShopClientsProto> Parser { get { return _parser; } }

    public ShopClientsProto() {
    }

    /// <summary>
    /// Tag 10 is field 1 length-delimited, and elements are parsed with ShopClientProto.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.ShopClientProto> _repeated_call_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.ShopClientProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.ShopClientProto> call_ = new pbc::RepeatedField<global::Proto.ShopClientProto>();
    /// <summary>Field number for the "call" field.</summary>
    public const int CallFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.ShopClientProto> Call {
      get { return call_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each Call element is written as tag, length and payload, and an empty Call list produces
      // an empty message.
      call_.WriteTo(output, _repeated_call_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // The list computes its size from each element's CalculateSize, so it depends on
      // ShopClientProto reporting its own size correctly.
      size += call_.CalculateSize(_repeated_call_codec);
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
            // Each tag-10 record is parsed into a new element and appended to Call.
            call_.AddEntriesFrom(input, _repeated_call_codec);
            break;
          }
        }
      }
    }

  }

  #endregion

}
