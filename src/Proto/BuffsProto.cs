/*
 * Defines a wrapper whose only field is a repeated nested message, and that nested message, which
 * carries two ints, an int64, a byte blob and a packed int list. The wrapper passes each element
 * through a message codec built on the element's Parser, so reading and writing recurse into the
 * element class. In both classes WriteTo and CalculateSize use matching presence tests. MergeFrom
 * appends repeated entries, while scalar fields take the last value read.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  #region Messages

  /// <summary>
  ///buff数据
  /// </summary>
  public sealed class BuffsProto : ProtoMessage<BuffsProto>, pb::IMessage<BuffsProto> {
    public const int BuffFieldNumber = 1;
    private readonly pbc::RepeatedField<global::Proto.BuffProto> buff_ = new pbc::RepeatedField<global::Proto.BuffProto>();
    /// <summary>
    ///buff
    /// </summary>
    public pbc::RepeatedField<global::Proto.BuffProto> Buff {
      get { return buff_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BuffsProto> Parser { get { return _parser; } }

    private static readonly pb::MessageParser<BuffsProto> _parser = new pb::MessageParser<BuffsProto>(() => new BuffsProto());
    /// <summary>
    /// Tag 10 is field 1, length-delimited. Message lists are never packed: each element is written
    /// as its own tag, a length prefix and the element's bytes, and it is parsed back with the
    /// element class's Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.BuffProto> _repeated_buff_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.BuffProto.Parser);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes no bytes, so a wrapper with no elements serialises to zero bytes.
      buff_.WriteTo(output, _repeated_buff_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += buff_.CalculateSize(_repeated_buff_codec);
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
          // Each tag-10 record adds one element, so parsing into an instance that already has
          // elements appends to them.
          buff_.AddEntriesFrom(input, _repeated_buff_codec);
          break;
        }
      }
      }
    }

  }

  /// <summary>
  /// Field numbers 1 to 5 keep every tag to one byte, which is why CalculateSize adds a flat 1 for
  /// each field that is present.
  /// </summary>
  public sealed class BuffProto : ProtoMessage<BuffProto>, pb::IMessage<BuffProto> {
    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>
    ///buff ID
    /// </summary>
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int CfgIDFieldNumber = 2;
    private int cfgID_;
    /// <summary>
    ///配置ID
    /// </summary>
    public int CfgID {
      get { return cfgID_; }
      set {
        cfgID_ = value;
      }
    }

    public const int ExpiredTimeFieldNumber = 3;
    private long expiredTime_;
    /// <summary>
    ///失效时间:时间戳
    /// </summary>
    public long ExpiredTime {
      get { return expiredTime_; }
      set {
        expiredTime_ = value;
      }
    }

    public const int CasterIDFieldNumber = 4;
    private pb::ByteString casterID_ = pb::ByteString.Empty;
    /// <summary>
    ///施法角色ID -1 全队;剩下-1均为玩家ID
    /// </summary>
    public pb::ByteString CasterID {
      get { return casterID_; }
      set {
        casterID_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int StackBuffsFieldNumber = 5;
    private readonly pbc::RepeatedField<int> stackBuffs_ = new pbc::RepeatedField<int>();
    /// <summary>
    ///叠加的buff id列表
    /// </summary>
    public pbc::RepeatedField<int> StackBuffs {
      get { return stackBuffs_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BuffProto> Parser { get { return _parser; } }

    private static readonly pb::MessageParser<BuffProto> _parser = new pb::MessageParser<BuffProto>(() => new BuffProto());
    /// <summary>
    /// Tag 42 is field 5 with the length-delimited wire type, so StackBuffs is written packed.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_stackBuffs_codec
        = pb::FieldCodec.ForInt32(42);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (CfgID != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(CfgID);
      }
      // ExpiredTime is written as a plain varint, so a negative value costs 10 bytes plus its tag
      // and a zero value is not written at all.
      if (ExpiredTime != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(ExpiredTime);
      }
      // The setter rejects null and the field starts as Empty, so Length can always be read here.
      // The blob is sent only when it is non-empty.
      if (CasterID.Length != 0) {
        output.WriteRawTag(34);
        output.WriteBytes(CasterID);
      }
      // The packed list comes last, after the four scalar tags, which keeps the output in
      // field-number order.
      stackBuffs_.WriteTo(output, _repeated_stackBuffs_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (CfgID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CfgID);
      }
      if (ExpiredTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ExpiredTime);
      }
      if (CasterID.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(CasterID);
      }
      size += stackBuffs_.CalculateSize(_repeated_stackBuffs_codec);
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
          CfgID = input.ReadInt32();
          break;
        }
        case 24: {
          ExpiredTime = input.ReadInt64();
          break;
        }
        case 34: {
          CasterID = input.ReadBytes();
          break;
        }
        // Tag 40 is field 5 as a single varint, the unpacked form; both forms append to the list.
        case 42:
        case 40: {
          stackBuffs_.AddEntriesFrom(input, _repeated_stackBuffs_codec);
          break;
        }
      }
      }
    }

  }

  #endregion

}
