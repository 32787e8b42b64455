/*
 * Six sealed message classes are read from and written to the protocol buffers wire format through
 * Google.Protobuf's CodedInputStream and CodedOutputStream. Each one has a static Parser, a public
 * field-number constant and a property per field, and three methods. WriteTo emits fields in
 * field-number order. CalculateSize predicts exactly the bytes WriteTo will emit. MergeFrom reads
 * tags until the stream ends. Messages nest: PetCardPrizeProto holds PetEquipsProto entries, and
 * PetCallClientsProto holds PetCallClientProto entries, whose groups hold PetCallPoolProto
 * entries. Scalars equal to their default (0, false, empty bytes) are never written, so after a
 * round trip an absent field and a zero field look the same.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using scg = global::System.Collections.Generic;
namespace Proto {

  #region Messages
  /// <summary>
  /// One card record: its scalar stats, five repeated int lists, a creation time, and a list of
  /// equipment slots in PetCardPrizeProto entries. Every tag constant below follows the protobuf
  /// rule tag = (field number &lt;&lt; 3) | wire type. For example, Id is field 1 with varint type
  /// 0, which gives 8, and Name is field 2 with length-delimited type 2, which gives 18.
  /// </summary>
  public sealed class PetCardPrizeProto : ProtoMessage<PetCardPrizeProto>, pb::IMessage<PetCardPrizeProto> {
    /// <summary>
    /// One shared parser per type. Its factory lambda creates an empty instance, which the parser
    /// then fills through MergeFrom.
    /// </summary>
    private static readonly pb::MessageParser<PetCardPrizeProto> _parser = new pb::MessageParser<PetCardPrizeProto>(() => new PetCardPrizeProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PetCardPrizeProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int NameFieldNumber = 2;
    /// <summary>
    /// Starts as ByteString.Empty rather than null, so Name.Length can be checked in WriteTo and
    /// CalculateSize without a null test.
    /// </summary>
    private pb::ByteString name_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Name {
      get { return name_; }
      set {
        // A null assignment throws ArgumentNullException, which keeps the empty-not-null invariant
        // that the serializers rely on.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int StarFieldNumber = 3;
    private int star_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    public const int LevelFieldNumber = 4;
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public const int LevelExpFieldNumber = 5;
    private int levelExp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LevelExp {
      get { return levelExp_; }
      set {
        levelExp_ = value;
      }
    }

    /// <summary>
    /// Field numbers up to 15 fit in a one-byte tag, which is why CalculateSize charges 1 byte of
    /// tag overhead for each scalar here.
    /// </summary>
    public const int AttrPct1FieldNumber = 6;
    /// <summary>
    /// Tag 50 is field 6 with wire type 2, so on write the list is emitted packed: one tag, a byte
    /// length, then every value as a varint. An empty list writes nothing.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_attrPct1_codec
        = pb::FieldCodec.ForInt32(50);
    /// <summary>
    /// Readonly and never replaced. Callers add to the list through the getter, and MergeFrom
    /// appends to it rather than clearing it.
    /// </summary>
    private readonly pbc::RepeatedField<int> attrPct1_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> AttrPct1 {
      get { return attrPct1_; }
    }

    public const int AttrPct2FieldNumber = 7;
    private static readonly pb::FieldCodec<int> _repeated_attrPct2_codec
        = pb::FieldCodec.ForInt32(58);
    private readonly pbc::RepeatedField<int> attrPct2_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> AttrPct2 {
      get { return attrPct2_; }
    }

    public const int AttrPct2UpgradeFieldNumber = 8;
    private static readonly pb::FieldCodec<int> _repeated_attrPct2Upgrade_codec
        = pb::FieldCodec.ForInt32(66);
    private readonly pbc::RepeatedField<int> attrPct2Upgrade_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> AttrPct2Upgrade {
      get { return attrPct2Upgrade_; }
    }

    /// <summary>
    /// A plain scalar, unlike the three lists around it. It is written with tag 72 (9 &lt;&lt; 3 |
    /// 0) only when it is non-zero.
    /// </summary>
    public const int AttrPct2UpgradeTimesFieldNumber = 9;
    private int attrPct2UpgradeTimes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttrPct2UpgradeTimes {
      get { return attrPct2UpgradeTimes_; }
      set {
        attrPct2UpgradeTimes_ = value;
      }
    }

    public const int AttrPct1BingoTimesFieldNumber = 10;
    private int attrPct1BingoTimes_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttrPct1BingoTimes {
      get { return attrPct1BingoTimes_; }
      set {
        attrPct1BingoTimes_ = value;
      }
    }

    public const int SpellTypeFieldNumber = 11;
    private static readonly pb::FieldCodec<int> _repeated_spellType_codec
        = pb::FieldCodec.ForInt32(90);
    private readonly pbc::RepeatedField<int> spellType_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SpellType {
      get { return spellType_; }
    }

    public const int SpellLevelFieldNumber = 12;
    private static readonly pb::FieldCodec<int> _repeated_spellLevel_codec
        = pb::FieldCodec.ForInt32(98);
    private readonly pbc::RepeatedField<int> spellLevel_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SpellLevel {
      get { return spellLevel_; }
    }

    public const int ManualSpellTypeFieldNumber = 13;
    private int manualSpellType_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ManualSpellType {
      get { return manualSpellType_; }
      set {
        manualSpellType_ = value;
      }
    }

    public const int IsMarketBuyFieldNumber = 14;
    private bool isMarketBuy_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsMarketBuy {
      get { return isMarketBuy_; }
      set {
        isMarketBuy_ = value;
      }
    }

    /// <summary>
    /// A 64-bit varint. Field 15 is the highest field number whose tag (120) still fits in a single
    /// byte.
    /// </summary>
    public const int CreateTimeFieldNumber = 15;
    private long createTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long CreateTime {
      get { return createTime_; }
      set {
        createTime_ = value;
      }
    }

    /// <summary>
    /// Field 21 is past 15, so its tag 170 (21 &lt;&lt; 3 | 2) needs two varint bytes on the wire.
    /// The repeated codec accounts for that in its own size calculation.
    /// </summary>
    public const int PetEquipsFieldNumber = 21;
    /// <summary>
    /// Message codecs cannot be packed. Each element is written as its own tag 170, followed by a
    /// length prefix and the element's bytes.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.PetEquipsProto> _repeated_petEquips_codec
        = pb::FieldCodec.ForMessage(170, global::Proto.PetEquipsProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.PetEquipsProto> petEquips_ = new pbc::RepeatedField<global::Proto.PetEquipsProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.PetEquipsProto> PetEquips {
      get { return petEquips_; }
    }

    /// <summary>
    /// Appends this message to output without a length prefix. When a message is nested, the outer
    /// WriteMessage adds the prefix.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each default-valued scalar is skipped. For example, Id = 0 emits no bytes, and Id = 5
      // emits tag 8 then the byte 5.
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      // Only non-empty byte content is written. An empty ByteString produces no tag and no length.
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(Name);
      }
      if (Star != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Star);
      }
      if (Level != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Level);
      }
      if (LevelExp != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(LevelExp);
      }
      // The repeated fields are written in place in field-number order, between LevelExp (5) and
      // AttrPct2UpgradeTimes (9), so the byte layout follows field numbers.
      attrPct1_.WriteTo(output, _repeated_attrPct1_codec);
      attrPct2_.WriteTo(output, _repeated_attrPct2_codec);
      attrPct2Upgrade_.WriteTo(output, _repeated_attrPct2Upgrade_codec);
      if (AttrPct2UpgradeTimes != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(AttrPct2UpgradeTimes);
      }
      if (AttrPct1BingoTimes != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(AttrPct1BingoTimes);
      }
      spellType_.WriteTo(output, _repeated_spellType_codec);
      spellLevel_.WriteTo(output, _repeated_spellLevel_codec);
      if (ManualSpellType != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(ManualSpellType);
      }
      // A bool is written only when true, as tag 112 (14 << 3 | 0) followed by a one-byte varint
      // 1.
      if (IsMarketBuy != false) {
        output.WriteRawTag(112);
        output.WriteBool(IsMarketBuy);
      }
      if (CreateTime != 0L) {
        output.WriteRawTag(120);
        output.WriteInt64(CreateTime);
      }
      // Equipment entries come last because their field number (21) is the highest in this
      // message.
      petEquips_.WriteTo(output, _repeated_petEquips_codec);
    }

    /// <summary>
    /// Returns the exact byte count WriteTo produces, using the same skip conditions in the same
    /// order. Any change to one method needs the matching change in the other, or length prefixes
    /// computed from this value will be wrong.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // The 1 is the tag byte. ComputeInt32Size gives the varint length: 1 byte for 0 to 127, 2
        // bytes for 128 to 16383, and 10 bytes for any negative value, since negatives are
        // sign-extended to 64 bits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Name);
      }
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (LevelExp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LevelExp);
      }
      // Packed-list sizes include the tag, the length prefix and every value's varint. An empty
      // list adds 0.
      size += attrPct1_.CalculateSize(_repeated_attrPct1_codec);
      size += attrPct2_.CalculateSize(_repeated_attrPct2_codec);
      size += attrPct2Upgrade_.CalculateSize(_repeated_attrPct2Upgrade_codec);
      if (AttrPct2UpgradeTimes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttrPct2UpgradeTimes);
      }
      if (AttrPct1BingoTimes != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AttrPct1BingoTimes);
      }
      size += spellType_.CalculateSize(_repeated_spellType_codec);
      size += spellLevel_.CalculateSize(_repeated_spellLevel_codec);
      if (ManualSpellType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ManualSpellType);
      }
      if (IsMarketBuy != false) {
        // A tag byte plus a single varint byte, because a true bool always encodes as 1.
        size += 1 + 1;
      }
      if (CreateTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(CreateTime);
      }
      size += petEquips_.CalculateSize(_repeated_petEquips_codec);
      return size;
    }

    /// <summary>
    /// Merges wire data into this instance instead of replacing it. Scalars read later overwrite
    /// earlier values, and lists keep their existing entries and have new ones added.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input or of the current length-limited submessage, and
      // that ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // An unrecognised tag, such as a field added by a newer sender, has its value skipped
          // and discarded. It is not kept and will not be written back out.
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 18: {
            // ReadBytes reads a length prefix and then that many bytes. A repeated tag 18 replaces
            // the earlier Name.
            Name = input.ReadBytes();
            break;
          }
          case 24: {
            Star = input.ReadInt32();
            break;
          }
          case 32: {
            Level = input.ReadInt32();
            break;
          }
          case 40: {
            LevelExp = input.ReadInt32();
            break;
          }
          // Both encodings of field 6 are accepted: 50 is the packed form WriteTo produces, and 48
          // is one unpacked varint per tag. AddEntriesFrom inspects the wire type to tell which
          // one it is reading.
          case 50:
          case 48: {
            attrPct1_.AddEntriesFrom(input, _repeated_attrPct1_codec);
            break;
          }
          case 58:
          case 56: {
            attrPct2_.AddEntriesFrom(input, _repeated_attrPct2_codec);
            break;
          }
          case 66:
          case 64: {
            attrPct2Upgrade_.AddEntriesFrom(input, _repeated_attrPct2Upgrade_codec);
            break;
          }
          case 72: {
            AttrPct2UpgradeTimes = input.ReadInt32();
            break;
          }
          case 80: {
            AttrPct1BingoTimes = input.ReadInt32();
            break;
          }
          case 90:
          case 88: {
            spellType_.AddEntriesFrom(input, _repeated_spellType_codec);
            break;
          }
          case 98:
          case 96: {
            spellLevel_.AddEntriesFrom(input, _repeated_spellLevel_codec);
            break;
          }
          case 104: {
            ManualSpellType = input.ReadInt32();
            break;
          }
          case 112: {
            IsMarketBuy = input.ReadBool();
            break;
          }
          case 120: {
            CreateTime = input.ReadInt64();
            break;
          }
          // Only the length-delimited tag is valid for message entries. Each occurrence parses one
          // PetEquipsProto and appends it.
          case 170: {
            petEquips_.AddEntriesFrom(input, _repeated_petEquips_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// One equipment slot: an index and an optional item message. Both field numbers are above 15, so
  /// both tags take two bytes on the wire.
  /// </summary>
  public sealed class PetEquipsProto : ProtoMessage<PetEquipsProto>, pb::IMessage<PetEquipsProto> {
    private static readonly pb::MessageParser<PetEquipsProto> _parser = new pb::MessageParser<PetEquipsProto>(() => new PetEquipsProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PetEquipsProto> Parser { get { return _parser; } }

    /// <summary>
    /// Field 21 with varint type gives tag 168, which is 128 or more. Its varint encoding is the
    /// two bytes 168 and 1 (low seven bits 0x28 with the continuation bit set, then 168 &gt;&gt; 7
    /// = 1).
    /// </summary>
    public const int EquipIdxFieldNumber = 21;
    private int equipIdx_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int EquipIdx {
      get { return equipIdx_; }
      set {
        equipIdx_ = value;
      }
    }

    public const int EquipFieldNumber = 22;
    /// <summary>
    /// May be null. Null means the item is absent and nothing is written for field 22. The setter
    /// does not reject null.
    /// </summary>
    private global::Proto.ItemProto equip_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.ItemProto Equip {
      get { return equip_; }
      set {
        equip_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (EquipIdx != 0) {
        // Two-byte raw tag for field 21, matching the 2 bytes of tag overhead counted in
        // CalculateSize.
        output.WriteRawTag(168, 1);
        output.WriteInt32(EquipIdx);
      }
      if (equip_ != null) {
        // Tag 178, 1 is field 22 length-delimited (22 << 3 | 2 = 178). WriteMessage writes the
        // item's size as a prefix, then the item.
        output.WriteRawTag(178, 1);
        output.WriteMessage(Equip);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (EquipIdx != 0) {
        // The 2 here is the two-byte tag. The single-byte-tag classes use 1 instead.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(EquipIdx);
      }
      if (equip_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(Equip);
      }
      return size;
    }

    /// <summary>
    /// MergeFrom on a CodedInputStream compares tags as their decoded uint values, so the case
    /// labels are 168 and 178 even though each spans two bytes on the wire.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 168: {
            EquipIdx = input.ReadInt32();
            break;
          }
          case 178: {
            // An existing Equip is merged into rather than replaced. If field 22 appears twice,
            // the two item payloads combine as protobuf merge semantics dictate.
            if (equip_ == null) {
              equip_ = new global::Proto.ItemProto();
            }
            input.ReadMessage(equip_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// A container holding only a list of PetCallClientProto entries under field 1.
  /// </summary>
  public sealed class PetCallClientsProto : ProtoMessage<PetCallClientsProto>, pb::IMessage<PetCallClientsProto> {
    private static readonly pb::MessageParser<PetCallClientsProto> _parser = new pb::MessageParser<PetCallClientsProto>(() => new PetCallClientsProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PetCallClientsProto> Parser { get { return _parser; } }

    public const int PetCallFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 length-delimited. Each entry carries its own tag and length prefix.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.PetCallClientProto> _repeated_petCall_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.PetCallClientProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.PetCallClientProto> petCall_ = new pbc::RepeatedField<global::Proto.PetCallClientProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.PetCallClientProto> PetCall {
      get { return petCall_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes nothing when the list is empty, so an empty container serializes to zero bytes.
      petCall_.WriteTo(output, _repeated_petCall_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += petCall_.CalculateSize(_repeated_petCall_codec);
      return size;
    }

    /// <summary>
    /// Each tag 10 appends one parsed entry. Parsing the same bytes into a non-empty instance
    /// therefore adds to the list instead of replacing it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            petCall_.AddEntriesFrom(input, _repeated_petCall_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// One call entry: an id, two 64-bit times, an optional cost message, three lists of nested
  /// messages, and a list of strings.
  /// </summary>
  public sealed class PetCallClientProto : ProtoMessage<PetCallClientProto>, pb::IMessage<PetCallClientProto> {
    private static readonly pb::MessageParser<PetCallClientProto> _parser = new pb::MessageParser<PetCallClientProto>(() => new PetCallClientProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PetCallClientProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int StartTimeFieldNumber = 2;
    private long startTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long StartTime {
      get { return startTime_; }
      set {
        startTime_ = value;
      }
    }

    public const int EndTimeFieldNumber = 3;
    private long endTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    public const int CostFieldNumber = 4;
    /// <summary>
    /// Optional submessage. Null is left unwritten, and on read it is created on first use.
    /// </summary>
    private global::Proto.CostProto cost_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.CostProto Cost {
      get { return cost_; }
      set {
        cost_ = value;
      }
    }

    public const int GroupFieldNumber = 5;
    private static readonly pb::FieldCodec<global::Proto.PetCallGroupProto> _repeated_group_codec
        = pb::FieldCodec.ForMessage(42, global::Proto.PetCallGroupProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.PetCallGroupProto> group_ = new pbc::RepeatedField<global::Proto.PetCallGroupProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.PetCallGroupProto> Group {
      get { return group_; }
    }

    public const int TargetFieldNumber = 6;
    private static readonly pb::FieldCodec<global::Proto.PetCallQualityTargetProto> _repeated_target_codec
        = pb::FieldCodec.ForMessage(50, global::Proto.PetCallQualityTargetProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.PetCallQualityTargetProto> target_ = new pbc::RepeatedField<global::Proto.PetCallQualityTargetProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.PetCallQualityTargetProto> Target {
      get { return target_; }
    }

    public const int PromiseFieldNumber = 7;
    private static readonly pb::FieldCodec<global::Proto.PetCallPromiseProto> _repeated_promise_codec
        = pb::FieldCodec.ForMessage(58, global::Proto.PetCallPromiseProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.PetCallPromiseProto> promise_ = new pbc::RepeatedField<global::Proto.PetCallPromiseProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.PetCallPromiseProto> Promise {
      get { return promise_; }
    }

    public const int ClientParamFieldNumber = 8;
    /// <summary>
    /// Tag 66 is field 8 length-delimited. Strings are never packed, so each element gets its own
    /// tag and a UTF-8 length-prefixed payload.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_clientParam_codec
        = pb::FieldCodec.ForString(66);
    private readonly pbc::RepeatedField<string> clientParam_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> ClientParam {
      get { return clientParam_; }
    }

    /// <summary>
    /// Writes fields 1 to 8 in order. The times are written only when non-zero and Cost only when
    /// non-null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (StartTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(StartTime);
      }
      if (EndTime != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(EndTime);
      }
      // The null test uses the backing field, matching the check in CalculateSize.
      if (cost_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(Cost);
      }
      group_.WriteTo(output, _repeated_group_codec);
      target_.WriteTo(output, _repeated_target_codec);
      promise_.WriteTo(output, _repeated_promise_codec);
      clientParam_.WriteTo(output, _repeated_clientParam_codec);
    }

    /// <summary>
    /// Mirrors WriteTo: each scalar adds a 1-byte tag plus its varint size, Cost adds its
    /// length-prefixed size, and each list adds its own total.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (StartTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
      }
      if (EndTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
      }
      if (cost_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Cost);
      }
      size += group_.CalculateSize(_repeated_group_codec);
      size += target_.CalculateSize(_repeated_target_codec);
      size += promise_.CalculateSize(_repeated_promise_codec);
      size += clientParam_.CalculateSize(_repeated_clientParam_codec);
      return size;
    }

    /// <summary>
    /// Reads Id, the two times and Cost as single values, and appends the four lists entry by
    /// entry.
    /// </summary>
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
            StartTime = input.ReadInt64();
            break;
          }
          case 24: {
            EndTime = input.ReadInt64();
            break;
          }
          // The cost instance is reused when it already exists, so a second tag 34 merges into the
          // first cost instead of discarding it.
          case 34: {
            if (cost_ == null) {
              cost_ = new global::Proto.CostProto();
            }
            input.ReadMessage(cost_);
            break;
          }
          case 42: {
            group_.AddEntriesFrom(input, _repeated_group_codec);
            break;
          }
          case 50: {
            target_.AddEntriesFrom(input, _repeated_target_codec);
            break;
          }
          case 58: {
            promise_.AddEntriesFrom(input, _repeated_promise_codec);
            break;
          }
          // Each tag 66 adds one string. A sender that splits the list across the stream still
          // yields all the strings in arrival order.
          case 66: {
            clientParam_.AddEntriesFrom(input, _repeated_clientParam_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// A group holding three int scalars and a list of PetCallPoolProto entries under field 4 (tag
  /// 34).
  /// </summary>
  public sealed class PetCallGroupProto : ProtoMessage<PetCallGroupProto>, pb::IMessage<PetCallGroupProto> {
    private static readonly pb::MessageParser<PetCallGroupProto> _parser = new pb::MessageParser<PetCallGroupProto>(() => new PetCallGroupProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PetCallGroupProto> Parser { get { return _parser; } }

    public const int WeightFieldNumber = 1;
    private int weight_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Weight {
      get { return weight_; }
      set {
        weight_ = value;
      }
    }

    public const int TypeFieldNumber = 2;
    private int type_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public const int PetQualityFieldNumber = 3;
    private int petQuality_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PetQuality {
      get { return petQuality_; }
      set {
        petQuality_ = value;
      }
    }

    public const int PoolFieldNumber = 4;
    /// <summary>
    /// Tag 34 is 4 &lt;&lt; 3 | 2. Each pool entry is a separate length-delimited message.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.PetCallPoolProto> _repeated_pool_codec
        = pb::FieldCodec.ForMessage(34, global::Proto.PetCallPoolProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.PetCallPoolProto> pool_ = new pbc::RepeatedField<global::Proto.PetCallPoolProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.PetCallPoolProto> Pool {
      get { return pool_; }
    }

    /// <summary>
    /// Fields are written in number order. Zero scalars are omitted, and the pool list follows the
    /// scalars.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Weight != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Weight);
      }
      if (Type != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Type);
      }
      if (PetQuality != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(PetQuality);
      }
      pool_.WriteTo(output, _repeated_pool_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Weight != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Weight);
      }
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (PetQuality != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PetQuality);
      }
      size += pool_.CalculateSize(_repeated_pool_codec);
      return size;
    }

    /// <summary>
    /// Handles the same four tags that WriteTo emits. Any other tag is skipped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Weight = input.ReadInt32();
            break;
          }
          case 16: {
            Type = input.ReadInt32();
            break;
          }
          case 24: {
            PetQuality = input.ReadInt32();
            break;
          }
          case 34: {
            pool_.AddEntriesFrom(input, _repeated_pool_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// A leaf message of three int scalars with single-byte tags 8, 16 and 24. It holds no nested
  /// messages.
  /// </summary>
  public sealed class PetCallPoolProto : ProtoMessage<PetCallPoolProto>, pb::IMessage<PetCallPoolProto> {
    private static readonly pb::MessageParser<PetCallPoolProto> _parser = new pb::MessageParser<PetCallPoolProto>(() => new PetCallPoolProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PetCallPoolProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int CountFieldNumber = 2;
    private int count_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    public const int WeightFieldNumber = 3;
    private int weight_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Weight {
      get { return weight_; }
      set {
        weight_ = value;
      }
    }

    /// <summary>
    /// An instance with all three values at zero writes no bytes at all.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
      if (Weight != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Weight);
      }
    }

    /// <summary>
    /// Each non-zero value costs 1 tag byte plus its varint length. For example, Id = 300 and Count
    /// = 0 give 1 + 2 = 3 bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      if (Weight != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Weight);
      }
      return size;
    }

    /// <summary>
    /// Absent fields keep their current values. Because nothing is reset first, parsing into a
    /// reused instance can leave old values in place.
    /// </summary>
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
            Count = input.ReadInt32();
            break;
          }
          case 24: {
            Weight = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  #endregion

}
#endregion Designer generated code
