/*
 * Defines three protobuf messages for task data: a task id with a single target count, a task id
 * with a repeated list of target entries, and a target entry holding two repeated int32 lists.
 * Each class writes fields in number order and omits zero scalars. CalculateSize matches WriteTo,
 * and parsing loops over raw tags until ReadTag returns 0. TaskProto reaches TaskTargetProto
 * through its repeated message field and that class's static Parser, while TasksProto stands
 * alone.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  #region Messages
  public sealed class TasksProto : ProtoMessage<TasksProto>, pb::IMessage<TasksProto> {
    private static readonly pb::MessageParser<TasksProto> _parser = new pb::MessageParser<TasksProto>(() => new TasksProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TasksProto> Parser { get { return _parser; } }

    public TasksProto() {
    }

    /// <summary>Field number for the "taskID" field.</summary>
    public const int TaskIDFieldNumber = 1;
    private int taskID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TaskID {
      get { return taskID_; }
      set {
        taskID_ = value;
      }
    }

    /// <summary>Field number for the "targetCount" field.</summary>
    public const int TargetCountFieldNumber = 2;
    private int targetCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TargetCount {
      get { return targetCount_; }
      set {
        targetCount_ = value;
      }
    }

    /// <summary>
    /// Writes field 1 and then field 2, each as a tag byte plus a varint; with TaskID = 5 and
    /// TargetCount = 0 the output is the two bytes 0x08 0x05.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (TaskID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(TaskID);
      }
      if (TargetCount != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TargetCount);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TaskID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TaskID);
      }
      if (TargetCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetCount);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown or mistyped fields are skipped, so extra fields in the input do not stop the
            // parse.
            input.SkipLastField();
            break;
          case 8: {
            TaskID = input.ReadInt32();
            break;
          }
          case 16: {
            TargetCount = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  public sealed class TaskProto : ProtoMessage<TaskProto>, pb::IMessage<TaskProto> {
    private static readonly pb::MessageParser<TaskProto> _parser = new pb::MessageParser<TaskProto>(() => new TaskProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TaskProto> Parser { get { return _parser; } }

    public TaskProto() {
    }

    /// <summary>Field number for the "taskID" field.</summary>
    public const int TaskIDFieldNumber = 1;
    private int taskID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TaskID {
      get { return taskID_; }
      set {
        taskID_ = value;
      }
    }

    /// <summary>Field number for the "target" field.</summary>
    public const int TargetFieldNumber = 2;
    /// <summary>
    /// Codec for field 2 as length-delimited messages with tag 18 (2 &lt;&lt; 3 | 2); each element
    /// gets one tag and length prefix and is parsed with TaskTargetProto.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.TaskTargetProto> _repeated_target_codec
        = pb::FieldCodec.ForMessage(18, global::Proto.TaskTargetProto.Parser);
    /// <summary>
    /// Readonly list mutated in place; parsing appends, so merging two inputs concatenates their
    /// target entries.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.TaskTargetProto> target_ = new pbc::RepeatedField<global::Proto.TaskTargetProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.TaskTargetProto> Target {
      get { return target_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (TaskID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(TaskID);
      }
      // Emits nothing for an empty list, otherwise one tag-18 record per element after the TaskID
      // field.
      target_.WriteTo(output, _repeated_target_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TaskID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TaskID);
      }
      // For each element, adds the tag byte, the varint length prefix and that element's own
      // CalculateSize.
      size += target_.CalculateSize(_repeated_target_codec);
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
            TaskID = input.ReadInt32();
            break;
          }
          case 18: {
            target_.AddEntriesFrom(input, _repeated_target_codec);
            break;
          }
        }
      }
    }

  }

  public sealed class TaskTargetProto : ProtoMessage<TaskTargetProto>, pb::IMessage<TaskTargetProto> {
    private static readonly pb::MessageParser<TaskTargetProto> _parser = new pb::MessageParser<TaskTargetProto>(() => new TaskTargetProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TaskTargetProto> Parser { get { return _parser; } }

    public TaskTargetProto() {
    }

    /// <summary>Field number for the "targetID" field.</summary>
    public const int TargetIDFieldNumber = 1;
    /// <summary>
    /// Packed codec: tag 10 is field 1 with length-delimited wire type, so all values go out as one
    /// tag, one byte-length prefix and a run of varints; values 1 and 300 give 0x0A, length 3, then
    /// 0x01 0xAC 0x02, five bytes in all.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_targetID_codec
        = pb::FieldCodec.ForInt32(10);
    private readonly pbc::RepeatedField<int> targetID_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> TargetID {
      get { return targetID_; }
    }

    /// <summary>Field number for the "targetCount" field.</summary>
    public const int TargetCountFieldNumber = 2;
    /// <summary>
    /// Same packed scheme for field 2 with tag 18; nothing here ties the lengths of the two lists
    /// together.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_targetCount_codec
        = pb::FieldCodec.ForInt32(18);
    private readonly pbc::RepeatedField<int> targetCount_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> TargetCount {
      get { return targetCount_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing, not even a tag, so a TaskTargetProto with both lists empty
      // serializes to zero bytes.
      targetID_.WriteTo(output, _repeated_targetID_codec);
      targetCount_.WriteTo(output, _repeated_targetCount_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += targetID_.CalculateSize(_repeated_targetID_codec);
      size += targetCount_.CalculateSize(_repeated_targetCount_codec);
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
          // Accepts both encodings of field 1: tag 8 is a single unpacked varint and tag 10 a
          // packed run, and AddEntriesFrom appends from either form.
          case 8:
          case 10: {
            targetID_.AddEntriesFrom(input, _repeated_targetID_codec);
            break;
          }
          // Same dual handling for field 2: 16 is unpacked and 18 is packed.
          case 16:
          case 18: {
            targetCount_.AddEntriesFrom(input, _repeated_targetCount_codec);
            break;
          }
        }
      }
    }

  }

  #endregion
}
