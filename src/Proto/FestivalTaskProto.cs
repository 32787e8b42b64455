/*
 * Holds one festival task's state (an id, an open time, a score, per-target progress and two byte
 * strings of prize states) and converts it to and from the protobuf wire format. WriteTo emits
 * each non-default field in field-number order. CalculateSize adds up the same fields under the
 * same tests, so a parent message can prefix the exact length. MergeFrom reads tags until the
 * input ends and folds each one into this instance. Fields left at zero, empty or with no list
 * entries take no bytes, so an all-default task encodes to nothing.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  /// <summary>
  /// 活动任务
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class FestivalTaskProto : ProtoMessage<FestivalTaskProto>, pb::IMessage<FestivalTaskProto> {
    /// <summary>
    /// The factory builds a new instance for every parse, so each parsed task starts from default
    /// values.
    /// </summary>
    private static readonly pb::MessageParser<FestivalTaskProto> _parser = new pb::MessageParser<FestivalTaskProto>(() => new FestivalTaskProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FestivalTaskProto> Parser { get { return _parser; } }

    public FestivalTaskProto() {
    }

    /// <summary>字段号</summary>
    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>
    ///id
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int OpenTimeFieldNumber = 2;
    /// <summary>
    /// Carried as a 64-bit varint; a value between 2^28 and 2^35 takes five varint bytes, so
    /// CalculateSize counts 1 + 5 = 6 for it.
    /// </summary>
    private long openTime_;
    /// <summary>
    ///开启任务的UTC时间（秒）
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long OpenTime {
      get { return openTime_; }
      set {
        openTime_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int ScoreFieldNumber = 3;
    private int score_;
    /// <summary>
    ///活动积分
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Score {
      get { return score_; }
      set {
        score_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int TargetProgressesFieldNumber = 5;
    /// <summary>
    /// Codec tag 42 is field 5 with wire type 2, so the list is written packed: one tag, one
    /// length, then the varints back to back.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_targetProgresses_codec = pb::FieldCodec.ForInt32(42);
    /// <summary>
    /// Readonly and exposed without a setter, so callers edit the list in place rather than replace
    /// it; MergeFrom appends to it instead of clearing it.
    /// </summary>
    private readonly pbc::RepeatedField<int> targetProgresses_ = new pbc::RepeatedField<int>();
    /// <summary>
    ///目标进度
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> TargetProgresses {
      get { return targetProgresses_; }
    }

    /// <summary>字段号</summary>
    public const int TaskPrizeStatusFieldNumber = 6;
    private pb::ByteString taskPrizeStatus_ = pb::ByteString.Empty;
    /// <summary>
    ///任务奖励状态 0未领取 1可领取 2已领取
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString TaskPrizeStatus {
      get { return taskPrizeStatus_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps this field non-null so
        // WriteTo and CalculateSize can read Length without a check.
        taskPrizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>字段号</summary>
    public const int ScorePrizeStatusFieldNumber = 7;
    private pb::ByteString scorePrizeStatus_ = pb::ByteString.Empty;
    /// <summary>
    ///积分奖励状态 0未领取 1可领取 2已领取
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString ScorePrizeStatus {
      get { return scorePrizeStatus_; }
      set {
        scorePrizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field 1 with varint type, (1 << 3) | 0; for Id = 150 the bytes are 08 96 01,
      // three in all.
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (OpenTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(OpenTime);
      }
      if (Score != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Score);
      }
      // For TargetProgresses [1, 300] this writes tag 42, a length of 3, then 01 AC 02, five bytes
      // in total; an empty list writes nothing.
      targetProgresses_.WriteTo(output, _repeated_targetProgresses_codec);
      // Tags 50 and 58 are fields 6 and 7 with length-delimited type, so each status string goes
      // out as a length prefix followed by its raw bytes.
      if (TaskPrizeStatus.Length != 0) {
        output.WriteRawTag(50);
        output.WriteBytes(TaskPrizeStatus);
      }
      if (ScorePrizeStatus.Length != 0) {
        output.WriteRawTag(58);
        output.WriteBytes(ScorePrizeStatus);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each branch must match the test in WriteTo exactly; a mismatch would give an enclosing
      // message a wrong length prefix and corrupt every byte after it.
      int size = 0;
      if (Id != 0) {
        // The leading 1 is the one-byte tag; a negative Id is sign-extended to ten varint bytes,
        // so the field then counts 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (OpenTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(OpenTime);
      }
      if (Score != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
      }
      size += targetProgresses_.CalculateSize(_repeated_targetProgresses_codec);
      if (TaskPrizeStatus.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(TaskPrizeStatus);
      }
      if (ScorePrizeStatus.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ScorePrizeStatus);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop; a scalar seen twice keeps
      // the last value read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags with no matching case are skipped and not stored, so such fields are lost if
            // the task is written back out.
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            OpenTime = input.ReadInt64();
            break;
          }
          case 24: {
            Score = input.ReadInt32();
            break;
          }
          // Both the packed form (42) and the one-value-per-tag form (40) of field 5 are accepted,
          // and both append to the existing list.
          case 42:
          case 40: {
            targetProgresses_.AddEntriesFrom(input, _repeated_targetProgresses_codec);
            break;
          }
          case 50: {
            // Replaces any earlier value rather than joining the two byte strings.
            TaskPrizeStatus = input.ReadBytes();
            break;
          }
          case 58: {
            ScorePrizeStatus = input.ReadBytes();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
