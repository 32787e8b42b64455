/*
 * Defines LotterysProto, a list of LotteryProto messages, and LotteryProto itself, which carries
 * six int32 scalars and two int32 lists. The outer message's codec frames each LotteryProto by
 * asking its CalculateSize for a length prefix and then calling its WriteTo. Parsing goes through
 * each type's static Parser into MergeFrom. Scalars equal to zero are left out on write, and the
 * two lists are written packed but can be read in either packed or unpacked form.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  // LotterysProto
  public sealed class LotterysProto : ProtoMessage<LotterysProto>, pb::IMessage<LotterysProto>
  {
    private static readonly pb::MessageParser<LotterysProto> _parser = new pb::MessageParser<LotterysProto>(() => new LotterysProto());
    private readonly pbc::RepeatedField<global::Proto.LotteryProto> lottery_ = new pbc::RepeatedField<global::Proto.LotteryProto>();

    public LotterysProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LotterysProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "lottery" field.</summary>
    public const int LotteryFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2, so each LotteryProto becomes one length-delimited
    /// record; case 10 in MergeFrom must match it.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.LotteryProto> _repeated_lottery_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.LotteryProto.Parser);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.LotteryProto> Lottery {
      get { return lottery_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Entries go out in list order; an empty list emits nothing.
      lottery_.WriteTo(output, _repeated_lottery_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += lottery_.CalculateSize(_repeated_lottery_codec);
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
            // Each record is parsed into a new LotteryProto and appended, and existing entries are
            // kept.
            lottery_.AddEntriesFrom(input, _repeated_lottery_codec);
            break;
          }
        }
      }
    }

  }

  // LotteryProto
  public sealed class LotteryProto : ProtoMessage<LotteryProto>, pb::IMessage<LotteryProto>
  {
    private static readonly pb::MessageParser<LotteryProto> _parser = new pb::MessageParser<LotteryProto>(() => new LotteryProto());
    /// <summary>
    /// Both list fields are readonly and exposed only through getters, so callers fill them with
    /// Add rather than by assignment.
    /// </summary>
    private readonly pbc::RepeatedField<int> cellPrizeIdx_ = new pbc::RepeatedField<int>();
    private readonly pbc::RepeatedField<int> selectPrizeIdx_ = new pbc::RepeatedField<int>();
    private int id_;
    private int groupIdx_;
    private int count_;
    private int countPrizeIdx_;
    private int superPrizeIdx_;
    private int totalCount_;

    public LotteryProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LotteryProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "groupIdx" field.</summary>
    public const int GroupIdxFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GroupIdx {
      get { return groupIdx_; }
      set {
        groupIdx_ = value;
      }
    }

    /// <summary>Field number for the "count" field.</summary>
    public const int CountFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    /// <summary>Field number for the "countPrizeIdx" field.</summary>
    public const int CountPrizeIdxFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CountPrizeIdx {
      get { return countPrizeIdx_; }
      set {
        countPrizeIdx_ = value;
      }
    }

    /// <summary>Field number for the "superPrizeIdx" field.</summary>
    public const int SuperPrizeIdxFieldNumber = 5;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SuperPrizeIdx {
      get { return superPrizeIdx_; }
      set {
        superPrizeIdx_ = value;
      }
    }

    /// <summary>Field number for the "cellPrizeIdx" field.</summary>
    public const int CellPrizeIdxFieldNumber = 6;
    /// <summary>
    /// Tag 50 is field 6 with wire type 2, which makes this a packed codec: all values are written
    /// as one length-delimited block of varints.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_cellPrizeIdx_codec
        = pb::FieldCodec.ForInt32(50);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> CellPrizeIdx {
      get { return cellPrizeIdx_; }
    }

    /// <summary>Field number for the "selectPrizeIdx" field.</summary>
    public const int SelectPrizeIdxFieldNumber = 7;
    /// <summary>
    /// Packed codec for field 7 (tag 58), built the same way as the field 6 codec.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_selectPrizeIdx_codec
        = pb::FieldCodec.ForInt32(58);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> SelectPrizeIdx {
      get { return selectPrizeIdx_; }
    }

    /// <summary>Field number for the "totalCount" field.</summary>
    public const int TotalCountFieldNumber = 8;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TotalCount {
      get { return totalCount_; }
      set {
        totalCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order 1 to 8, with the packed lists placed at 6 and 7;
      // zero scalars are skipped.
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (GroupIdx != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(GroupIdx);
      }
      if (Count != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Count);
      }
      if (CountPrizeIdx != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(CountPrizeIdx);
      }
      if (SuperPrizeIdx != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(SuperPrizeIdx);
      }
      // For example, CellPrizeIdx = {1, 2, 300} writes tag 50, length 4, then one byte each for 1
      // and 2 and two bytes for 300; an empty list writes nothing, not even the tag.
      cellPrizeIdx_.WriteTo(output, _repeated_cellPrizeIdx_codec);
      selectPrizeIdx_.WriteTo(output, _repeated_selectPrizeIdx_codec);
      if (TotalCount != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(TotalCount);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (GroupIdx != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GroupIdx);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      if (CountPrizeIdx != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CountPrizeIdx);
      }
      if (SuperPrizeIdx != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SuperPrizeIdx);
      }
      // The packed size includes the tag, the length prefix and every element, so the {1, 2, 300}
      // example adds 1 + 1 + 4 = 6 bytes.
      size += cellPrizeIdx_.CalculateSize(_repeated_cellPrizeIdx_codec);
      size += selectPrizeIdx_.CalculateSize(_repeated_selectPrizeIdx_codec);
      if (TotalCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalCount);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and not preserved, so serializing the message again drops
            // them.
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            GroupIdx = input.ReadInt32();
            break;
          }
          case 24: {
            Count = input.ReadInt32();
            break;
          }
          case 32: {
            CountPrizeIdx = input.ReadInt32();
            break;
          }
          case 40: {
            SuperPrizeIdx = input.ReadInt32();
            break;
          }
          // Tag 50 is the packed form and tag 48 (field 6, varint) is one unpacked value;
          // accepting both lets the list be read from either encoding, and each match appends to
          // the list.
          case 50:
          case 48: {
            cellPrizeIdx_.AddEntriesFrom(input, _repeated_cellPrizeIdx_codec);
            break;
          }
          // The same pair for field 7: tag 58 is packed, and tag 56 carries one value per tag.
          case 58:
          case 56: {
            selectPrizeIdx_.AddEntriesFrom(input, _repeated_selectPrizeIdx_codec);
            break;
          }
          case 64: {
            // Assignment replaces any earlier value, so if a scalar tag repeats, the last one
            // wins.
            TotalCount = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
