/*
 * Defines a list of entries and the entry message itself. An entry combines scalar ints, two int64
 * times, an optional nested cost message and repeated lists of nested messages, strings and ints.
 * A third message holds a weight, a quality and a repeated list of pool messages. Reading and
 * writing recurse: repeated message fields go through codecs built on each element class's Parser,
 * and the single cost field is read into an existing or newly created instance. For each class,
 * WriteTo and CalculateSize test the same conditions in the same order, so any edit to one must be
 * mirrored in the other.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  #region Messages

  /// <summary>
  ///共享办牌数据
  /// </summary>
  public sealed class CallClientsProto : ProtoMessage<CallClientsProto>, pb::IMessage<CallClientsProto> {
    public const int CallFieldNumber = 1;
    private readonly pbc::RepeatedField<global::Proto.CallClientProto> call_ = new pbc::RepeatedField<global::Proto.CallClientProto>();
    /// <summary>
    ///办牌数据
    /// </summary>
    public pbc::RepeatedField<global::Proto.CallClientProto> Call {
      get { return call_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CallClientsProto> Parser { get { return _parser; } }

    private static readonly pb::MessageParser<CallClientsProto> _parser = new pb::MessageParser<CallClientsProto>(() => new CallClientsProto());
    /// <summary>
    /// Each element is written as its own tag-10 record (field 1, length-delimited) holding its
    /// byte length and its encoded content.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.CallClientProto> _repeated_call_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.CallClientProto.Parser);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      call_.WriteTo(output, _repeated_call_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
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
          // Appends, keeping any elements already in the list.
          call_.AddEntriesFrom(input, _repeated_call_codec);
          break;
        }
      }
      }
    }

  }

  /// <summary>
  /// One entry has fifteen fields: six scalar fields, an optional cost, four repeated fields, two
  /// more ints, a packed int list and a final int. All of them have one-byte tags.
  /// </summary>
  public sealed class CallClientProto : ProtoMessage<CallClientProto>, pb::IMessage<CallClientProto> {
    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>
    ///办牌ID
    /// </summary>
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int TypeFieldNumber = 2;
    private int type_;
    /// <summary>
    ///办牌类型
    /// </summary>
    public int Type {
      get { return type_; }
      set {
        type_ = value;
      }
    }

    public const int LevelFieldNumber = 3;
    private int level_;
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public const int MaxCountFieldNumber = 4;
    private int maxCount_;
    /// <summary>
    ///刷新出现次数
    /// </summary>
    public int MaxCount {
      get { return maxCount_; }
      set {
        maxCount_ = value;
      }
    }

    public const int StartTimeFieldNumber = 5;
    private long startTime_;
    /// <summary>
    ///办牌开始时间戳
    /// </summary>
    public long StartTime {
      get { return startTime_; }
      set {
        startTime_ = value;
      }
    }

    public const int EndTimeFieldNumber = 6;
    private long endTime_;
    /// <summary>
    ///办牌结束时间戳
    /// </summary>
    public long EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    public const int CostFieldNumber = 7;
    /// <summary>
    /// Null means the cost is absent. It stays null until a tag-58 record is read or a caller
    /// assigns one.
    /// </summary>
    private global::Proto.CostProto cost_;
    /// <summary>
    ///办牌消耗
    /// </summary>
    public global::Proto.CostProto Cost {
      get { return cost_; }
      set {
        // Unlike the ByteString setters, this one accepts null, which clears the field so that
        // WriteTo leaves it out.
        cost_ = value;
      }
    }

    public const int GroupFieldNumber = 8;
    private readonly pbc::RepeatedField<global::Proto.CallGroupProto> group_ = new pbc::RepeatedField<global::Proto.CallGroupProto>();
    /// <summary>
    ///信誉奖池
    /// </summary>
    public pbc::RepeatedField<global::Proto.CallGroupProto> Group {
      get { return group_; }
    }

    public const int TargetFieldNumber = 9;
    private readonly pbc::RepeatedField<global::Proto.CallQualityTargetProto> target_ = new pbc::RepeatedField<global::Proto.CallQualityTargetProto>();
    /// <summary>
    ///目标信誉
    /// </summary>
    public pbc::RepeatedField<global::Proto.CallQualityTargetProto> Target {
      get { return target_; }
    }

    public const int PromiseFieldNumber = 10;
    private readonly pbc::RepeatedField<global::Proto.CallPromiseProto> promise_ = new pbc::RepeatedField<global::Proto.CallPromiseProto>();
    /// <summary>
    ///承诺
    /// </summary>
    public pbc::RepeatedField<global::Proto.CallPromiseProto> Promise {
      get { return promise_; }
    }

    public const int ClientParamFieldNumber = 11;
    private readonly pbc::RepeatedField<string> clientParam_ = new pbc::RepeatedField<string>();
    /// <summary>
    ///客户端参数
    /// </summary>
    public pbc::RepeatedField<string> ClientParam {
      get { return clientParam_; }
    }

    public const int AdIdFieldNumber = 12;
    private int adId_;
    /// <summary>
    ///广告ID
    /// </summary>
    public int AdId {
      get { return adId_; }
      set {
        adId_ = value;
      }
    }

    public const int AdCountFieldNumber = 13;
    private int adCount_;
    /// <summary>
    ///广告观看次数
    /// </summary>
    public int AdCount {
      get { return adCount_; }
      set {
        adCount_ = value;
      }
    }

    public const int CountTypeFieldNumber = 14;
    private readonly pbc::RepeatedField<int> countType_ = new pbc::RepeatedField<int>();
    /// <summary>
    ///次数计算类型
    /// </summary>
    public pbc::RepeatedField<int> CountType {
      get { return countType_; }
    }

    public const int AwakenFieldNumber = 15;
    private int awaken_;
    /// <summary>
    ///觉醒等级
    /// </summary>
    public int Awaken {
      get { return awaken_; }
      set {
        awaken_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CallClientProto> Parser { get { return _parser; } }

    private static readonly pb::MessageParser<CallClientProto> _parser = new pb::MessageParser<CallClientProto>(() => new CallClientProto());
    /// <summary>
    /// These tags are the field number &lt;&lt; 3 | 2: 66, 74 and 82 are fields 8, 9 and 10, with
    /// each element written as a separate length-delimited record.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.CallGroupProto> _repeated_group_codec
        = pb::FieldCodec.ForMessage(66, global::Proto.CallGroupProto.Parser);
    private static readonly pb::FieldCodec<global::Proto.CallQualityTargetProto> _repeated_target_codec
        = pb::FieldCodec.ForMessage(74, global::Proto.CallQualityTargetProto.Parser);
    private static readonly pb::FieldCodec<global::Proto.CallPromiseProto> _repeated_promise_codec
        = pb::FieldCodec.ForMessage(82, global::Proto.CallPromiseProto.Parser);
    /// <summary>
    /// Tag 90 is field 11. Each string is written as its own UTF-8, length-delimited record, in
    /// list order.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_clientParam_codec
        = pb::FieldCodec.ForString(90);
    /// <summary>
    /// Tag 114 is field 14 with the length-delimited wire type, so CountType is written packed.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_countType_codec
        = pb::FieldCodec.ForInt32(114);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Type != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Type);
      }
      if (Level != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Level);
      }
      if (MaxCount != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(MaxCount);
      }
      // The two times are int64 varints under tags 40 and 48. A zero time is treated as unset and
      // is not written.
      if (StartTime != 0L) {
        output.WriteRawTag(40);
        output.WriteInt64(StartTime);
      }
      if (EndTime != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(EndTime);
      }
      // The test is on the field, not on its content. An assigned CostProto is written even if it
      // encodes to no bytes, as tag 58 followed by a zero length.
      if (cost_ != null) {
        output.WriteRawTag(58);
        output.WriteMessage(Cost);
      }
      // The repeated fields sit between field 7 and field 12 so the output keeps field-number
      // order. The reader's switch does not depend on that order.
      group_.WriteTo(output, _repeated_group_codec);
      target_.WriteTo(output, _repeated_target_codec);
      promise_.WriteTo(output, _repeated_promise_codec);
      clientParam_.WriteTo(output, _repeated_clientParam_codec);
      // Tag 96 is 12 << 3 with wire type 0; tags 104 and 120 follow the same rule for fields 13
      // and 15.
      if (AdId != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(AdId);
      }
      if (AdCount != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(AdCount);
      }
      countType_.WriteTo(output, _repeated_countType_codec);
      if (Awaken != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(Awaken);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Type != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Type);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (MaxCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxCount);
      }
      if (StartTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
      }
      if (EndTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
      }
      if (cost_ != null) {
        // ComputeMessageSize counts the nested size plus its varint length prefix. A cost that
        // encodes to 200 bytes adds 1 + 2 + 200 = 203.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Cost);
      }
      size += group_.CalculateSize(_repeated_group_codec);
      size += target_.CalculateSize(_repeated_target_codec);
      size += promise_.CalculateSize(_repeated_promise_codec);
      size += clientParam_.CalculateSize(_repeated_clientParam_codec);
      if (AdId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AdId);
      }
      if (AdCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(AdCount);
      }
      size += countType_.CalculateSize(_repeated_countType_codec);
      if (Awaken != 0) {
        // Field 15 is the last field number whose tag fits in one byte (15 << 3 = 120), so the
        // leading 1 still holds here.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Awaken);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the stream, or at the end of the enclosing length-limited
      // message when this is a nested read, and that ends the loop.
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
          Type = input.ReadInt32();
          break;
        }
        case 24: {
          Level = input.ReadInt32();
          break;
        }
        case 32: {
          MaxCount = input.ReadInt32();
          break;
        }
        case 40: {
          StartTime = input.ReadInt64();
          break;
        }
        case 48: {
          EndTime = input.ReadInt64();
          break;
        }
        case 58: {
          // The cost is created only when absent. A second tag-58 record, or a merge into an
          // object that already has a cost, therefore updates the existing CostProto field by
          // field instead of replacing it.
          if (cost_ == null) {
            Cost = new global::Proto.CostProto();
          }
          input.ReadMessage(Cost);
          break;
        }
        case 66: {
          group_.AddEntriesFrom(input, _repeated_group_codec);
          break;
        }
        case 74: {
          target_.AddEntriesFrom(input, _repeated_target_codec);
          break;
        }
        case 82: {
          promise_.AddEntriesFrom(input, _repeated_promise_codec);
          break;
        }
        // Each tag-90 record appends one string to the list.
        case 90: {
          clientParam_.AddEntriesFrom(input, _repeated_clientParam_codec);
          break;
        }
        case 96: {
          AdId = input.ReadInt32();
          break;
        }
        case 104: {
          AdCount = input.ReadInt32();
          break;
        }
        // Accepts both the packed form (114) and the unpacked form (112, field 14 as a varint);
        // both append.
        case 114:
        case 112: {
          countType_.AddEntriesFrom(input, _repeated_countType_codec);
          break;
        }
        case 120: {
          Awaken = input.ReadInt32();
          break;
        }
      }
      }
    }

  }

  /// <summary>
  ///信誉
  /// </summary>
  public sealed class CallGroupProto : ProtoMessage<CallGroupProto>, pb::IMessage<CallGroupProto> {
    /// <summary>
    /// Weight and Quality use tags 8 and 16 and are written only when non-zero, so a zero weight
    /// and a missing weight read back the same.
    /// </summary>
    public const int WeightFieldNumber = 1;
    private int weight_;
    /// <summary>
    ///权重
    /// </summary>
    public int Weight {
      get { return weight_; }
      set {
        weight_ = value;
      }
    }

    public const int QualityFieldNumber = 2;
    private int quality_;
    /// <summary>
    ///信誉
    /// </summary>
    public int Quality {
      get { return quality_; }
      set {
        quality_ = value;
      }
    }

    public const int PoolFieldNumber = 3;
    private readonly pbc::RepeatedField<global::Proto.CallPoolProto> pool_ = new pbc::RepeatedField<global::Proto.CallPoolProto>();
    /// <summary>
    ///取整权重随机次数，剩余概率组内决定
    /// </summary>
    public pbc::RepeatedField<global::Proto.CallPoolProto> Pool {
      get { return pool_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CallGroupProto> Parser { get { return _parser; } }

    private static readonly pb::MessageParser<CallGroupProto> _parser = new pb::MessageParser<CallGroupProto>(() => new CallGroupProto());
    /// <summary>
    /// Tag 26 is field 3, length-delimited. Each pool element is encoded by its own class and
    /// parsed with that class's Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.CallPoolProto> _repeated_pool_codec
        = pb::FieldCodec.ForMessage(26, global::Proto.CallPoolProto.Parser);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Weight != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Weight);
      }
      if (Quality != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Quality);
      }
      // The pool list goes after the two scalar tags, following field order. An empty pool writes
      // nothing.
      pool_.WriteTo(output, _repeated_pool_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Weight != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Weight);
      }
      if (Quality != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Quality);
      }
      size += pool_.CalculateSize(_repeated_pool_codec);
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
          Weight = input.ReadInt32();
          break;
        }
        case 16: {
          Quality = input.ReadInt32();
          break;
        }
        case 26: {
          // Pool entries accumulate across records and across repeated calls to MergeFrom.
          pool_.AddEntriesFrom(input, _repeated_pool_codec);
          break;
        }
      }
      }
    }

  }

  #endregion

}
