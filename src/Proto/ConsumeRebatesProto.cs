/*
 * Defines two messages: a wrapper holding a list of rebate entries, and the entry itself with an
 * int id, an int64 gold amount and a byte-string status. The wrapper hands each entry's encoding
 * to the entry's own parser and size logic through the message codec. Changing the entry's fields
 * therefore changes the wrapper's output without any edit to the wrapper. In both types, WriteTo
 * and CalculateSize must skip and count the same fields.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

public sealed class ConsumeRebatesProto : ProtoMessage<ConsumeRebatesProto>, pb::IMessage<ConsumeRebatesProto>
{
  private static readonly pb::MessageParser<ConsumeRebatesProto> _parser = new pb::MessageParser<ConsumeRebatesProto>(() => new ConsumeRebatesProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ConsumeRebatesProto> Parser { get { return _parser; } }

  public ConsumeRebatesProto() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<ConsumeRebateProto> ChargeRebate {
    get { return chargeRebate_; }
  }

  /// <summary>Field number for the "chargeRebate" field.</summary>
  public const int ChargeRebateFieldNumber = 1;
  /// <summary>
  /// Tag 10 is field 1, length-delimited. Each entry is framed with its own tag and length, and the
  /// parser builds a fresh entry for each one read.
  /// </summary>
  private static readonly pb::FieldCodec<ConsumeRebateProto> _repeated_chargeRebate_codec
      = pb::FieldCodec.ForMessage(10, global::Proto.ConsumeRebateProto.Parser);
  private readonly pbc::RepeatedField<ConsumeRebateProto> chargeRebate_ = new pbc::RepeatedField<ConsumeRebateProto>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    chargeRebate_.WriteTo(output, _repeated_chargeRebate_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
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
          // Entries are appended, so merging two encoded lists joins them into one.
          chargeRebate_.AddEntriesFrom(input, _repeated_chargeRebate_codec);
          break;
        }
      }
    }
  }

}

#endregion

/// <summary>
/// 充值返利数据
/// </summary>
public sealed class ConsumeRebateProto : ProtoMessage<ConsumeRebateProto>, pb::IMessage<ConsumeRebateProto>
{
  private static readonly pb::MessageParser<ConsumeRebateProto> _parser = new pb::MessageParser<ConsumeRebateProto>(() => new ConsumeRebateProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ConsumeRebateProto> Parser { get { return _parser; } }

  public ConsumeRebateProto() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Id {
    get {return id_;}
    set {
      id_ = value;
    }
  }

  /// <summary>Field number for the "id" field.</summary>
  public const int IdFieldNumber = 1;
  private int id_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long Gold {
    get {return gold_;}
    set {
      gold_ = value;
    }
  }

  /// <summary>Field number for the "gold" field.</summary>
  public const int GoldFieldNumber = 2;
  private long gold_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pb::ByteString PrizeStatus {
    get { return prizeStatus_; }
    set {
      // Null is rejected here, because CheckNotNull throws ArgumentNullException. PrizeStatus
      // therefore never holds null, and the Length checks below cannot dereference null.
      prizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "prizeStatus" field.</summary>
  public const int PrizeStatusFieldNumber = 3;
  /// <summary>
  /// Starts as the empty byte string, which is also the wire default and is not written.
  /// </summary>
  private pb::ByteString prizeStatus_ = pb::ByteString.Empty;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (Gold != 0L) {
      output.WriteRawTag(16);
      output.WriteInt64(Gold);
    }
    // An empty byte string is skipped. A non-empty one is written as tag 26 (field 3,
    // length-delimited), then a length varint, then the bytes.
    if (PrizeStatus.Length != 0) {
      output.WriteRawTag(26);
      output.WriteBytes(PrizeStatus);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (Gold != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Gold);
    }
    if (PrizeStatus.Length != 0) {
      // ComputeBytesSize includes the length prefix. For example, 3 bytes of status give 1 tag + 1
      // length + 3 = 5.
      size += 1 + pb::CodedOutputStream.ComputeBytesSize(PrizeStatus);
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
          Gold = input.ReadInt64();
          break;
        }
        case 26: {
          // A later tag 26 replaces any earlier value, and repeated occurrences do not join their
          // bytes together.
          PrizeStatus = input.ReadBytes();
          break;
        }
      }
    }
  }

}

}
