/*
 * Defines LivenessDatasProto, which holds four numeric values, two opaque byte strings and a list
 * of LivenessDataProto records under field 6. It sits at the top of a three-level chain: each task
 * record nests its own LivenessProgressProto list. Writing therefore calls CalculateSize and
 * WriteTo down through every level, and MergeFrom reads back through each level's static Parser.
 * Zero numbers and empty byte strings are not written.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  // LivenessDatasProto
  public sealed class LivenessDatasProto : ProtoMessage<LivenessDatasProto>, pb::IMessage<LivenessDatasProto>
  {
    private static readonly pb::MessageParser<LivenessDatasProto> _parser = new pb::MessageParser<LivenessDatasProto>(() => new LivenessDatasProto());
    private readonly pbc::RepeatedField<global::Proto.LivenessDataProto> task_ = new pbc::RepeatedField<global::Proto.LivenessDataProto>();
    private int level_;
    private int exp_;
    /// <summary>
    /// The only 64-bit field in this message; it is written with WriteInt64 and sized with
    /// ComputeInt64Size, so the int32 helpers must not be used for it.
    /// </summary>
    private long lastWeekTime_;
    private int season_;
    /// <summary>
    /// Both byte strings start as ByteString.Empty, so their Length checks can run without a null
    /// test.
    /// </summary>
    private pb::ByteString freeLevelPrizeStatus_ = pb::ByteString.Empty;
    private pb::ByteString levelPrizeStatus_ = pb::ByteString.Empty;

    public LivenessDatasProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LivenessDatasProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "level" field.</summary>
    public const int LevelFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>Field number for the "exp" field.</summary>
    public const int ExpFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Exp {
      get { return exp_; }
      set {
        exp_ = value;
      }
    }

    /// <summary>Field number for the "lastWeekTime" field.</summary>
    public const int LastWeekTimeFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long LastWeekTime {
      get { return lastWeekTime_; }
      set {
        lastWeekTime_ = value;
      }
    }

    /// <summary>Field number for the "season" field.</summary>
    public const int SeasonFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Season {
      get { return season_; }
      set {
        season_ = value;
      }
    }

    /// <summary>Field number for the "freeLevelPrizeStatus" field.</summary>
    public const int FreeLevelPrizeStatusFieldNumber = 5;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString FreeLevelPrizeStatus {
      get { return freeLevelPrizeStatus_; }
      set {
        // Null is refused here with ArgumentNullException; the empty default stands for no data.
        freeLevelPrizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "task" field.</summary>
    public const int TaskFieldNumber = 6;
    /// <summary>
    /// Tag 50 is field 6 with wire type 2, so each LivenessDataProto becomes its own
    /// length-delimited record.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.LivenessDataProto> _repeated_task_codec
        = pb::FieldCodec.ForMessage(50, global::Proto.LivenessDataProto.Parser);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.LivenessDataProto> Task {
      get { return task_; }
    }

    /// <summary>Field number for the "levelPrizeStatus" field.</summary>
    public const int LevelPrizeStatusFieldNumber = 7;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString LevelPrizeStatus {
      get { return levelPrizeStatus_; }
      set {
        levelPrizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in field-number order 1 to 7, with the task list between fields 5 and
      // 7; each zero scalar or empty byte string is skipped.
      if (Level != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Level);
      }
      if (Exp != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Exp);
      }
      // This is a long compare, so a LastWeekTime of 0 is not written and reads back as 0.
      if (LastWeekTime != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(LastWeekTime);
      }
      if (Season != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Season);
      }
      if (FreeLevelPrizeStatus.Length != 0) {
        output.WriteRawTag(42);
        output.WriteBytes(FreeLevelPrizeStatus);
      }
      // Each task record is framed by its own size, which the codec gets from
      // LivenessDataProto.CalculateSize.
      task_.WriteTo(output, _repeated_task_codec);
      if (LevelPrizeStatus.Length != 0) {
        output.WriteRawTag(58);
        output.WriteBytes(LevelPrizeStatus);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (Exp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exp);
      }
      if (LastWeekTime != 0L) {
        // For example, LastWeekTime = 1,000,000 needs a 3-byte varint and adds 1 + 3 = 4 bytes; a
        // negative value takes 10 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LastWeekTime);
      }
      if (Season != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Season);
      }
      if (FreeLevelPrizeStatus.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(FreeLevelPrizeStatus);
      }
      size += task_.CalculateSize(_repeated_task_codec);
      if (LevelPrizeStatus.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(LevelPrizeStatus);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reading stops when ReadTag returns 0 at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not kept.
            input.SkipLastField();
            break;
          case 8: {
            Level = input.ReadInt32();
            break;
          }
          case 16: {
            Exp = input.ReadInt32();
            break;
          }
          case 24: {
            LastWeekTime = input.ReadInt64();
            break;
          }
          case 32: {
            Season = input.ReadInt32();
            break;
          }
          case 42: {
            FreeLevelPrizeStatus = input.ReadBytes();
            break;
          }
          case 50: {
            // Appends the parsed records, so merging onto a filled message adds to the existing
            // list.
            task_.AddEntriesFrom(input, _repeated_task_codec);
            break;
          }
          case 58: {
            // Replaces the earlier value of field 7, so later tags win.
            LevelPrizeStatus = input.ReadBytes();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
