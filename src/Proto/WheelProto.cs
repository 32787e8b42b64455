/*
 * Protocol Buffers messages WheelProto and WheelRecordProto. WheelProto holds id, lucky and count,
 * plus repeated ItemProto prizes, bool flags and WheelRecordProto records. Each record holds two
 * int lists, itemId and count, and a time. WriteTo and CalculateSize must skip the same
 * zero-valued scalars so that the computed size matches the bytes written. MergeFrom reads until
 * the stream ends, skips unknown tags and appends to repeated fields, so merging twice accumulates
 * list entries.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {
#region Messages
public sealed class WheelProto : ProtoMessage<WheelProto>, pb::IMessage<WheelProto>
{
  private readonly pbc::RepeatedField<global::Proto.ItemProto> prizeCache_ = new pbc::RepeatedField<global::Proto.ItemProto>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<global::Proto.WheelProto> Parser { get { return _parser; } }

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

  /// <summary>Field number for the "lucky" field.</summary>
  public const int LuckyFieldNumber = 2;
  private int lucky_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Lucky {
    get { return lucky_; }
    set {
      lucky_ = value;
    }
  }

  /// <summary>Field number for the "prizeCache" field.</summary>
  public const int PrizeCacheFieldNumber = 3;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::Proto.ItemProto> PrizeCache {
    get { return prizeCache_; }
  }

  /// <summary>Field number for the "count" field.</summary>
  public const int CountFieldNumber = 4;
  private int count_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int Count {
    get { return count_; }
    set {
      count_ = value;
    }
  }

  /// <summary>Field number for the "countPrizeStatus" field.</summary>
  public const int CountPrizeStatusFieldNumber = 5;
  private readonly pbc::RepeatedField<bool> countPrizeStatus_ = new pbc::RepeatedField<bool>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<bool> CountPrizeStatus {
    get { return countPrizeStatus_; }
  }

  /// <summary>Field number for the "records" field.</summary>
  public const int RecordsFieldNumber = 6;
  private readonly pbc::RepeatedField<global::Proto.WheelRecordProto> records_ = new pbc::RepeatedField<global::Proto.WheelRecordProto>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<global::Proto.WheelRecordProto> Records {
    get { return records_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Id != 0) {
      // Tag 8 is field 1 with varint wire type 0: (1 << 3) | 0.
      output.WriteRawTag(8);
      output.WriteInt32(Id);
    }
    if (Lucky != 0) {
      // Tag 16 is field 2 as a varint: (2 << 3) | 0.
      output.WriteRawTag(16);
      output.WriteInt32(Lucky);
    }
    // An empty list writes nothing. Each ItemProto is written with tag 26, field 3
    // length-delimited: (3 << 3) | 2.
    prizeCache_.WriteTo(output, _repeated_prizeCache_codec);
    if (Count != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(Count);
    }
    // The bool codec uses tag 42, field 5 with wire type 2, so the flags are written packed into
    // one length-delimited block.
    countPrizeStatus_.WriteTo(output, _repeated_countPrizeStatus_codec);
    records_.WriteTo(output, _repeated_records_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Id != 0) {
      // One tag byte plus the varint size; a negative int32 takes 10 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
    }
    if (Lucky != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lucky);
    }
    size += prizeCache_.CalculateSize(_repeated_prizeCache_codec);
    if (Count != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
    }
    size += countPrizeStatus_.CalculateSize(_repeated_countPrizeStatus_codec);
    size += records_.CalculateSize(_repeated_records_codec);
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input, which ends the loop.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unknown fields are skipped, so data carrying extra fields still parses.
          input.SkipLastField();
          break;
        case 8: {
          Id = input.ReadInt32();
          break;
        }
        case 16: {
          Lucky = input.ReadInt32();
          break;
        }
        case 26: {
          // Each tag-26 occurrence appends one ItemProto instead of replacing the list.
          prizeCache_.AddEntriesFrom(input, _repeated_prizeCache_codec);
          break;
        }
        case 32: {
          Count = input.ReadInt32();
          break;
        }
        // Both encodings of field 5 are accepted: 42 for packed blocks and 40, (5 << 3) | 0, for
        // one unpacked bool per tag.
        case 42:
        case 40: {
          countPrizeStatus_.AddEntriesFrom(input, _repeated_countPrizeStatus_codec);
          break;
        }
        case 50: {
          records_.AddEntriesFrom(input, _repeated_records_codec);
          break;
        }
      }
    }
  }

  /// <summary>
  /// Creates an empty WheelProto for the parser to merge input into.
  /// </summary>
  private static readonly pb::MessageParser<global::Proto.WheelProto> _parser = new pb::MessageParser<global::Proto.WheelProto>(() => new global::Proto.WheelProto());
  private static readonly pb::FieldCodec<global::Proto.ItemProto> _repeated_prizeCache_codec
      = pb::FieldCodec.ForMessage(26, global::Proto.ItemProto.Parser);
  private static readonly pb::FieldCodec<bool> _repeated_countPrizeStatus_codec
      = pb::FieldCodec.ForBool(42);
  private static readonly pb::FieldCodec<global::Proto.WheelRecordProto> _repeated_records_codec
      = pb::FieldCodec.ForMessage(50, global::Proto.WheelRecordProto.Parser);
}

/// <summary>
/// Uses field numbers 3 to 5 only; tags for fields 1 and 2 fall to the default case and are
/// skipped.
/// </summary>
public sealed class WheelRecordProto : ProtoMessage<WheelRecordProto>, pb::IMessage<WheelRecordProto>
{
  private readonly pbc::RepeatedField<int> itemId_ = new pbc::RepeatedField<int>();
  private readonly pbc::RepeatedField<int> count_ = new pbc::RepeatedField<int>();

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<global::Proto.WheelRecordProto> Parser { get { return _parser; } }

  /// <summary>Field number for the "itemId" field.</summary>
  public const int ItemIdFieldNumber = 3;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> ItemId {
    get { return itemId_; }
  }

  /// <summary>Field number for the "time" field.</summary>
  public const int TimeFieldNumber = 4;
  private long time_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long Time {
    get { return time_; }
    set {
      time_ = value;
    }
  }

  /// <summary>Field number for the "count" field.</summary>
  public const int CountFieldNumber = 5;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public pbc::RepeatedField<int> Count {
    get { return count_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // itemId is written packed under tag 26, (3 << 3) | 2, and emits nothing when empty.
    itemId_.WriteTo(output, _repeated_itemId_codec);
    if (Time != 0L) {
      // Tag 32 is field 4 as a varint, (4 << 3) | 0; a time of 0 is omitted.
      output.WriteRawTag(32);
      output.WriteInt64(Time);
    }
    count_.WriteTo(output, _repeated_count_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    size += itemId_.CalculateSize(_repeated_itemId_codec);
    if (Time != 0L) {
      // Uses the 64-bit varint size, up to 10 bytes.
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Time);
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
        // 26 is the packed form and 24, (3 << 3) | 0, is a single unpacked int; both append.
        case 26:
        case 24: {
          itemId_.AddEntriesFrom(input, _repeated_itemId_codec);
          break;
        }
        case 32: {
          Time = input.ReadInt64();
          break;
        }
        // Field 5 likewise: 42 is packed and 40 is unpacked.
        case 42:
        case 40: {
          count_.AddEntriesFrom(input, _repeated_count_codec);
          break;
        }
      }
    }
  }

  private static readonly pb::MessageParser<global::Proto.WheelRecordProto> _parser = new pb::MessageParser<global::Proto.WheelRecordProto>(() => new global::Proto.WheelRecordProto());
  private static readonly pb::FieldCodec<int> _repeated_itemId_codec
      = pb::FieldCodec.ForInt32(26);
  /// <summary>
  /// Tag 42, field 5 length-delimited, makes count write packed like itemId.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_count_codec
      = pb::FieldCodec.ForInt32(42);
}

#endregion

}

#endregion Designer generated code
