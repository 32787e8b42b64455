/*
 * Defines the protobuf wire format for game items and two related records: an item with id, count
 * and a bound flag plus optional nested card, equipment, weapon-soul and immortal-stone parts; a
 * level with experience; and a list of limited-exchange entries that each hold an item list. Every
 * class pairs WriteTo, CalculateSize and MergeFrom over the same tags, so changing a field's
 * number or type means changing all three methods and the field-number constant together. Writing
 * skips each field that holds its default (zero, false, null or empty), and reading sets only the
 * fields whose tags appear, so an omitted field reads back as its default. Nested messages are
 * created lazily while reading and merged into any instance already present. The repeated-message
 * codecs build their list elements through the element type's static Parser.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  /// <summary>
  ///物品
  /// </summary>
  public sealed class ItemProto : ProtoMessage<ItemProto>, pb::IMessage<ItemProto> {
    /// <summary>
    /// Shared parser. Its factory at the end of the class returns a fresh, all-default ItemProto,
    /// and the parser merges the input into that instance.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ItemProto> Parser { get { return _parser; } }

    /// <summary>道具Id</summary>
    public const int IdFieldNumber = 1;
    /// <summary>
    /// Item id. 0 is the default and is never written, so on the wire an id of 0 looks the same as
    /// no id.
    /// </summary>
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>道具数量</summary>
    public const int CountFieldNumber = 2;
    /// <summary>
    /// Sent as a signed int32 varint. A negative count still round-trips, but ComputeInt32Size
    /// counts it as ten bytes.
    /// </summary>
    private int count_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    /// <summary>是否绑定</summary>
    public const int BoundFieldNumber = 3;
    /// <summary>
    /// Only true is serialized. False is the default and produces no bytes.
    /// </summary>
    private bool bound_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Bound {
      get { return bound_; }
      set {
        bound_ = value;
      }
    }

    /// <summary>卡牌物品属性</summary>
    public const int PokerFieldNumber = 10;
    /// <summary>
    /// Null means the item has no card part. Nothing in this class stops more than one of the four
    /// nested parts (fields 10 to 13) from being set, and WriteTo sends every part that is not
    /// null.
    /// </summary>
    private global::Proto.PokerProto poker_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.PokerProto Poker {
      get { return poker_; }
      set {
        poker_ = value;
      }
    }

    /// <summary>装备物品属性</summary>
    public const int EquipFieldNumber = 11;
    /// <summary>
    /// Like the card part, this stays null until it is assigned or until MergeFrom sees its tag.
    /// </summary>
    private global::Proto.EquipProto equip_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.EquipProto Equip {
      get { return equip_; }
      set {
        equip_ = value;
      }
    }

    /// <summary>武魂物品属性</summary>
    public const int WeaponSoulFieldNumber = 12;
    private global::Proto.WeaponSoulProto weaponSoul_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.WeaponSoulProto WeaponSoul {
      get { return weaponSoul_; }
      set {
        weaponSoul_ = value;
      }
    }

    /// <summary>仙石物品属性</summary>
    public const int ImmortalStoneFieldNumber = 13;
    /// <summary>
    /// Field 13 is the highest number in this class. Every field number stays at or below 15, which
    /// keeps each tag to the single byte that CalculateSize counts as "1 +".
    /// </summary>
    private global::Proto.ImmortalStoneProto immortalStone_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.ImmortalStoneProto ImmortalStone {
      get { return immortalStone_; }
      set {
        immortalStone_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order. Tag 8 is field 1 shifted left three
      // bits with wire type 0 (varint).
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
      if (Bound != false) {
        output.WriteRawTag(24);
        output.WriteBool(Bound);
      }
      if (poker_ != null) {
        // Tag 82 = 10 << 3 | 2, which is field 10 with wire type 2. WriteMessage therefore emits
        // the card part's byte length before its contents.
        output.WriteRawTag(82);
        output.WriteMessage(Poker);
      }
      if (equip_ != null) {
        // Tags 90, 98 and 106 follow the same rule for fields 11, 12 and 13 (field * 8 + 2).
        output.WriteRawTag(90);
        output.WriteMessage(Equip);
      }
      if (weaponSoul_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(WeaponSoul);
      }
      if (immortalStone_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(ImmortalStone);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // The result must match WriteTo byte for byte. Each present field adds one tag byte plus the
      // size of its encoded value, and default fields add nothing.
      int size = 0;
      if (Id != 0) {
        // Example: Id = 300 encodes as the varint AC 02, so this line adds 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      if (Bound != false) {
        // A bool takes one tag byte and one value byte.
        size += 1 + 1;
      }
      if (poker_ != null) {
        // ComputeMessageSize includes the length prefix. A card part with 5 bytes of content
        // therefore adds 1 + 1 + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Poker);
      }
      if (equip_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Equip);
      }
      if (weaponSoul_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(WeaponSoul);
      }
      if (immortalStone_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(ImmortalStone);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, or at the end of the current nested message's
      // limit, and that ends the loop.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags are skipped, and their data is not kept on this object. This
            // includes a known field number sent with a different wire type, because that produces
            // a different tag value.
            input.SkipLastField();
            break;
          case 8: {
            // Scalars overwrite the current value, so if the same tag appears twice the last one
            // wins.
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            Count = input.ReadInt32();
            break;
          }
          case 24: {
            Bound = input.ReadBool();
            break;
          }
          case 82: {
            // Reusing an existing instance means a second occurrence of field 10, or a merge into
            // an item that already has a card part, merges into that part instead of replacing it.
            if (poker_ == null) {
              poker_ = new global::Proto.PokerProto();
            }
            input.ReadMessage(poker_);
            break;
          }
          case 90: {
            if (equip_ == null) {
              equip_ = new global::Proto.EquipProto();
            }
            input.ReadMessage(equip_);
            break;
          }
          case 98: {
            if (weaponSoul_ == null) {
              weaponSoul_ = new global::Proto.WeaponSoulProto();
            }
            input.ReadMessage(weaponSoul_);
            break;
          }
          case 106: {
            if (immortalStone_ == null) {
              immortalStone_ = new global::Proto.ImmortalStoneProto();
            }
            input.ReadMessage(immortalStone_);
            break;
          }
        }
      }
    }

    /// <summary>
    /// Factory behind Parser. Each parse starts from a new ItemProto whose fields are all at their
    /// defaults.
    /// </summary>
    private static readonly pb::MessageParser<ItemProto> _parser = new pb::MessageParser<ItemProto>(() => { return new ItemProto(); });
  }

  /// <summary>
  ///卡牌
  /// </summary>
  public sealed class PokerProto : ProtoMessage<PokerProto>, pb::IMessage<PokerProto> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PokerProto> Parser { get { return _parser; } }

    /// <summary>强化等级</summary>
    public const int StrengthenFieldNumber = 1;
    /// <summary>
    /// Enhancement level, sent as an int32 varint with tag 8. 0 is not sent.
    /// </summary>
    private int strengthen_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Strengthen {
      get { return strengthen_; }
      set {
        strengthen_ = value;
      }
    }

    /// <summary>当前经验</summary>
    public const int ExpFieldNumber = 2;
    /// <summary>
    /// Card experience is int32 on the wire, unlike LevelProto.Exp, which is int64. Changing the
    /// type here also requires changing the WriteInt32, ComputeInt32Size and ReadInt32 calls below.
    /// </summary>
    private int exp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Exp {
      get { return exp_; }
      set {
        exp_ = value;
      }
    }

    /// <summary>品质属性</summary>
    public const int QualityAttrFieldNumber = 3;
    /// <summary>
    /// Null unless it is assigned or read from input. The same AttrsProto type is also used by
    /// EquipProto and ImmortalStoneProto.
    /// </summary>
    private global::Proto.AttrsProto qualityAttr_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.AttrsProto QualityAttr {
      get { return qualityAttr_; }
      set {
        qualityAttr_ = value;
      }
    }

    /// <summary>是否锁定 true 锁定 false 解锁</summary>
    public const int IsLockedFieldNumber = 4;
    /// <summary>
    /// Only a locked card (true) puts bytes on the wire.
    /// </summary>
    private bool isLocked_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsLocked {
      get { return isLocked_; }
      set {
        isLocked_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Strengthen != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Strengthen);
      }
      if (Exp != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Exp);
      }
      if (qualityAttr_ != null) {
        // Tag 26 = field 3 with wire type 2. The attribute block is written between Exp and
        // IsLocked, following field order.
        output.WriteRawTag(26);
        output.WriteMessage(QualityAttr);
      }
      if (IsLocked != false) {
        // Tag 32 = field 4, varint.
        output.WriteRawTag(32);
        output.WriteBool(IsLocked);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Example: Strengthen 5, Exp 0, no attributes and locked gives 1 + 1 for Strengthen, nothing
      // for Exp, and 1 + 1 for the lock, a total of 4.
      int size = 0;
      if (Strengthen != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Strengthen);
      }
      if (Exp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exp);
      }
      if (qualityAttr_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(QualityAttr);
      }
      if (IsLocked != false) {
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
            Strengthen = input.ReadInt32();
            break;
          }
          case 16: {
            Exp = input.ReadInt32();
            break;
          }
          case 26: {
            // The instance is created only when tag 26 appears, so QualityAttr stays null for a
            // card sent without attributes.
            if (qualityAttr_ == null) {
              qualityAttr_ = new global::Proto.AttrsProto();
            }
            input.ReadMessage(qualityAttr_);
            break;
          }
          case 32: {
            IsLocked = input.ReadBool();
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<PokerProto> _parser = new pb::MessageParser<PokerProto>(() => { return new PokerProto(); });
  }

  /// <summary>
  ///装备
  /// </summary>
  public sealed class EquipProto : ProtoMessage<EquipProto>, pb::IMessage<EquipProto> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EquipProto> Parser { get { return _parser; } }

    /// <summary>品质属性</summary>
    public const int QualityAttrFieldNumber = 1;
    private global::Proto.AttrsProto qualityAttr_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.AttrsProto QualityAttr {
      get { return qualityAttr_; }
      set {
        qualityAttr_ = value;
      }
    }

    /// <summary>品质属性锁</summary>
    public const int QualityAttrLockFieldNumber = 2;
    /// <summary>
    /// Starts as the empty ByteString and is never null, because the setter's CheckNotNull throws
    /// on null. This is what lets WriteTo and CalculateSize read Length without a null check.
    /// </summary>
    private pb::ByteString qualityAttrLock_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString QualityAttrLock {
      get { return qualityAttrLock_; }
      set {
        qualityAttrLock_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>强化等级</summary>
    public const int QhLevelFieldNumber = 3;
    private int qhLevel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int QhLevel {
      get { return qhLevel_; }
      set {
        qhLevel_ = value;
      }
    }

    /// <summary>强化来源ID</summary>
    public const int CompounderIDFieldNumber = 4;
    /// <summary>
    /// Null until it is assigned or read. It is written only when not null.
    /// </summary>
    private global::Proto.HeroIDProto compounderID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HeroIDProto CompounderID {
      get { return compounderID_; }
      set {
        compounderID_ = value;
      }
    }

    /// <summary>强化者名字</summary>
    public const int CompounderNameFieldNumber = 5;
    /// <summary>
    /// Follows the same rule as QualityAttrLock: it starts as an empty string, the setter rejects
    /// null, and the name is sent only when its length is non-zero.
    /// </summary>
    private string compounderName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string CompounderName {
      get { return compounderName_; }
      set {
        compounderName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>特效id</summary>
    public const int EffectIdFieldNumber = 6;
    /// <summary>
    /// Codec for field 6 with tag 50 (6 &lt;&lt; 3 | 2). Because the tag is length-delimited, the
    /// list is written packed: one tag, one length, then all values.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_effectId_codec
        = pb::FieldCodec.ForInt32(50);
    /// <summary>
    /// Readonly and exposed without a setter. Callers add or clear entries on this same list, and
    /// MergeFrom appends to it.
    /// </summary>
    private readonly pbc::RepeatedField<int> effectId_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> EffectId {
      get { return effectId_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (qualityAttr_ != null) {
        // Tag 10 = field 1 with wire type 2, so the attributes go out length-prefixed.
        output.WriteRawTag(10);
        output.WriteMessage(QualityAttr);
      }
      if (QualityAttrLock.Length != 0) {
        output.WriteRawTag(18);
        // Bytes are written with a length prefix. An empty lock produces nothing.
        output.WriteBytes(QualityAttrLock);
      }
      if (QhLevel != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(QhLevel);
      }
      if (compounderID_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(CompounderID);
      }
      if (CompounderName.Length != 0) {
        output.WriteRawTag(42);
        // WriteString writes the name as UTF-8 with a length prefix. ComputeStringSize below
        // counts the same bytes.
        output.WriteString(CompounderName);
      }
      // Writes nothing for an empty list. Otherwise it writes tag 50, the byte length, then each
      // value as a varint. Example: values 1 and 300 give 50, 3, 01, AC 02.
      effectId_.WriteTo(output, _repeated_effectId_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (qualityAttr_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(QualityAttr);
      }
      if (QualityAttrLock.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(QualityAttrLock);
      }
      if (QhLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(QhLevel);
      }
      if (compounderID_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CompounderID);
      }
      if (CompounderName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(CompounderName);
      }
      // Adds the whole packed block, tag and length included, or 0 when the list is empty.
      size += effectId_.CalculateSize(_repeated_effectId_codec);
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
            if (qualityAttr_ == null) {
              qualityAttr_ = new global::Proto.AttrsProto();
            }
            input.ReadMessage(qualityAttr_);
            break;
          }
          case 18: {
            // Assigned through the setter. ReadBytes returns an empty ByteString for a zero-length
            // field, so the value is never null.
            QualityAttrLock = input.ReadBytes();
            break;
          }
          case 24: {
            QhLevel = input.ReadInt32();
            break;
          }
          case 34: {
            if (compounderID_ == null) {
              compounderID_ = new global::Proto.HeroIDProto();
            }
            input.ReadMessage(compounderID_);
            break;
          }
          case 42: {
            // ReadString decodes the length-prefixed UTF-8 bytes that WriteString produced.
            CompounderName = input.ReadString();
            break;
          }
          // Both encodings of field 6 are accepted: 50 for a packed block and 48 (6 << 3 | 0) for
          // one unpacked varint. Either way entries are appended, so several blocks accumulate in
          // one list.
          case 50:
          case 48: {
            effectId_.AddEntriesFrom(input, _repeated_effectId_codec);
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<EquipProto> _parser = new pb::MessageParser<EquipProto>(() => { return new EquipProto(); });
  }

  /// <summary>
  ///武魂
  /// </summary>
  public sealed class WeaponSoulProto : ProtoMessage<WeaponSoulProto>, pb::IMessage<WeaponSoulProto> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WeaponSoulProto> Parser { get { return _parser; } }

    /// <summary>品阶</summary>
    public const int StarFieldNumber = 1;
    /// <summary>
    /// Rank value, written with tag 8 only when it is non-zero.
    /// </summary>
    private int star_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    /// <summary>阶位</summary>
    public const int LevelFieldNumber = 2;
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>角色ID</summary>
    public const int ActorIdFieldNumber = 3;
    /// <summary>
    /// 0 is the default and is not written, so a soul with actor id 0 cannot be told apart from one
    /// with no actor id.
    /// </summary>
    private int actorId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ActorId {
      get { return actorId_; }
      set {
        actorId_ = value;
      }
    }

    /// <summary>是否操控中 true：操控中 false：未操控</summary>
    public const int IsOperatedFieldNumber = 4;
    private bool isOperated_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsOperated {
      get { return isOperated_; }
      set {
        isOperated_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Four scalar fields with tags 8, 16, 24 and 32 (fields 1 to 4, all varint). There are no
      // nested messages, so no length prefixes are written.
      if (Star != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Star);
      }
      if (Level != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Level);
      }
      if (ActorId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ActorId);
      }
      if (IsOperated != false) {
        output.WriteRawTag(32);
        output.WriteBool(IsOperated);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Example: Star 3, Level 2, ActorId 0 and IsOperated true gives 2 + 2 + 0 + 2 = 6 bytes.
      int size = 0;
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (ActorId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActorId);
      }
      if (IsOperated != false) {
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          // Any tag other than the four handled below is skipped, and its data is dropped.
          default:
            input.SkipLastField();
            break;
          case 8: {
            Star = input.ReadInt32();
            break;
          }
          case 16: {
            Level = input.ReadInt32();
            break;
          }
          case 24: {
            ActorId = input.ReadInt32();
            break;
          }
          case 32: {
            IsOperated = input.ReadBool();
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<WeaponSoulProto> _parser = new pb::MessageParser<WeaponSoulProto>(() => { return new WeaponSoulProto(); });
  }

  /// <summary>
  ///仙石
  /// </summary>
  public sealed class ImmortalStoneProto : ProtoMessage<ImmortalStoneProto>, pb::IMessage<ImmortalStoneProto> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ImmortalStoneProto> Parser { get { return _parser; } }

    /// <summary>品质属性</summary>
    public const int QualityAttrFieldNumber = 1;
    private global::Proto.AttrsProto qualityAttr_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.AttrsProto QualityAttr {
      get { return qualityAttr_; }
      set {
        qualityAttr_ = value;
      }
    }

    /// <summary>强化等级</summary>
    public const int QhLevelFieldNumber = 3;
    /// <summary>
    /// Field number 3, not 2, so this class's tags are 10 and 24. A tag 16 or 18 falls to the
    /// default branch and is skipped.
    /// </summary>
    private int qhLevel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int QhLevel {
      get { return qhLevel_; }
      set {
        qhLevel_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (qualityAttr_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(QualityAttr);
      }
      // Tag 24 = field 3, varint. It matches QhLevelFieldNumber rather than the field's position
      // in the class.
      if (QhLevel != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(QhLevel);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (qualityAttr_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(QualityAttr);
      }
      // Example: QhLevel 7 with no attributes gives 1 + 1 = 2 bytes.
      if (QhLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(QhLevel);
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
            // Created on first sight of tag 10. Later occurrences merge into the same instance.
            if (qualityAttr_ == null) {
              qualityAttr_ = new global::Proto.AttrsProto();
            }
            input.ReadMessage(qualityAttr_);
            break;
          }
          case 24: {
            QhLevel = input.ReadInt32();
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<ImmortalStoneProto> _parser = new pb::MessageParser<ImmortalStoneProto>(() => { return new ImmortalStoneProto(); });
  }

  /// <summary>
  ///等级
  /// </summary>
  public sealed class LevelProto : ProtoMessage<LevelProto>, pb::IMessage<LevelProto> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LevelProto> Parser { get { return _parser; } }

    /// <summary>等级(从1开始)</summary>
    public const int LevelFieldNumber = 1;
    /// <summary>
    /// Documented as starting at 1. 0 is the unset default and is not written.
    /// </summary>
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>经验</summary>
    public const int ExpFieldNumber = 2;
    /// <summary>
    /// int64, so WriteInt64, ComputeInt64Size and ReadInt64 must stay in step. A value past the
    /// int32 range, such as 3000000000, takes 5 varint bytes.
    /// </summary>
    private long exp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Exp {
      get { return exp_; }
      set {
        exp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Level != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Level);
      }
      // 0L is the default, so only non-zero experience is sent.
      if (Exp != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(Exp);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (Exp != 0L) {
        // Example: Level 10 and Exp 3000000000 give (1 + 1) + (1 + 5) = 8 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Exp);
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
            Level = input.ReadInt32();
            break;
          }
          case 16: {
            // Reading with ReadInt64 keeps the full 64-bit value. Reading with ReadInt32 would
            // truncate it.
            Exp = input.ReadInt64();
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<LevelProto> _parser = new pb::MessageParser<LevelProto>(() => { return new LevelProto(); });
  }

  /// <summary>
  /// Wrapper around one repeated message field. It has no scalar fields, so an empty list
  /// serializes to zero bytes.
  /// </summary>
  public sealed class LimitExchangesProto : ProtoMessage<LimitExchangesProto>, pb::IMessage<LimitExchangesProto> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LimitExchangesProto> Parser { get { return _parser; } }

    public const int ChargeRebateFieldNumber = 1;
    /// <summary>
    /// Each element is written as its own tag 10, followed by the element's length and bytes.
    /// Message lists are never packed.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.LimitExchangeProto> _repeated_chargeRebate_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.LimitExchangeProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.LimitExchangeProto> chargeRebate_ = new pbc::RepeatedField<global::Proto.LimitExchangeProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.LimitExchangeProto> ChargeRebate {
      get { return chargeRebate_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes the elements in list order. An empty list writes nothing.
      chargeRebate_.WriteTo(output, _repeated_chargeRebate_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Example: two entries of 4 and 6 bytes give (1 + 1 + 4) + (1 + 1 + 6) = 14.
      size += chargeRebate_.CalculateSize(_repeated_chargeRebate_codec);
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
            // Each tag 10 reads one element through LimitExchangeProto.Parser and appends it.
            // Parsing into an object that already holds entries adds to its list instead of
            // replacing it.
            chargeRebate_.AddEntriesFrom(input, _repeated_chargeRebate_codec);
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<LimitExchangesProto> _parser = new pb::MessageParser<LimitExchangesProto>(() => { return new LimitExchangesProto(); });
  }

  /// <summary>
  /// One exchange entry: an id, a stored time value, and its list of items.
  /// </summary>
  public sealed class LimitExchangeProto : ProtoMessage<LimitExchangeProto>, pb::IMessage<LimitExchangeProto> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LimitExchangeProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int LastTimeFieldNumber = 2;
    /// <summary>
    /// Stored as int64 and sent only when non-zero.
    /// </summary>
    private long lastTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long LastTime {
      get { return lastTime_; }
      set {
        lastTime_ = value;
      }
    }

    public const int ItemFieldNumber = 3;
    /// <summary>
    /// Tag 26 = field 3 with wire type 2. Each item becomes its own length-prefixed element,
    /// written after the two scalar fields.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.LimitExchangeItemProto> _repeated_item_codec
        = pb::FieldCodec.ForMessage(26, global::Proto.LimitExchangeItemProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.LimitExchangeItemProto> item_ = new pbc::RepeatedField<global::Proto.LimitExchangeItemProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.LimitExchangeItemProto> Item {
      get { return item_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (LastTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(LastTime);
      }
      // Items go out after Id and LastTime. MergeFrom accepts the fields in any order because it
      // dispatches on each tag.
      item_.WriteTo(output, _repeated_item_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (LastTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LastTime);
      }
      // Adds one tag byte, one length varint and the item's own size for every item in the list.
      size += item_.CalculateSize(_repeated_item_codec);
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
            LastTime = input.ReadInt64();
            break;
          }
          case 26: {
            // Each tag 26 appends one item parsed with LimitExchangeItemProto.Parser. Repeated
            // merges grow the list.
            item_.AddEntriesFrom(input, _repeated_item_codec);
            break;
          }
        }
      }
    }

    private static readonly pb::MessageParser<LimitExchangeProto> _parser = new pb::MessageParser<LimitExchangeProto>(() => { return new LimitExchangeProto(); });
  }

  /// <summary>
  /// An id and count pair with the same tags (8 and 16) as ItemProto's Id and Count, but without
  /// the bound flag or nested parts.
  /// </summary>
  public sealed class LimitExchangeItemProto : ProtoMessage<LimitExchangeItemProto>, pb::IMessage<LimitExchangeItemProto> {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LimitExchangeItemProto> Parser { get { return _parser; } }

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

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      // A zero count is not written and reads back as 0.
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
        // Example: Id 5 and Count 200 give (1 + 1) + (1 + 2) = 5 bytes, because 200 needs two
        // varint bytes.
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
            // Overwrites any earlier id, so the last tag 8 in the input wins.
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            Count = input.ReadInt32();
            break;
          }
        }
      }
    }

    /// <summary>
    /// Factory behind Parser, used both for standalone parses and by LimitExchangeProto's item
    /// codec.
    /// </summary>
    private static readonly pb::MessageParser<LimitExchangeItemProto> _parser = new pb::MessageParser<LimitExchangeItemProto>(() => { return new LimitExchangeItemProto(); });
  }

}
