/*
 * Protobuf message of two int32 fields, ActorId and Star, each written only when non-zero.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One actor of an arena team: its ActorDB id and star.
  /// </summary>
  public sealed class ArenaFightActorProto : ProtoMessage<ArenaFightActorProto>, pb::IMessage<ArenaFightActorProto> {
    /// <summary>
    /// Parser shared by all callers; each ParseFrom starts from a new instance.
    /// </summary>
    private static readonly pb::MessageParser<ArenaFightActorProto> _parser = new pb::MessageParser<ArenaFightActorProto>(() => new ArenaFightActorProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ArenaFightActorProto> Parser { get { return _parser; } }

    public const int ActorIdFieldNumber = 1;
    private int actorId_;
    /// <summary>角色ID</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ActorId {
      get { return actorId_; }
      set {
        actorId_ = value;
      }
    }

    public const int StarFieldNumber = 2;
    private int star_;
    /// <summary>星级</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Star {
      get { return star_; }
      set {
        star_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (ActorId != 0) {
        // Tag 8 is field 1 as a varint ((1 << 3) | 0); Star uses 16, field 2.
        output.WriteRawTag(8);
        output.WriteInt32(ActorId);
      }
      if (Star != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Star);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Zero fields add nothing, so a default instance has size 0 and writes no bytes.
      if (ActorId != 0) {
        // With ActorId 1001 the varint needs two bytes (1001 ≥ 128), giving 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ActorId);
      }
      if (Star != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of this message's bytes.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised fields are skipped rather than rejected.
            input.SkipLastField();
            break;
          case 8: {
            // A field repeated in the input keeps its last value; absent fields keep whatever the
            // instance already held.
            ActorId = input.ReadInt32();
            break;
          }
          case 16: {
            Star = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

}
