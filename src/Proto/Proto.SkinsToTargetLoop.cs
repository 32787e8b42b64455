/*
 * Defines nine sealed protobuf message classes that encode and decode themselves through the
 * Google.Protobuf runtime. They all follow one pattern. WriteTo emits the non-default fields in
 * field-number order, and CalculateSize must return exactly the number of bytes WriteTo would
 * produce. MergeFrom reads tags until the input ends: it overwrites scalars, appends to repeated
 * fields and merges into nested messages. Several classes nest others: SkinsProto and StashProto
 * carry ItemProto lists, StoragesProto holds StorageProto entries, StrongpointTeamActorProto holds
 * a BigIntProto, and TargetDailiesProto holds TargetDailyProto and TargetLoopProto lists. Each
 * class has a static parser whose factory creates an empty instance that decoding then fills.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using scg = global::System.Collections.Generic;
namespace Proto {
#region Messages
/// <summary>
/// 皮肤套装
/// </summary>
public sealed class SkinsProto : ProtoMessage<SkinsProto>, pb::IMessage<SkinsProto> {
  /// <summary>
  /// The factory returns an empty SkinsProto, which the parser then fills through MergeFrom. All
  /// four fields of this message are repeated, so a fresh instance encodes to zero bytes.
  /// </summary>
  private static readonly pb::MessageParser<SkinsProto> _parser = new pb::MessageParser<SkinsProto>(() => new SkinsProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<SkinsProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "type" field.</summary>
  public const int TypeFieldNumber = 1;
  /// <summary>
  /// Tag 10 is field 1 with wire type 2 (1 &lt;&lt; 3 | 2), so the list is written packed: one tag,
  /// one length, then every varint back to back. For example, type values 3 and 5 encode as 10, 2,
  /// 3, 5, which is four bytes.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_type_codec
      = pb::FieldCodec.ForInt32(10);
  /// <summary>
  /// 皮肤类型
  /// </summary>
  private readonly pbc::RepeatedField<int> type_ = new pbc::RepeatedField<int>();
  /// <summary>
  /// Only a getter exists, so callers add to or clear this same readonly list in place. The list
  /// can never be swapped for null, which is why WriteTo and CalculateSize use it without checks.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Type {
    get { return type_; }
  }

  /// <summary>Field number for the "skin" field.</summary>
  public const int SkinFieldNumber = 2;
  /// <summary>
  /// Message elements cannot be packed, so tag 18 (field 2, wire type 2) goes in front of each
  /// ItemProto, followed by that element's own length prefix. Three skins therefore cost three
  /// tags.
  /// </summary>
  private static readonly pb::FieldCodec<ItemProto> _repeated_skin_codec
      = pb::FieldCodec.ForMessage(18, ItemProto.Parser);
  /// <summary>
  /// 皮肤ids
  /// </summary>
  private readonly pbc::RepeatedField<ItemProto> skin_ = new pbc::RepeatedField<ItemProto>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<ItemProto> Skin {
    get { return skin_; }
  }

  /// <summary>Field number for the "suitID" field.</summary>
  public const int SuitIDFieldNumber = 3;
  /// <summary>
  /// Tag 26 is field 3 with wire type 2, so the suit ids use the same packed layout as the type
  /// list.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_suitID_codec
      = pb::FieldCodec.ForInt32(26);
  /// <summary>
  /// 属性套装id
  /// </summary>
  private readonly pbc::RepeatedField<int> suitID_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> SuitID {
    get { return suitID_; }
  }

  /// <summary>Field number for the "suitCollect" field.</summary>
  public const int SuitCollectFieldNumber = 4;
  /// <summary>
  /// Tag 34 is field 4 with wire type 2, giving the fourth list the same packed layout.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_suitCollect_codec
      = pb::FieldCodec.ForInt32(34);
  /// <summary>
  /// 属性套装
  /// </summary>
  private readonly pbc::RepeatedField<int> suitCollect_ = new pbc::RepeatedField<int>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> SuitCollect {
    get { return suitCollect_; }
  }

  /// <summary>
  /// Writes the fields in order 1 to 4. An empty list writes nothing, so a message with all lists
  /// empty produces no bytes and decodes back to the same empty state.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    type_.WriteTo(output, _repeated_type_codec);
    skin_.WriteTo(output, _repeated_skin_codec);
    suitID_.WriteTo(output, _repeated_suitID_codec);
    suitCollect_.WriteTo(output, _repeated_suitCollect_codec);
  }

  /// <summary>
  /// Must agree with WriteTo byte for byte. A parent that nests this message uses the result as the
  /// length prefix, so changing one method without the other would misalign the enclosing stream.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    size += type_.CalculateSize(_repeated_type_codec);
    size += skin_.CalculateSize(_repeated_skin_codec);
    size += suitID_.CalculateSize(_repeated_suitID_codec);
    size += suitCollect_.CalculateSize(_repeated_suitCollect_codec);
    return size;
  }

  /// <summary>
  /// Loops until ReadTag returns 0, which happens at the end of the input or at the length limit of
  /// the nested message being read. Lists are only appended to, so merging two encodings
  /// concatenates their lists. To get a fresh result, start from a new instance or clear the lists
  /// first.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Any tag not listed below is skipped and its data dropped, so a later WriteTo does not
        // reproduce it. This includes unknown field numbers and also known fields sent with the
        // wrong wire type, such as tag 16 for the skin list.
        default:
          input.SkipLastField();
          break;
        // Both encodings of field 1 are accepted: tag 10 for the packed form and tag 8 for a
        // single unpacked varint. With tag 10, AddEntriesFrom reads every value up to the packed
        // length; with tag 8 it reads one value.
        case 10:
        case 8: {
          this.type_.AddEntriesFrom(input, _repeated_type_codec);
          break;
        }
        // A message list has only the length-delimited form, so each occurrence of tag 18 appends
        // one ItemProto parsed through ItemProto.Parser.
        case 18: {
          this.skin_.AddEntriesFrom(input, _repeated_skin_codec);
          break;
        }
        // The same packed-or-single pair, for field 3: tag 26 carries a packed run and tag 24
        // carries one varint.
        case 26:
        case 24: {
          this.suitID_.AddEntriesFrom(input, _repeated_suitID_codec);
          break;
        }
        // The same pair again, for field 4: tag 34 is packed and tag 32 is a single varint.
        case 34:
        case 32: {
          this.suitCollect_.AddEntriesFrom(input, _repeated_suitCollect_codec);
          break;
        }
      }
    }
  }
}

/// <summary>
/// Combines one scalar with two independent lists. Nothing in this class ties the length of Idx to
/// the length of Item, so any pairing between them is left to the code that fills and reads them.
/// </summary>
public sealed class StashProto : ProtoMessage<StashProto>, pb::IMessage<StashProto> {
  private static readonly pb::MessageParser<StashProto> _parser = new pb::MessageParser<StashProto>(() => new StashProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<StashProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "size" field.</summary>
  public const int SizeFieldNumber = 1;
  /// <summary>
  /// Defaults to 0. Because 0 is never written, a decoded Size of 0 looks the same whether the
  /// sender set it to 0 or left it unset.
  /// </summary>
  private int size_;
  /// <summary>
  /// 货堆背包大小
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Size {
    get { return size_; }
    set {
      size_ = value;
    }
  }

  /// <summary>Field number for the "idx" field.</summary>
  public const int IdxFieldNumber = 2;
  /// <summary>
  /// Tag 18 is field 2 packed. For example, indices 0, 1 and 130 encode as 18, 4, 0, 1, 130, 1,
  /// because 130 needs two varint bytes and so the length is 4.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_idx_codec
      = pb::FieldCodec.ForInt32(18);
  private readonly pbc::RepeatedField<int> idx_ = new pbc::RepeatedField<int>();
  /// <summary>
  /// 物品在背包格子
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Idx {
    get { return idx_; }
  }

  /// <summary>Field number for the "item" field.</summary>
  public const int ItemFieldNumber = 3;
  /// <summary>
  /// Tag 26 is written before every ItemProto, each with its own length prefix.
  /// </summary>
  private static readonly pb::FieldCodec<ItemProto> _repeated_item_codec
      = pb::FieldCodec.ForMessage(26, ItemProto.Parser);
  private readonly pbc::RepeatedField<ItemProto> item_ = new pbc::RepeatedField<ItemProto>();
  /// <summary>
  /// 背包items
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<ItemProto> Item {
    get { return item_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 8 is field 1 as a varint. The check leaves out the default value, so Size = 0 adds no
    // bytes.
    if (Size != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Size);
    }
    idx_.WriteTo(output, _repeated_idx_codec);
    item_.WriteTo(output, _repeated_item_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Size != 0) {
      // One byte for tag 8 plus the varint length. Size = 300 needs 2 varint bytes, so 3 in total.
      // Any negative Size needs 10 varint bytes, because int32 values are sign-extended to 64 bits
      // on the wire.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Size);
    }
    size += idx_.CalculateSize(_repeated_idx_codec);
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
          // Assignment means a later tag 8 overwrites an earlier one, so the last value in the
          // stream wins.
          Size = input.ReadInt32();
          break;
        }
        // Field 2 is accepted as a packed run (tag 18) or as a single varint (tag 16).
        case 18:
        case 16: {
          this.idx_.AddEntriesFrom(input, _repeated_idx_codec);
          break;
        }
        case 26: {
          this.item_.AddEntriesFrom(input, _repeated_item_codec);
          break;
        }
      }
    }
  }
}

/// <summary>
/// Wraps one list of StorageProto so that a whole set of entries travels as a single message. Each
/// entry is written with tag 10 and its own length prefix, and an empty list encodes to nothing.
/// </summary>
public sealed class StoragesProto : ProtoMessage<StoragesProto>, pb::IMessage<StoragesProto> {
  private static readonly pb::MessageParser<StoragesProto> _parser = new pb::MessageParser<StoragesProto>(() => new StoragesProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<StoragesProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "storage" field.</summary>
  public const int StorageFieldNumber = 1;
  private static readonly pb::FieldCodec<global::Proto.StorageProto> _repeated_storage_codec
      = pb::FieldCodec.ForMessage(10, global::Proto.StorageProto.Parser);
  private readonly pbc::RepeatedField<global::Proto.StorageProto> storage_ = new pbc::RepeatedField<global::Proto.StorageProto>();
  /// <summary>
  /// 库存
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::Proto.StorageProto> Storage {
    get { return storage_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    storage_.WriteTo(output, _repeated_storage_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    size += storage_.CalculateSize(_repeated_storage_codec);
    return size;
  }

  /// <summary>
  /// Every tag-10 occurrence appends one StorageProto; any other tag is skipped.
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
          this.storage_.AddEntriesFrom(input, _repeated_storage_codec);
          break;
        }
      }
    }
  }
}

/// <summary>
/// Holds four scalars: an int32 Id, an int64 Count and two bools. Each is written only when it
/// differs from its default of zero or false.
/// </summary>
public sealed class StorageProto : ProtoMessage<StorageProto>, pb::IMessage<StorageProto> {
  private static readonly pb::MessageParser<StorageProto> _parser = new pb::MessageParser<StorageProto>(() => new StorageProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<StorageProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_;
  /// <summary>
  /// 库存id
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
  /// Count is an int64 varint, so it can carry values beyond the int32 range. A Count of 1 still
  /// costs only tag 16 plus one byte.
  /// </summary>
  private long count_;
  /// <summary>
  /// 库存数量
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long Count {
    get { return count_; }
    set {
      count_ = value;
    }
  }

  /// <summary>Field number for the "isBuy" field.</summary>
  public const int IsBuyFieldNumber = 3;
  private bool isBuy_;
  /// <summary>
  /// 每日是否购买过
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsBuy {
    get { return isBuy_; }
    set {
      isBuy_ = value;
    }
  }

  /// <summary>Field number for the "isGot" field.</summary>
  public const int IsGotFieldNumber = 4;
  private bool isGot_;
  /// <summary>
  /// 是否领取过弹出提示
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsGot {
    get { return isGot_; }
    set {
      isGot_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (Count != 0L) {
      output.WriteRawTag(16);
      output.WriteInt64(Count);
    }
    // Bools are written only when true, so false and absent decode identically.
    if (IsBuy != false) {
      output.WriteRawTag(24);
      output.WriteBool(IsBuy);
    }
    if (IsGot != false) {
      output.WriteRawTag(32);
      output.WriteBool(IsGot);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (Count != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Count);
    }
    if (IsBuy != false) {
      // A true bool takes one tag byte and one value byte, hence the fixed 2.
      size += 1 + 1;
    }
    if (IsGot != false) {
      size += 1 + 1;
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Scalars are replaced rather than combined. Merging an encoding that has IsBuy true sets it
    // to true. Merging one that has IsBuy false leaves the current value unchanged, because false
    // never reaches the wire.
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
          Count = input.ReadInt64();
          break;
        }
        case 24: {
          IsBuy = input.ReadBool();
          break;
        }
        case 32: {
          IsGot = input.ReadBool();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Holds two int32 fields and two int64 fields, all varint-encoded. The wire size of each grows
/// with its magnitude, and zero values are left out.
/// </summary>
public sealed class StrongpointInjuredActorProto : ProtoMessage<StrongpointInjuredActorProto>, pb::IMessage<StrongpointInjuredActorProto> {
  private static readonly pb::MessageParser<StrongpointInjuredActorProto> _parser = new pb::MessageParser<StrongpointInjuredActorProto>(() => new StrongpointInjuredActorProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<StrongpointInjuredActorProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "actorId" field.</summary>
  public const int ActorIdFieldNumber = 1;
  private int actorId_;
  /// <summary>
  /// 数据项Id
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ActorId {
    get { return actorId_; }
    set {
      actorId_ = value;
    }
  }

  /// <summary>Field number for the "hurtHpPer" field.</summary>
  public const int HurtHpPerFieldNumber = 2;
  private int hurtHpPer_;
  /// <summary>
  /// 受伤血量百分比
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int HurtHpPer {
    get { return hurtHpPer_; }
    set {
      hurtHpPer_ = value;
    }
  }

  /// <summary>Field number for the "recoverTime" field.</summary>
  public const int RecoverTimeFieldNumber = 3;
  private long recoverTime_;
  /// <summary>
  /// 血量完全恢复时间戳
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long RecoverTime {
    get { return recoverTime_; }
    set {
      recoverTime_ = value;
    }
  }

  /// <summary>Field number for the "reviveTime" field.</summary>
  public const int ReviveTimeFieldNumber = 4;
  private long reviveTime_;
  /// <summary>
  /// 复活时间戳
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long ReviveTime {
    get { return reviveTime_; }
    set {
      reviveTime_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (ActorId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(ActorId);
    }
    // HurtHpPer = 0 is skipped like every other default, so a decoded 0 may mean either zero or
    // not sent.
    if (HurtHpPer != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(HurtHpPer);
    }
    if (RecoverTime != 0L) {
      output.WriteRawTag(24);
      output.WriteInt64(RecoverTime);
    }
    if (ReviveTime != 0L) {
      output.WriteRawTag(32);
      output.WriteInt64(ReviveTime);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (ActorId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActorId);
    }
    if (HurtHpPer != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(HurtHpPer);
    }
    if (RecoverTime != 0L) {
      // An int64 varint carries 7 bits per byte. For example, 1,700,000,000,000 needs 41 bits,
      // which is 6 varint bytes, so 7 bytes with the tag.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(RecoverTime);
    }
    if (ReviveTime != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(ReviveTime);
    }
    return size;
  }

  /// <summary>
  /// Tags 8, 16, 24 and 32 are fields 1 to 4 as varints. Each assignment overwrites, so repeated
  /// tags keep the last value.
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
          ActorId = input.ReadInt32();
          break;
        }
        case 16: {
          HurtHpPer = input.ReadInt32();
          break;
        }
        case 24: {
          RecoverTime = input.ReadInt64();
          break;
        }
        case 32: {
          ReviveTime = input.ReadInt64();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Pairs two int32 scalars with a nested BigIntProto in Power. For Power, null rather than zero
/// marks the field as absent, and the setter accepts null.
/// </summary>
public sealed class StrongpointTeamActorProto : ProtoMessage<StrongpointTeamActorProto>, pb::IMessage<StrongpointTeamActorProto> {
  private static readonly pb::MessageParser<StrongpointTeamActorProto> _parser = new pb::MessageParser<StrongpointTeamActorProto>(() => new StrongpointTeamActorProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<StrongpointTeamActorProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "actorId" field.</summary>
  public const int ActorIdFieldNumber = 1;
  private int actorId_;
  /// <summary>
  /// 数值表Id
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int ActorId {
    get { return actorId_; }
    set {
      actorId_ = value;
    }
  }

  /// <summary>Field number for the "power" field.</summary>
  public const int PowerFieldNumber = 2;
  private BigIntProto power_;
  /// <summary>
  /// 战力
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public BigIntProto Power {
    get { return power_; }
    set {
      power_ = value;
    }
  }

  /// <summary>Field number for the "curHp" field.</summary>
  public const int CurHpFieldNumber = 3;
  private int curHp_;
  /// <summary>
  /// 当前血量
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CurHp {
    get { return curHp_; }
    set {
      curHp_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (ActorId != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(ActorId);
    }
    // Any non-null Power is written, even an empty one, which costs tag 18 plus a zero length
    // byte. Only null leaves the field out.
    if (power_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(Power);
    }
    if (CurHp != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(CurHp);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (ActorId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActorId);
    }
    if (power_ != null) {
      // ComputeMessageSize already includes the length prefix and BigIntProto's own size, so the
      // leading 1 is only the tag byte.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Power);
    }
    if (CurHp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurHp);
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
          ActorId = input.ReadInt32();
          break;
        }
        case 18: {
          // The existing Power instance is reused, so ReadMessage merges the new bytes into it
          // instead of replacing it. This matters when a second tag 18 arrives, or when decoding
          // into an object whose Power was already set, since the object assigned through the
          // setter is the one modified.
          if (power_ == null) {
            power_ = new BigIntProto();
          }
          input.ReadMessage(power_);
          break;
        }
        case 24: {
          CurHp = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Combines two scalars with two lists of nested messages. ScorePrizeStatus is raw bytes that this
/// class stores and copies to the wire without interpreting.
/// </summary>
public sealed class TargetDailiesProto : ProtoMessage<TargetDailiesProto>, pb::IMessage<TargetDailiesProto> {
  private static readonly pb::MessageParser<TargetDailiesProto> _parser = new pb::MessageParser<TargetDailiesProto>(() => new TargetDailiesProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TargetDailiesProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "score" field.</summary>
  public const int ScoreFieldNumber = 1;
  private int score_;
  /// <summary>
  /// 活跃度
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Score {
    get { return score_; }
    set {
      score_ = value;
    }
  }

  /// <summary>Field number for the "scorePrizeStatus" field.</summary>
  public const int ScorePrizeStatusFieldNumber = 2;
  /// <summary>
  /// Starts as ByteString.Empty instead of null, so the Length checks in WriteTo and CalculateSize
  /// need no null test.
  /// </summary>
  private pb::ByteString scorePrizeStatus_ = pb::ByteString.Empty;
  /// <summary>
  /// 活跃度奖励状态
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString ScorePrizeStatus {
    get { return scorePrizeStatus_; }
    set {
      // CheckNotNull rejects null, preserving the non-null rule those Length checks depend on. An
      // empty ByteString is allowed and simply is not written.
      scorePrizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "targetDailies" field.</summary>
  public const int TargetDailiesFieldNumber = 3;
  /// <summary>
  /// Tag 26 is field 3, written once per TargetDailyProto together with that element's length
  /// prefix.
  /// </summary>
  private static readonly pb::FieldCodec<global::Proto.TargetDailyProto> _repeated_targetDailies_codec
      = pb::FieldCodec.ForMessage(26, global::Proto.TargetDailyProto.Parser);
  private readonly pbc::RepeatedField<global::Proto.TargetDailyProto> targetDailies_ = new pbc::RepeatedField<global::Proto.TargetDailyProto>();
  /// <summary>
  /// 每日目标
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::Proto.TargetDailyProto> TargetDailies {
    get { return targetDailies_; }
  }

  /// <summary>Field number for the "targetLoops" field.</summary>
  public const int TargetLoopsFieldNumber = 4;
  /// <summary>
  /// Tag 34 is field 4, written once per TargetLoopProto together with that element's length
  /// prefix.
  /// </summary>
  private static readonly pb::FieldCodec<global::Proto.TargetLoopProto> _repeated_targetLoops_codec
      = pb::FieldCodec.ForMessage(34, global::Proto.TargetLoopProto.Parser);
  private readonly pbc::RepeatedField<global::Proto.TargetLoopProto> targetLoops_ = new pbc::RepeatedField<global::Proto.TargetLoopProto>();
  /// <summary>
  /// 循环目标
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::Proto.TargetLoopProto> TargetLoops {
    get { return targetLoops_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Score != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Score);
    }
    // Only non-empty bytes are written: tag 18, a length, then the raw bytes. For example, 3
    // status bytes cost 1 + 1 + 3 = 5.
    if (ScorePrizeStatus.Length != 0) {
      output.WriteRawTag(18);
      output.WriteBytes(ScorePrizeStatus);
    }
    targetDailies_.WriteTo(output, _repeated_targetDailies_codec);
    targetLoops_.WriteTo(output, _repeated_targetLoops_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Score != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
    }
    if (ScorePrizeStatus.Length != 0) {
      // ComputeBytesSize covers both the length prefix and the data, so the 1 added here is the
      // tag alone.
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(ScorePrizeStatus);
    }
    size += targetDailies_.CalculateSize(_repeated_targetDailies_codec);
    size += targetLoops_.CalculateSize(_repeated_targetLoops_codec);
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
          Score = input.ReadInt32();
          break;
        }
        case 18: {
          // Assignment replaces the previous bytes, so if tag 18 appears twice only the last value
          // is kept, unlike the two lists, which append.
          ScorePrizeStatus = input.ReadBytes();
          break;
        }
        case 26: {
          this.targetDailies_.AddEntriesFrom(input, _repeated_targetDailies_codec);
          break;
        }
        case 34: {
          this.targetLoops_.AddEntriesFrom(input, _repeated_targetLoops_codec);
          break;
        }
      }
    }
  }

}

/// <summary>
/// Holds two int32 fields and two bools, with the same skip-if-default encoding used by the other
/// scalar-only messages in this file.
/// </summary>
public sealed class TargetDailyProto : ProtoMessage<TargetDailyProto>, pb::IMessage<TargetDailyProto> {
  private static readonly pb::MessageParser<TargetDailyProto> _parser = new pb::MessageParser<TargetDailyProto>(() => new TargetDailyProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TargetDailyProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_;
  /// <summary>
  /// 目标Id
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "progress" field.</summary>
  public const int ProgressFieldNumber = 2;
  private int progress_;
  /// <summary>
  /// 完成进度
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Progress {
    get { return progress_; }
    set {
      progress_ = value;
    }
  }

  /// <summary>Field number for the "prizeStatus" field.</summary>
  public const int PrizeStatusFieldNumber = 3;
  private bool prizeStatus_;
  /// <summary>
  /// 奖励状态
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool PrizeStatus {
    get { return prizeStatus_; }
    set {
      prizeStatus_ = value;
    }
  }

  /// <summary>Field number for the "adStatus" field.</summary>
  public const int AdStatusFieldNumber = 4;
  private bool adStatus_;
  /// <summary>
  /// 广告状态
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool AdStatus {
    get { return adStatus_; }
    set {
      adStatus_ = value;
    }
  }

  /// <summary>
  /// Field order here matches CalculateSize below. Each present field costs one tag byte, since
  /// every field number is below 16.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (Progress != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Progress);
    }
    if (PrizeStatus != false) {
      output.WriteRawTag(24);
      output.WriteBool(PrizeStatus);
    }
    if (AdStatus != false) {
      output.WriteRawTag(32);
      output.WriteBool(AdStatus);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (Progress != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Progress);
    }
    if (PrizeStatus != false) {
      size += 1 + 1;
    }
    if (AdStatus != false) {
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
          Progress = input.ReadInt32();
          break;
        }
        case 24: {
          PrizeStatus = input.ReadBool();
          break;
        }
        case 32: {
          AdStatus = input.ReadBool();
          break;
        }
      }
    }
  }

}

/// <summary>
/// Holds three int32 fields. Its elements reach this class through TargetDailiesProto's tag-34
/// list, one length-delimited element per tag.
/// </summary>
public sealed class TargetLoopProto : ProtoMessage<TargetLoopProto>, pb::IMessage<TargetLoopProto> {
  private static readonly pb::MessageParser<TargetLoopProto> _parser = new pb::MessageParser<TargetLoopProto>(() => new TargetLoopProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<TargetLoopProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_;
  /// <summary>
  /// 目标Id
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get { return id_; }
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "progress" field.</summary>
  public const int ProgressFieldNumber = 2;
  private int progress_;
  /// <summary>
  /// 完成进度
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Progress {
    get { return progress_; }
    set {
      progress_ = value;
    }
  }

  /// <summary>Field number for the "prizeCount" field.</summary>
  public const int PrizeCountFieldNumber = 3;
  private int prizeCount_;
  /// <summary>
  /// 奖励领取次数
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int PrizeCount {
    get { return prizeCount_; }
    set {
      prizeCount_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (Progress != 0) {
      output.WriteRawTag(16);
      output.WriteInt32(Progress);
    }
    // A PrizeCount of 0 is not written, so decoding yields 0 both for a zero count and for a
    // missing one.
    if (PrizeCount != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(PrizeCount);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (Progress != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Progress);
    }
    if (PrizeCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(PrizeCount);
    }
    return size;
  }

  /// <summary>
  /// When this runs for an element of TargetDailiesProto's list, it reads inside that element's
  /// length limit, and ReadTag returns 0 at the limit, ending the loop. Tags 8, 16 and 24 are
  /// fields 1 to 3 as varints, and each assignment overwrites any earlier value.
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
          Progress = input.ReadInt32();
          break;
        }
        case 24: {
          PrizeCount = input.ReadInt32();
          break;
        }
      }
    }
  }
}
#endregion
}
