/*
 * Defines two protobuf wire messages: a daily-task record holding a loop counter, a prize flag,
 * group and index numbers, and a repeated list of target/count pairs. Each class serializes by
 * hand. WriteTo emits fields in field-number order and skips any scalar equal to its default (0 or
 * false). CalculateSize mirrors WriteTo byte for byte. MergeFrom reads tags until the input ends
 * and dispatches on the raw tag value. DailyTaskProto nests DailyTaskTargetProto through its
 * repeated targets field and builds each element with that class's static Parser.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  #region Messages
  public sealed class DailyTaskProto : ProtoMessage<DailyTaskProto>, pb::IMessage<DailyTaskProto> {
    /// <summary>
    /// A single static parser is shared by every parse; its factory yields a fresh all-default
    /// instance each time.
    /// </summary>
    private static readonly pb::MessageParser<DailyTaskProto> _parser = new pb::MessageParser<DailyTaskProto>(() => new DailyTaskProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DailyTaskProto> Parser { get { return _parser; } }

    public DailyTaskProto() {
    }

    /// <summary>Field number for the "curLoop" field.</summary>
    public const int CurLoopFieldNumber = 1;
    private int curLoop_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CurLoop {
      get { return curLoop_; }
      set {
        curLoop_ = value;
      }
    }

    /// <summary>Field number for the "extraPrizeStatus" field.</summary>
    public const int ExtraPrizeStatusFieldNumber = 2;
    private bool extraPrizeStatus_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ExtraPrizeStatus {
      get { return extraPrizeStatus_; }
      set {
        extraPrizeStatus_ = value;
      }
    }

    /// <summary>Field number for the "taskGroup" field.</summary>
    public const int TaskGroupFieldNumber = 3;
    private int taskGroup_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TaskGroup {
      get { return taskGroup_; }
      set {
        taskGroup_ = value;
      }
    }

    /// <summary>Field number for the "taskIndex" field.</summary>
    public const int TaskIndexFieldNumber = 4;
    private int taskIndex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TaskIndex {
      get { return taskIndex_; }
      set {
        taskIndex_ = value;
      }
    }

    /// <summary>Field number for the "targets" field.</summary>
    public const int TargetsFieldNumber = 5;
    /// <summary>
    /// Codec for field 5 as length-delimited messages, where 42 is the precomputed tag (5 &lt;&lt;
    /// 3 | wire type 2); each element gets its own tag and length prefix and is parsed through
    /// DailyTaskTargetProto.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.DailyTaskTargetProto> _repeated_targets_codec
        = pb::FieldCodec.ForMessage(42, global::Proto.DailyTaskTargetProto.Parser);
    /// <summary>
    /// Readonly and exposed without a setter, so callers add or clear entries in place, and a parse
    /// appends to whatever the list already holds.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.DailyTaskTargetProto> targets_ = new pbc::RepeatedField<global::Proto.DailyTaskTargetProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.DailyTaskTargetProto> Targets {
      get { return targets_; }
    }

    /// <summary>Field number for the "prizeGroup" field.</summary>
    public const int PrizeGroupFieldNumber = 6;
    private int prizeGroup_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PrizeGroup {
      get { return prizeGroup_; }
      set {
        prizeGroup_ = value;
      }
    }

    /// <summary>Field number for the "prizeIndex" field.</summary>
    public const int PrizeIndexFieldNumber = 7;
    private int prizeIndex_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PrizeIndex {
      get { return prizeIndex_; }
      set {
        prizeIndex_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Raw tag 8 is field 1 with varint wire type (1 << 3 | 0), and every scalar here follows the
      // same pattern, e.g. 16 for field 2 and 56 for field 7; a zero value is omitted, so a reader
      // sees the default.
      if (CurLoop != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(CurLoop);
      }
      if (ExtraPrizeStatus != false) {
        output.WriteRawTag(16);
        output.WriteBool(ExtraPrizeStatus);
      }
      if (TaskGroup != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(TaskGroup);
      }
      if (TaskIndex != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(TaskIndex);
      }
      // Writes nothing when the list is empty, otherwise one tag-42 record per element, placed
      // between fields 4 and 6 to keep field-number order.
      targets_.WriteTo(output, _repeated_targets_codec);
      if (PrizeGroup != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(PrizeGroup);
      }
      if (PrizeIndex != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(PrizeIndex);
      }
    }

    /// <summary>
    /// Must stay in step with WriteTo: a field added to or removed from one needs the same change
    /// in the other, or the computed length will not match the bytes written.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (CurLoop != 0) {
        // The leading 1 is the tag byte, valid because fields 1 to 15 have one-byte tags; CurLoop
        // = 300 gives 1 + 2 = 3 bytes, while a negative value such as -1 is sign-extended to a
        // 10-byte varint, giving 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CurLoop);
      }
      if (ExtraPrizeStatus != false) {
        // A bool encodes as a single varint byte, so the size is fixed at tag plus one.
        size += 1 + 1;
      }
      if (TaskGroup != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TaskGroup);
      }
      if (TaskIndex != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TaskIndex);
      }
      size += targets_.CalculateSize(_repeated_targets_codec);
      if (PrizeGroup != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PrizeGroup);
      }
      if (PrizeIndex != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PrizeIndex);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at end of input, which ends the loop; fields absent from the input keep
      // their current values, and a scalar seen twice keeps the last one read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags, including a known field number sent with an unexpected wire type, are
            // skipped rather than rejected.
            input.SkipLastField();
            break;
          case 8: {
            CurLoop = input.ReadInt32();
            break;
          }
          case 16: {
            ExtraPrizeStatus = input.ReadBool();
            break;
          }
          case 24: {
            TaskGroup = input.ReadInt32();
            break;
          }
          case 32: {
            TaskIndex = input.ReadInt32();
            break;
          }
          case 42: {
            // Each tag-42 occurrence appends one parsed element, so entries accumulate in wire
            // order.
            targets_.AddEntriesFrom(input, _repeated_targets_codec);
            break;
          }
          case 48: {
            PrizeGroup = input.ReadInt32();
            break;
          }
          case 56: {
            PrizeIndex = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Pair of int32 values sent as varints with tags 8 and 16; both are omitted when zero, so an
  /// all-zero target serializes to no bytes yet still appears in a parent list as a tag with length
  /// prefix 0.
  /// </summary>
  public sealed class DailyTaskTargetProto : ProtoMessage<DailyTaskTargetProto>, pb::IMessage<DailyTaskTargetProto> {
    private static readonly pb::MessageParser<DailyTaskTargetProto> _parser = new pb::MessageParser<DailyTaskTargetProto>(() => new DailyTaskTargetProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DailyTaskTargetProto> Parser { get { return _parser; } }

    public DailyTaskTargetProto() {
    }

    /// <summary>Field number for the "targetId" field.</summary>
    public const int TargetIdFieldNumber = 1;
    private int targetId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TargetId {
      get { return targetId_; }
      set {
        targetId_ = value;
      }
    }

    /// <summary>Field number for the "count" field.</summary>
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
      if (TargetId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(TargetId);
      }
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TargetId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetId);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      // Same loop as the parent's MergeFrom; when reached through the parent's codec, the input is
      // bounded by this element's length prefix, so ReadTag returns 0 at the element's end.
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            TargetId = input.ReadInt32();
            break;
          }
          case 16: {
            Count = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  #endregion
}
