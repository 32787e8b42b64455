/*
 * Defines LivenessProgressProto, a message of two int32 values, Progress in field 1 and Id in
 * field 2. It is the innermost record nested inside LivenessDataProto, whose codec frames it with
 * the length returned by CalculateSize.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  // LivenessProgressProto
  public sealed class LivenessProgressProto : ProtoMessage<LivenessProgressProto>, pb::IMessage<LivenessProgressProto>
  {
    private static readonly pb::MessageParser<LivenessProgressProto> _parser = new pb::MessageParser<LivenessProgressProto>(() => new LivenessProgressProto());
    private int progress_;
    private int id_;

    public LivenessProgressProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LivenessProgressProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "progress" field.</summary>
    public const int ProgressFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Progress {
      get { return progress_; }
      set {
        progress_ = value;
      }
    }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A zero value is not written, so Progress = 0 and an absent field decode the same way.
      if (Progress != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Progress);
      }
      if (Id != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Id);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Progress != 0) {
        // Tag 8 takes one byte; Progress = 100 adds 1 + 1 = 2 bytes, and Progress = 200 adds 1 + 2
        // = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Progress);
      }
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        // Unknown tags are skipped and discarded; known tags overwrite any earlier value.
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Progress = input.ReadInt32();
            break;
          }
          case 16: {
            Id = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
