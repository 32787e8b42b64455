/*
 * Defines three Protocol Buffers message types: a shop entry, a list of single-charge rebates, and
 * one rebate record. Each class has a static parser, typed properties with field-number constants,
 * and three wire methods that must stay in step. WriteTo emits each non-default field as a tag
 * plus value, in field-number order. CalculateSize adds up the same bytes without writing them.
 * MergeFrom reads tags until the input ends and routes each one to its property. Tag bytes are
 * (fieldNumber << 3) | wireType, so changing a field number means updating all three methods
 * together.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {
#region Messages
/// <summary>
/// A shop entry message with thirty fields: ints, longs, strings, one nested PrizeProto and one
/// repeated string list. Every scalar field defaults to 0 or "", and fields holding that default
/// are left out of the encoded bytes. A decoder therefore cannot tell an unset field from one set
/// to zero or empty.
/// </summary>
public sealed class ShopClientProto : ProtoMessage<ShopClientProto>, pb::IMessage<ShopClientProto> {
  /// <summary>
  /// A single parser is shared by all callers, and its factory builds an empty instance for each
  /// parse. Input is then merged into that fresh object, so parsed messages never share field
  /// state.
  /// </summary>
  private static readonly pb::MessageParser<ShopClientProto> _parser = new pb::MessageParser<ShopClientProto>(() => new ShopClientProto());
  public static pb::MessageParser<ShopClientProto> Parser { get { return _parser; } }

  public ShopClientProto() {
  }

  /// <summary>
  /// Each FieldNumber constant must match the number encoded in this field's tags below. Id is
  /// field 1 with varint wire type 0, so its tag is 1 &lt;&lt; 3 | 0 = 8.
  /// </summary>
  public const int IdFieldNumber = 1;
  private int id_;
  public int Id {
    get { return id_; }
    set { id_ = value; }
  }

  public const int ShopTypeFieldNumber = 2;
  private int shopType_;
  public int ShopType {
    get { return shopType_; }
    set { shopType_ = value; }
  }

  public const int CommodityTypeFieldNumber = 3;
  private int commodityType_;
  public int CommodityType {
    get { return commodityType_; }
    set { commodityType_ = value; }
  }

  public const int CommodityNameFieldNumber = 4;
  private string commodityName_ = "";
  public string CommodityName {
    get { return commodityName_; }
    set {
      // CheckNotNull throws on null, so string fields are never null. That lets WriteTo and
      // CalculateSize read .Length without a null check, and an empty string means the field is
      // absent.
      commodityName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int LoopFieldNumber = 5;
  private int loop_;
  public int Loop {
    get { return loop_; }
    set { loop_ = value; }
  }

  public const int LoopNameFieldNumber = 6;
  private string loopName_ = "";
  public string LoopName {
    get { return loopName_; }
    set {
      loopName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int GroupSellTimeHourFieldNumber = 7;
  private string groupSellTimeHour_ = "";
  public string GroupSellTimeHour {
    get { return groupSellTimeHour_; }
    set {
      groupSellTimeHour_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int GroupSellTimeFieldNumber = 8;
  private string groupSellTime_ = "";
  public string GroupSellTime {
    get { return groupSellTime_; }
    set {
      groupSellTime_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int LoopTypeFieldNumber = 9;
  private string loopType_ = "";
  public string LoopType {
    get { return loopType_; }
    set {
      loopType_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int PackNameFieldNumber = 10;
  private string packName_ = "";
  public string PackName {
    get { return packName_; }
    set {
      packName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int PrivilegeTypeFieldNumber = 11;
  private int privilegeType_;
  public int PrivilegeType {
    get { return privilegeType_; }
    set { privilegeType_ = value; }
  }

  public const int SellTimeFieldNumber = 12;
  private string sellTime_ = "";
  public string SellTime {
    get { return sellTime_; }
    set {
      sellTime_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int BuyConditionFieldNumber = 13;
  private string buyCondition_ = "";
  public string BuyCondition {
    get { return buyCondition_; }
    set {
      buyCondition_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int LimitCountFieldNumber = 14;
  private string limitCount_ = "";
  public string LimitCount {
    get { return limitCount_; }
    set {
      limitCount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int PreIdFieldNumber = 15;
  private int preId_;
  public int PreId {
    get { return preId_; }
    set { preId_ = value; }
  }

  public const int FreeCountFieldNumber = 16;
  private int freeCount_;
  public int FreeCount {
    get { return freeCount_; }
    set { freeCount_ = value; }
  }

  public const int CostTypesFieldNumber = 17;
  private string costTypes_ = "";
  public string CostTypes {
    get { return costTypes_; }
    set {
      costTypes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int OriginalPriceFieldNumber = 18;
  private string originalPrice_ = "";
  public string OriginalPrice {
    get { return originalPrice_; }
    set {
      originalPrice_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int DiscountFieldNumber = 19;
  private string discount_ = "";
  public string Discount {
    get { return discount_; }
    set {
      discount_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int ShowIconFieldNumber = 20;
  private string showIcon_ = "";
  public string ShowIcon {
    get { return showIcon_; }
    set {
      showIcon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int BackgroundFieldNumber = 21;
  private string background_ = "";
  public string Background {
    get { return background_; }
    set {
      background_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int StepGroupFieldNumber = 22;
  private int stepGroup_;
  public int StepGroup {
    get { return stepGroup_; }
    set { stepGroup_ = value; }
  }

  public const int ShowGroupFieldNumber = 23;
  private string showGroup_ = "";
  public string ShowGroup {
    get { return showGroup_; }
    set {
      showGroup_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int PrizeFieldNumber = 24;
  /// <summary>
  /// Unlike the string fields, Prize accepts null, and null is what marks the nested message as
  /// absent. WriteTo and CalculateSize test the backing field prize_ before touching the message.
  /// </summary>
  private global::Proto.PrizeProto prize_;
  public global::Proto.PrizeProto Prize {
    get { return prize_; }
    set {
      prize_ = value;
    }
  }

  public const int ClientParamFieldNumber = 25;
  /// <summary>
  /// The codec carries the full tag for field 25 with wire type 2: 25 &lt;&lt; 3 | 2 = 202. A value
  /// of 202 does not fit in a single varint byte, so it is encoded as the two bytes 202, 1.
  /// </summary>
  private static readonly pb::FieldCodec<string> _repeated_clientParam_codec
      = pb::FieldCodec.ForString(202);
  /// <summary>
  /// The list is readonly and has only a getter, so callers edit it in place rather than replacing
  /// it. Null elements are not part of what WriteTo handles.
  /// </summary>
  private readonly pbc::RepeatedField<string> clientParam_ = new pbc::RepeatedField<string>();
  public pbc::RepeatedField<string> ClientParam {
    get { return clientParam_; }
  }

  public const int ChooseItemFieldNumber = 26;
  private string chooseItem_ = "";
  public string ChooseItem {
    get { return chooseItem_; }
    set {
      chooseItem_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int GoodsNameFieldNumber = 27;
  private string goodsName_ = "";
  public string GoodsName {
    get { return goodsName_; }
    set {
      goodsName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int FixOpenTimeStartFieldNumber = 28;
  /// <summary>
  /// Both open-time bounds are 64-bit and written as Int64 varints. A value of 0L counts as unset
  /// and is not encoded.
  /// </summary>
  private long fixOpenTimeStart_;
  public long FixOpenTimeStart {
    get { return fixOpenTimeStart_; }
    set { fixOpenTimeStart_ = value; }
  }

  public const int FixOpenTimeEndFieldNumber = 29;
  private long fixOpenTimeEnd_;
  public long FixOpenTimeEnd {
    get { return fixOpenTimeEnd_; }
    set { fixOpenTimeEnd_ = value; }
  }

  public const int SortidFieldNumber = 30;
  private int sortid_;
  public int Sortid {
    get { return sortid_; }
    set { sortid_ = value; }
  }

  /// <summary>
  /// Fields are written in ascending field-number order and skipped when they hold their default.
  /// The skipped fields are what make CalculateSize's total smaller than the full field count would
  /// suggest.
  /// </summary>
  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      // WriteRawTag writes precomputed tag bytes directly. 8 is field 1 with varint wire type (1
      // << 3 = 8), followed by the value as a varint.
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (ShopType != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(ShopType);
    }
    if (CommodityType != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(CommodityType);
    }
    // Strings use wire type 2. For field 4 the tag is 4 << 3 | 2 = 34, followed by a length prefix
    // and the UTF-8 bytes.
    if (CommodityName.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(CommodityName);
    }
    if (Loop != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(Loop);
    }
    if (LoopName.Length != 0) {
      output.WriteRawTag(50);
      output.WriteString(LoopName);
    }
    if (GroupSellTimeHour.Length != 0) {
      output.WriteRawTag(58);
      output.WriteString(GroupSellTimeHour);
    }
    if (GroupSellTime.Length != 0) {
      output.WriteRawTag(66);
      output.WriteString(GroupSellTime);
    }
    if (LoopType.Length != 0) {
      output.WriteRawTag(74);
      output.WriteString(LoopType);
    }
    if (PackName.Length != 0) {
      output.WriteRawTag(82);
      output.WriteString(PackName);
    }
    if (PrivilegeType != 0) {
      output.WriteRawTag(88);
      output.WriteInt32(PrivilegeType);
    }
    if (SellTime.Length != 0) {
      output.WriteRawTag(98);
      output.WriteString(SellTime);
    }
    if (BuyCondition.Length != 0) {
      output.WriteRawTag(106);
      output.WriteString(BuyCondition);
    }
    if (LimitCount.Length != 0) {
      output.WriteRawTag(114);
      output.WriteString(LimitCount);
    }
    if (PreId != 0) {
      output.WriteRawTag(120);
      output.WriteInt32(PreId);
    }
    if (FreeCount != 0) {
      // From field 16 onward the tag needs two varint bytes. 16 << 3 = 128 exceeds 127, so it is
      // written as 128, 1. This is why CalculateSize adds 2, not 1, for these fields.
      output.WriteRawTag(128, 1);
      output.WriteInt32(FreeCount);
    }
    if (CostTypes.Length != 0) {
      output.WriteRawTag(138, 1);
      output.WriteString(CostTypes);
    }
    if (OriginalPrice.Length != 0) {
      output.WriteRawTag(146, 1);
      output.WriteString(OriginalPrice);
    }
    if (Discount.Length != 0) {
      output.WriteRawTag(154, 1);
      output.WriteString(Discount);
    }
    if (ShowIcon.Length != 0) {
      output.WriteRawTag(162, 1);
      output.WriteString(ShowIcon);
    }
    if (Background.Length != 0) {
      output.WriteRawTag(170, 1);
      output.WriteString(Background);
    }
    if (StepGroup != 0) {
      output.WriteRawTag(176, 1);
      output.WriteInt32(StepGroup);
    }
    if (ShowGroup.Length != 0) {
      output.WriteRawTag(186, 1);
      output.WriteString(ShowGroup);
    }
    // The nested message is written with a length prefix that WriteMessage computes from the
    // prize's own size. The tag bytes 194, 1 encode field 24 with wire type 2.
    if (prize_ != null) {
      output.WriteRawTag(194, 1);
      output.WriteMessage(Prize);
    }
    // The repeated list writes its own tag before each element using the codec. An empty list
    // writes nothing. Its position here keeps field 25 between fields 24 and 26.
    clientParam_.WriteTo(output, _repeated_clientParam_codec);
    if (ChooseItem.Length != 0) {
      output.WriteRawTag(210, 1);
      output.WriteString(ChooseItem);
    }
    if (GoodsName.Length != 0) {
      output.WriteRawTag(218, 1);
      output.WriteString(GoodsName);
    }
    if (FixOpenTimeStart != 0L) {
      output.WriteRawTag(224, 1);
      output.WriteInt64(FixOpenTimeStart);
    }
    if (FixOpenTimeEnd != 0L) {
      output.WriteRawTag(232, 1);
      output.WriteInt64(FixOpenTimeEnd);
    }
    if (Sortid != 0) {
      output.WriteRawTag(240, 1);
      output.WriteInt32(Sortid);
    }
  }

  /// <summary>
  /// Mirrors WriteTo branch for branch, so the result must equal the byte count WriteTo produces. A
  /// field added to one method without the other makes the two disagree. For example, Id = 5 alone
  /// gives 1 tag byte + 1 value byte = 2.
  /// </summary>
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // The leading 1 is the one-byte tag. ComputeInt32Size returns the varint length of the
      // value, and a negative int32 takes 10 bytes because it is sign-extended to 64 bits.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (ShopType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ShopType);
    }
    if (CommodityType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CommodityType);
    }
    if (CommodityName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(CommodityName);
    }
    if (Loop != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Loop);
    }
    if (LoopName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(LoopName);
    }
    if (GroupSellTimeHour.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GroupSellTimeHour);
    }
    if (GroupSellTime.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(GroupSellTime);
    }
    if (LoopType.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(LoopType);
    }
    if (PackName.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(PackName);
    }
    if (PrivilegeType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PrivilegeType);
    }
    if (SellTime.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(SellTime);
    }
    if (BuyCondition.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(BuyCondition);
    }
    if (LimitCount.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(LimitCount);
    }
    if (PreId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PreId);
    }
    if (FreeCount != 0) {
      // Two tag bytes for field numbers 16 and above, matching the two-byte tags in WriteTo.
      // FreeCount = 300 gives 2 + 2 = 4 bytes.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(FreeCount);
    }
    if (CostTypes.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(CostTypes);
    }
    if (OriginalPrice.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(OriginalPrice);
    }
    if (Discount.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(Discount);
    }
    if (ShowIcon.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(ShowIcon);
    }
    if (Background.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(Background);
    }
    if (StepGroup != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(StepGroup);
    }
    if (ShowGroup.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(ShowGroup);
    }
    if (prize_ != null) {
      // ComputeMessageSize includes both the length prefix and the nested message's own size, so
      // only the two tag bytes are added here.
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Prize);
    }
    // The repeated field's size already includes a two-byte tag per element. A list of two empty
    // strings adds (2 + 1) * 2 = 6.
    size += clientParam_.CalculateSize(_repeated_clientParam_codec);
    if (ChooseItem.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(ChooseItem);
    }
    if (GoodsName.Length != 0) {
      size += 2 + pb::CodedOutputStream.ComputeStringSize(GoodsName);
    }
    if (FixOpenTimeStart != 0L) {
      // An Int64 varint can take up to 10 bytes. A small positive value such as 1000 takes 2, so
      // the field costs 4 in total.
      size += 2 + pb::CodedOutputStream.ComputeInt64Size(FixOpenTimeStart);
    }
    if (FixOpenTimeEnd != 0L) {
      size += 2 + pb::CodedOutputStream.ComputeInt64Size(FixOpenTimeEnd);
    }
    if (Sortid != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(Sortid);
    }
    return size;
  }

  /// <summary>
  /// Merges into the current object rather than clearing it. Scalars and strings are overwritten by
  /// each occurrence in the input, list elements are appended, and an existing Prize is merged
  /// into, not replaced.
  /// </summary>
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which is what ends the loop. The switch compares
    // the full decoded tag value, so a two-byte tag such as 128, 1 arrives here as 128.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          // Tags with no case are skipped using their wire type. The skipped bytes are not kept
          // anywhere, so re-encoding this object drops them.
          input.SkipLastField();
          break;
        case 8: {
          Id = input.ReadInt32();
          break;
        }
        case 16: {
          ShopType = input.ReadInt32();
          break;
        }
        case 24: {
          CommodityType = input.ReadInt32();
          break;
        }
        case 34: {
          CommodityName = input.ReadString();
          break;
        }
        case 40: {
          Loop = input.ReadInt32();
          break;
        }
        case 50: {
          LoopName = input.ReadString();
          break;
        }
        case 58: {
          GroupSellTimeHour = input.ReadString();
          break;
        }
        case 66: {
          GroupSellTime = input.ReadString();
          break;
        }
        case 74: {
          LoopType = input.ReadString();
          break;
        }
        case 82: {
          PackName = input.ReadString();
          break;
        }
        case 88: {
          PrivilegeType = input.ReadInt32();
          break;
        }
        case 98: {
          SellTime = input.ReadString();
          break;
        }
        case 106: {
          BuyCondition = input.ReadString();
          break;
        }
        case 114: {
          LimitCount = input.ReadString();
          break;
        }
        case 120: {
          PreId = input.ReadInt32();
          break;
        }
        // 128 is field 16 with varint wire type after the two tag bytes are decoded. A different
        // wire type for the same field number gives a different tag and falls to the default case.
        case 128: {
          FreeCount = input.ReadInt32();
          break;
        }
        case 138: {
          CostTypes = input.ReadString();
          break;
        }
        case 146: {
          OriginalPrice = input.ReadString();
          break;
        }
        case 154: {
          Discount = input.ReadString();
          break;
        }
        case 162: {
          ShowIcon = input.ReadString();
          break;
        }
        case 170: {
          Background = input.ReadString();
          break;
        }
        case 176: {
          StepGroup = input.ReadInt32();
          break;
        }
        case 186: {
          ShowGroup = input.ReadString();
          break;
        }
        // A Prize is created only when none exists. If the field appears more than once, later
        // occurrences merge into the same nested message, following protobuf merge rules.
        case 194: {
          if (prize_ == null) {
            Prize = new global::Proto.PrizeProto();
          }
          input.ReadMessage(Prize);
          break;
        }
        case 202: {
          // Each occurrence appends one string. Decoding a message into an object that already
          // holds entries keeps the old entries and adds the new ones after them.
          clientParam_.AddEntriesFrom(input, _repeated_clientParam_codec);
          break;
        }
        case 210: {
          ChooseItem = input.ReadString();
          break;
        }
        case 218: {
          GoodsName = input.ReadString();
          break;
        }
        case 224: {
          FixOpenTimeStart = input.ReadInt64();
          break;
        }
        case 232: {
          FixOpenTimeEnd = input.ReadInt64();
          break;
        }
        case 240: {
          Sortid = input.ReadInt32();
          break;
        }
      }
    }
  }
}
/// <summary>
/// A wrapper whose only content is a repeated list of SingleChargeRebateProto records. An empty
/// list encodes to zero bytes.
/// </summary>
public sealed class SingleChargeRebatesProto : ProtoMessage<SingleChargeRebatesProto>, pb::IMessage<SingleChargeRebatesProto> {
  private static readonly pb::MessageParser<SingleChargeRebatesProto> _parser = new pb::MessageParser<SingleChargeRebatesProto>(() => new SingleChargeRebatesProto());
  public static pb::MessageParser<SingleChargeRebatesProto> Parser { get { return _parser; } }

  public SingleChargeRebatesProto() {
  }

  public const int ChargeRebateFieldNumber = 1;
  /// <summary>
  /// The tag is field 1 with wire type 2: 1 &lt;&lt; 3 | 2 = 10. Each record is written
  /// length-prefixed and read back through SingleChargeRebateProto's static parser.
  /// </summary>
  private static readonly pb::FieldCodec<global::Proto.SingleChargeRebateProto> _repeated_chargeRebate_codec
      = pb::FieldCodec.ForMessage(10, global::Proto.SingleChargeRebateProto.Parser);
  private readonly pbc::RepeatedField<global::Proto.SingleChargeRebateProto> chargeRebate_ = new pbc::RepeatedField<global::Proto.SingleChargeRebateProto>();
  public pbc::RepeatedField<global::Proto.SingleChargeRebateProto> ChargeRebate {
    get { return chargeRebate_; }
  }

  public void WriteTo(pb::CodedOutputStream output) {
    // Writes one tagged, length-prefixed entry per record, in list order.
    chargeRebate_.WriteTo(output, _repeated_chargeRebate_codec);
  }

  public int CalculateSize() {
    int size = 0;
    size += chargeRebate_.CalculateSize(_repeated_chargeRebate_codec);
    return size;
  }

  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 10: {
          // Appends one decoded record per tag-10 occurrence. Records already in the list stay in
          // place.
          chargeRebate_.AddEntriesFrom(input, _repeated_chargeRebate_codec);
          break;
        }
      }
    }
  }
}
/// <summary>
/// One rebate record: an id, two int lists, two flags and a 64-bit start time. Zero and false are
/// treated as unset and are not encoded.
/// </summary>
public sealed class SingleChargeRebateProto : ProtoMessage<SingleChargeRebateProto>, pb::IMessage<SingleChargeRebateProto> {
  private static readonly pb::MessageParser<SingleChargeRebateProto> _parser = new pb::MessageParser<SingleChargeRebateProto>(() => new SingleChargeRebateProto());
  public static pb::MessageParser<SingleChargeRebateProto> Parser { get { return _parser; } }

  public SingleChargeRebateProto() {
  }

  public const int IdFieldNumber = 1;
  private int id_;
  public int Id {
    get { return id_; }
    set { id_ = value; }
  }

  public const int TimesFieldNumber = 2;
  /// <summary>
  /// Tag 18 is field 2 with wire type 2, so the ints are written packed: one tag, a total length,
  /// then the varints back to back. An empty list writes nothing.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_times_codec
      = pb::FieldCodec.ForInt32(18);
  private readonly pbc::RepeatedField<int> times_ = new pbc::RepeatedField<int>();
  public pbc::RepeatedField<int> Times {
    get { return times_; }
  }

  public const int GotFieldNumber = 3;
  /// <summary>
  /// Same packed layout for field 3: 3 &lt;&lt; 3 | 2 = 26.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_got_codec
      = pb::FieldCodec.ForInt32(26);
  private readonly pbc::RepeatedField<int> got_ = new pbc::RepeatedField<int>();
  public pbc::RepeatedField<int> Got {
    get { return got_; }
  }

  public const int FreePrizeStatusFieldNumber = 4;
  /// <summary>
  /// Bools are written as a one-byte varint, and only when true.
  /// </summary>
  private bool freePrizeStatus_;
  public bool FreePrizeStatus {
    get { return freePrizeStatus_; }
    set { freePrizeStatus_ = value; }
  }

  public const int StartTimeFieldNumber = 5;
  private long startTime_;
  public long StartTime {
    get { return startTime_; }
    set { startTime_ = value; }
  }

  public const int IsEndFieldNumber = 6;
  private bool isEnd_;
  public bool IsEnd {
    get { return isEnd_; }
    set { isEnd_ = value; }
  }

  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    // Times and Got are written between Id and FreePrizeStatus, keeping fields 2 and 3 in
    // field-number order.
    times_.WriteTo(output, _repeated_times_codec);
    got_.WriteTo(output, _repeated_got_codec);
    if (FreePrizeStatus != false) {
      output.WriteRawTag(32);
      output.WriteBool(FreePrizeStatus);
    }
    if (StartTime != 0L) {
      output.WriteRawTag(40);
      output.WriteInt64(StartTime);
    }
    if (IsEnd != false) {
      output.WriteRawTag(48);
      output.WriteBool(IsEnd);
    }
  }

  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    size += times_.CalculateSize(_repeated_times_codec);
    size += got_.CalculateSize(_repeated_got_codec);
    if (FreePrizeStatus != false) {
      // One tag byte plus one byte for the encoded true value gives a fixed 2.
      size += 2;
    }
    if (StartTime != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
    }
    if (IsEnd != false) {
      size += 2;
    }
    return size;
  }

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
        // Both encodings of field 2 are accepted: 18 for a packed run and 16 for a single unpacked
        // varint. Either way, AddEntriesFrom appends to Times.
        case 18:
        case 16: {
          times_.AddEntriesFrom(input, _repeated_times_codec);
          break;
        }
        // Field 3 likewise accepts packed (26) and unpacked (24) values, appending to Got.
        case 26:
        case 24: {
          got_.AddEntriesFrom(input, _repeated_got_codec);
          break;
        }
        case 32: {
          FreePrizeStatus = input.ReadBool();
          break;
        }
        case 40: {
          StartTime = input.ReadInt64();
          break;
        }
        case 48: {
          // A later IsEnd occurrence overwrites an earlier one, like the other scalars. The loop
          // then continues until ReadTag returns 0.
          IsEnd = input.ReadBool();
          break; }
      }
    }
  }
}
#endregion Messages
#region Generated service

#endregion
}
#endregion Designer generated code
