/*
 * Holds five Int32 values and two bools (layer, task id, their maximum counterparts, the previous
 * day's layer, a prize-status flag and a privilege flag) and converts them to and from protobuf.
 * The setters store any value without checks, so nothing here keeps MaxLayer at or above Layer, or
 * MaxTaskId at or above TaskId; callers that need such a rule must enforce it. WriteTo and
 * CalculateSize share the same skip-if-default test and field order, and MergeFrom maps tags back
 * to the setters.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using sys = global::System;
using scg = global::System.Collections.Generic;
using pbr = global::Google.Protobuf.Reflection;
namespace Proto {
  public sealed class MainDungeonProto : ProtoMessage<MainDungeonProto>, pb::IMessage<MainDungeonProto> {
    private static readonly pb::MessageParser<MainDungeonProto> _parser = new pb::MessageParser<MainDungeonProto>(() => new MainDungeonProto());

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MainDungeonProto> Parser { get { return _parser; } }

    public const int LayerFieldNumber = 1;
    private int layer_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int Layer {
      get { return layer_; }
      set {
        layer_ = value;
      }
    }

    public const int TaskIdFieldNumber = 2;
    private int taskId_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int TaskId {
      get { return taskId_; }
      set {
        taskId_ = value;
      }
    }

    public const int MaxLayerFieldNumber = 3;
    private int maxLayer_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxLayer {
      get { return maxLayer_; }
      set {
        maxLayer_ = value;
      }
    }

    public const int MaxTaskIdFieldNumber = 4;
    private int maxTaskId_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxTaskId {
      get { return maxTaskId_; }
      set {
        maxTaskId_ = value;
      }
    }

    public const int LastDayLayerFieldNumber = 5;
    private int lastDayLayer_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int LastDayLayer {
      get { return lastDayLayer_; }
      set {
        lastDayLayer_ = value;
      }
    }

    public const int LastDayPrizeStatusFieldNumber = 6;
    private bool lastDayPrizeStatus_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public bool LastDayPrizeStatus {
      get { return lastDayPrizeStatus_; }
      set {
        lastDayPrizeStatus_ = value;
      }
    }

    public const int IsPrivilegeFieldNumber = 7;
    private bool isPrivilege_;
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsPrivilege {
      get { return isPrivilege_; }
      set {
        isPrivilege_ = value;
      }
    }

    /// <summary>
    /// Fields 1 to 7 are all varints, so their tags run 8, 16, and so on up to 56 (field &lt;&lt;
    /// 3). A zero layer or a false flag is not written, and a reader sees it as the default.
    /// </summary>
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Layer != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Layer);
      }
      if (TaskId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TaskId);
      }
      if (MaxLayer != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(MaxLayer);
      }
      if (MaxTaskId != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(MaxTaskId);
      }
      if (LastDayLayer != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(LastDayLayer);
      }
      if (LastDayPrizeStatus != false) {
        output.WriteRawTag(48);
        output.WriteBool(LastDayPrizeStatus);
      }
      if (IsPrivilege != false) {
        output.WriteRawTag(56);
        output.WriteBool(IsPrivilege);
      }
    }

    /// <summary>
    /// Each int field costs its tag byte plus 1 to 5 varint bytes for non-negative values, or 10
    /// for negatives. For example, Layer = 150 adds 1 + 2 = 3.
    /// </summary>
    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Layer != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Layer);
      }
      if (TaskId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TaskId);
      }
      if (MaxLayer != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxLayer);
      }
      if (MaxTaskId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxTaskId);
      }
      if (LastDayLayer != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(LastDayLayer);
      }
      if (LastDayPrizeStatus != false) {
        // Bool fields are fixed at two bytes: the tag and a single 0/1 byte.
        size += 1 + 1;
      }
      if (IsPrivilege != false) {
        size += 1 + 1;
      }
      return size;
    }

    [sys::Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // The loop ends when ReadTag returns 0 at the end of the input. A later occurrence of a tag
      // overwrites an earlier one, and unknown fields are skipped.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Layer = input.ReadInt32();
            break;
          }
          case 16: {
            TaskId = input.ReadInt32();
            break;
          }
          case 24: {
            MaxLayer = input.ReadInt32();
            break;
          }
          case 32: {
            MaxTaskId = input.ReadInt32();
            break;
          }
          case 40: {
            LastDayLayer = input.ReadInt32();
            break;
          }
          case 48: {
            LastDayPrizeStatus = input.ReadBool();
            break;
          }
          case 56: {
            IsPrivilege = input.ReadBool();
            break;
          }
        }
      }
    }

  }
}
