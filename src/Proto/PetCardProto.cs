/*
 * Holds the full state of one pet card and converts it to and from protobuf wire format. The state
 * covers identity, name bytes, star and level values, several lists of attribute percentages and
 * spells, timers, a flag and equipment entries. WriteTo emits the fields in field-number order,
 * CalculateSize predicts the same byte count, and MergeFrom decodes tags in a switch until it
 * reads 0. Fields 1 to 15 have one-byte tags and fields 16 to 21 have two-byte tags, which is why
 * the size sums add 1 or 2. Equipment entries are nested PetEquipsProto messages read through that
 * type's Parser.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class PetCardProto : ProtoMessage<PetCardProto>, pb::IMessage<PetCardProto> {
    /// <summary>
    /// Shared by every instance; its factory supplies the empty message that MergeFrom fills.
    /// </summary>
    private static readonly pb::MessageParser<PetCardProto> _parser = new pb::MessageParser<PetCardProto>(() => new PetCardProto());
    /// <summary>
    /// Name starts as the empty byte string rather than null, so Name.Length can be read before any
    /// value is set.
    /// </summary>
    private pb::ByteString name_ = pb::ByteString.Empty;
    /// <summary>
    /// The lists are readonly fields exposed only through getters; callers change their contents,
    /// never the list objects themselves.
    /// </summary>
    private readonly pbc::RepeatedField<int> attrPct1_ = new pbc::RepeatedField<int>();
    private readonly pbc::RepeatedField<int> attrPct2_ = new pbc::RepeatedField<int>();
    private readonly pbc::RepeatedField<int> attrPct2Upgrade_ = new pbc::RepeatedField<int>();
    private readonly pbc::RepeatedField<int> spellType_ = new pbc::RepeatedField<int>();
    private readonly pbc::RepeatedField<int> spellLevel_ = new pbc::RepeatedField<int>();
    private readonly pbc::RepeatedField<global::Proto.PetEquipsProto> petEquips_ = new pbc::RepeatedField<global::Proto.PetEquipsProto>();
    /// <summary>
    /// Each int list codec uses the length-delimited tag (n &lt;&lt; 3) | 2, so these lists are
    /// written packed: 58 for field 7, 66 for 8, 74 for 9, 98 for 12 and 106 for 13.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_attrPct1_codec = pb::FieldCodec.ForInt32(58);
    private static readonly pb::FieldCodec<int> _repeated_attrPct2_codec = pb::FieldCodec.ForInt32(66);
    private static readonly pb::FieldCodec<int> _repeated_attrPct2Upgrade_codec = pb::FieldCodec.ForInt32(74);
    private static readonly pb::FieldCodec<int> _repeated_spellType_codec = pb::FieldCodec.ForInt32(98);
    private static readonly pb::FieldCodec<int> _repeated_spellLevel_codec = pb::FieldCodec.ForInt32(106);
    /// <summary>
    /// 170 is (21 &lt;&lt; 3) | 2, which takes two bytes as a varint; the message codec counts both
    /// bytes for every equipment entry.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.PetEquipsProto> _repeated_petEquips_codec = pb::FieldCodec.ForMessage(170, global::Proto.PetEquipsProto.Parser);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PetCardProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PetCardProto> Parser { get { return _parser; } }

    public const int IdxFieldNumber = 1;
    private int idx_;
    /// <summary>
    ///角色的唯一标示
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Idx {
      get { return idx_; }
      set {
        idx_ = value;
      }
    }

    public const int IdFieldNumber = 2;
    private int id_;
    /// <summary>
    ///宠物的种族id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int NameFieldNumber = 3;
    /// <summary>
    ///宠物名字
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Name {
      get { return name_; }
      set {
        // Assigning null throws instead of storing it, which keeps the Name.Length checks in
        // WriteTo and CalculateSize from failing.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int StarFieldNumber = 4;
    private int star_;
    /// <summary>
    ///宠物星级
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    public const int LevelFieldNumber = 5;
    private int level_;
    /// <summary>
    ///宠物阶级
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public const int LevelExpFieldNumber = 6;
    private int levelExp_;
    /// <summary>
    ///宠物阶级经验值
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int LevelExp {
      get { return levelExp_; }
      set {
        levelExp_ = value;
      }
    }

    public const int AttrPct1FieldNumber = 7;
    /// <summary>
    ///系统属性百分比
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> AttrPct1 {
      get { return attrPct1_; }
    }

    public const int AttrPct2FieldNumber = 8;
    /// <summary>
    ///玩家自定义属性百分比
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> AttrPct2 {
      get { return attrPct2_; }
    }

    public const int AttrPct2UpgradeFieldNumber = 9;
    /// <summary>
    /// 宠物精炼后属性加成
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> AttrPct2Upgrade {
      get { return attrPct2Upgrade_; }
    }

    public const int AttrPct2UpgradeTimesFieldNumber = 10;
    private int attrPct2UpgradeTimes_;
    /// <summary>
    ///宠物精炼次数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttrPct2UpgradeTimes {
      get { return attrPct2UpgradeTimes_; }
      set {
        attrPct2UpgradeTimes_ = value;
      }
    }

    public const int AttrPct1BingoTimesFieldNumber = 11;
    private int attrPct1BingoTimes_;
    /// <summary>
    ///宠物use的次数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int AttrPct1BingoTimes {
      get { return attrPct1BingoTimes_; }
      set {
        attrPct1BingoTimes_ = value;
      }
    }

    public const int SpellTypeFieldNumber = 12;
    /// <summary>
    ///宠物技能
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SpellType {
      get { return spellType_; }
    }

    public const int SpellLevelFieldNumber = 13;
    /// <summary>
    ///宠物技能等级
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SpellLevel {
      get { return spellLevel_; }
    }

    public const int ManualSpellTypeFieldNumber = 14;
    private int manualSpellType_;
    /// <summary>
    ///宠物手动学的技能
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ManualSpellType {
      get { return manualSpellType_; }
      set {
        manualSpellType_ = value;
      }
    }

    public const int TeamIDFieldNumber = 15;
    private int teamID_;
    /// <summary>
    ///宠物归属玩家的组织id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TeamID {
      get { return teamID_; }
      set {
        teamID_ = value;
      }
    }

    public const int CreateTimeFieldNumber = 16;
    private long createTime_;
    /// <summary>
    ///宠物创建时间
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long CreateTime {
      get { return createTime_; }
      set {
        createTime_ = value;
      }
    }

    public const int DeathCdFieldNumber = 17;
    private long deathCd_;
    /// <summary>
    ///宠物阵亡重生CD
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long DeathCd {
      get { return deathCd_; }
      set {
        deathCd_ = value;
      }
    }

    public const int AngryFieldNumber = 18;
    private int angry_;
    /// <summary>
    ///宠物的愤怒值，5，15，25，35，45，55
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Angry {
      get { return angry_; }
      set {
        angry_ = value;
      }
    }

    public const int CallbackTimeFieldNumber = 19;
    private long callbackTime_;
    /// <summary>
    /// 宠物召回时间
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long CallbackTime {
      get { return callbackTime_; }
      set {
        callbackTime_ = value;
      }
    }

    public const int IsMarketBuyFieldNumber = 20;
    private bool isMarketBuy_;
    /// <summary>
    /// 宠物是否市场购买
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsMarketBuy {
      get { return isMarketBuy_; }
      set {
        isMarketBuy_ = value;
      }
    }

    public const int PetEquipsFieldNumber = 21;
    /// <summary>
    /// 宠物装备
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.PetEquipsProto> PetEquips {
      get { return petEquips_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Idx != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Idx);
      }
      if (Id != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Id);
      }
      // Name is tested by byte length, so an empty name is not written and decodes back to the
      // empty default.
      if (Name.Length != 0) {
        output.WriteRawTag(26);
        // WriteBytes writes a length prefix followed by the raw bytes; no text encoding is applied
        // here.
        output.WriteBytes(Name);
      }
      if (Star != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Star);
      }
      if (Level != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Level);
      }
      if (LevelExp != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(LevelExp);
      }
      // An empty list writes nothing, and a non-empty one writes its tag (58 here), the total byte
      // length, then each value.
      attrPct1_.WriteTo(output, _repeated_attrPct1_codec);
      attrPct2_.WriteTo(output, _repeated_attrPct2_codec);
      attrPct2Upgrade_.WriteTo(output, _repeated_attrPct2Upgrade_codec);
      // One-byte tags continue up to field 15: 80 for field 10, 88 for 11, 112 for 14 and 120 for
      // 15.
      if (AttrPct2UpgradeTimes != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(AttrPct2UpgradeTimes);
      }
      if (AttrPct1BingoTimes != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(AttrPct1BingoTimes);
      }
      spellType_.WriteTo(output, _repeated_spellType_codec);
      // SpellType and SpellLevel are separate lists written one after the other, and nothing here
      // ties their lengths together.
      spellLevel_.WriteTo(output, _repeated_spellLevel_codec);
      if (ManualSpellType != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(ManualSpellType);
      }
      if (TeamID != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(TeamID);
      }
      if (CreateTime != 0L) {
        // Field 16 with varint type gives tag 128, which needs two varint bytes, 0x80 then 0x01,
        // passed here as 128 and 1.
        output.WriteRawTag(128, 1);
        output.WriteInt64(CreateTime);
      }
      if (DeathCd != 0L) {
        // Fields 17 to 20 follow the same scheme with first bytes 136, 144, 152 and 160, each
        // followed by a second byte of 1.
        output.WriteRawTag(136, 1);
        output.WriteInt64(DeathCd);
      }
      if (Angry != 0) {
        output.WriteRawTag(144, 1);
        output.WriteInt32(Angry);
      }
      if (CallbackTime != 0L) {
        output.WriteRawTag(152, 1);
        output.WriteInt64(CallbackTime);
      }
      // Only true is written; false is the default, so an absent field reads back as false.
      if (IsMarketBuy != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(IsMarketBuy);
      }
      // Each equipment entry is written as tag 170 followed by its own length and bytes, one entry
      // per element.
      petEquips_.WriteTo(output, _repeated_petEquips_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Every branch here mirrors a branch in WriteTo in the same order, so the total matches
      // exactly the bytes WriteTo produces.
      int size = 0;
      if (Idx != 0) {
        // The size is 1 tag byte plus the varint length of the value: Idx 5 gives 1 + 1 = 2, and
        // any negative Idx gives 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Idx);
      }
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Name.Length != 0) {
        // ComputeBytesSize counts the length prefix and the bytes, so a 20-byte name costs 1 + (1
        // + 20) = 22.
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
      // A packed list's size includes its tag and length prefix and is 0 for an empty list,
      // matching WriteTo.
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
      if (TeamID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TeamID);
      }
      if (CreateTime != 0L) {
        // Fields 16 and above have two tag bytes; for example, CreateTime 1 costs 2 + 1 = 3 bytes.
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(CreateTime);
      }
      if (DeathCd != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(DeathCd);
      }
      if (Angry != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(Angry);
      }
      if (CallbackTime != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(CallbackTime);
      }
      if (IsMarketBuy != false) {
        // This is two tag bytes plus the one byte that encodes true.
        size += 2 + 1;
      }
      // For each entry, a message list counts two tag bytes, a length prefix and the entry's own
      // size.
      size += petEquips_.CalculateSize(_repeated_petEquips_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Each case matches the whole decoded tag value, so two-byte tags such as 128 appear here as
      // single numbers.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown fields are skipped and not stored anywhere, so writing the message again
          // leaves them out.
          default:
            input.SkipLastField();
            break;
          case 8: {
            Idx = input.ReadInt32();
            break;
          }
          case 16: {
            Id = input.ReadInt32();
            break;
          }
          case 26: {
            // A later Name occurrence replaces the earlier one.
            Name = input.ReadBytes();
            break;
          }
          case 32: {
            Star = input.ReadInt32();
            break;
          }
          case 40: {
            Level = input.ReadInt32();
            break;
          }
          case 48: {
            LevelExp = input.ReadInt32();
            break;
          }
          // Each list accepts its packed tag and its plain varint tag (56 for field 7), so either
          // encoding is read, and values from repeated occurrences are appended.
          case 58:
          case 56: {
            attrPct1_.AddEntriesFrom(input, _repeated_attrPct1_codec);
            break;
          }
          case 66:
          case 64: {
            attrPct2_.AddEntriesFrom(input, _repeated_attrPct2_codec);
            break;
          }
          case 74:
          case 72: {
            attrPct2Upgrade_.AddEntriesFrom(input, _repeated_attrPct2Upgrade_codec);
            break;
          }
          case 80: {
            AttrPct2UpgradeTimes = input.ReadInt32();
            break;
          }
          case 88: {
            AttrPct1BingoTimes = input.ReadInt32();
            break;
          }
          case 98:
          case 96: {
            spellType_.AddEntriesFrom(input, _repeated_spellType_codec);
            break;
          }
          case 106:
          case 104: {
            spellLevel_.AddEntriesFrom(input, _repeated_spellLevel_codec);
            break;
          }
          case 112: {
            ManualSpellType = input.ReadInt32();
            break;
          }
          case 120: {
            TeamID = input.ReadInt32();
            break;
          }
          // Tag 128 arrives already decoded into one uint; CreateTime, DeathCd and CallbackTime
          // are 64-bit and are read with ReadInt64.
          case 128: {
            CreateTime = input.ReadInt64();
            break;
          }
          case 136: {
            DeathCd = input.ReadInt64();
            break;
          }
          case 144: {
            Angry = input.ReadInt32();
            break;
          }
          case 152: {
            CallbackTime = input.ReadInt64();
            break;
          }
          case 160: {
            // ReadBool treats any non-zero varint as true.
            IsMarketBuy = input.ReadBool();
            break;
          }
          // Each tag 170 occurrence yields one PetEquipsProto, parsed from its length-delimited
          // bytes and appended to the list.
          case 170: {
            petEquips_.AddEntriesFrom(input, _repeated_petEquips_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
