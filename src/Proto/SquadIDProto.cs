/*
 * Encodes three int32 values, PlatformID, ServerID and SquadID, as protobuf fields 1 to 3 and
 * decodes them back. The three methods share one layout: WriteTo writes each field only when it is
 * non-zero, CalculateSize counts it under the same test, and MergeFrom matches it by the tag that
 * WriteTo emits. Parser supplies a new instance for each parse, and MergeFrom fills it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {
  public sealed class SquadIDProto : ProtoMessage<SquadIDProto>, pb::IMessage<SquadIDProto> {
    private static readonly pb::MessageParser<SquadIDProto> _parser = new pb::MessageParser<SquadIDProto>(() => new SquadIDProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<SquadIDProto> Parser { get { return _parser; } }

    /// <summary>
    /// The field numbers fix the tags: field n with the varint wire type becomes n times 8, giving
    /// the 8, 16 and 24 used below. Changing a number therefore changes the wire format.
    /// </summary>
    public const int PlatformIDFieldNumber = 1;
    private int platformID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PlatformID {
      get { return platformID_; }
      set {
        platformID_ = value;
      }
    }

    public const int ServerIDFieldNumber = 2;
    private int serverID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ServerID {
      get { return serverID_; }
      set {
        serverID_ = value;
      }
    }

    public const int SquadIDFieldNumber = 3;
    private int squadID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SquadID {
      get { return squadID_; }
      set {
        squadID_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (PlatformID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(PlatformID);
      }
      if (ServerID != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ServerID);
      }
      if (SquadID != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(SquadID);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Example: PlatformID = 1, ServerID = 0, SquadID = 1000 gives 2 + 0 + 3 = 5 bytes, since
      // 1000 needs two varint bytes and the zero field is skipped.
      int size = 0;
      if (PlatformID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PlatformID);
      }
      if (ServerID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ServerID);
      }
      if (SquadID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SquadID);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Runs until ReadTag returns 0 at end of input; later copies of a tag overwrite earlier
      // ones, so merging into a populated instance replaces only the fields present in the input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            PlatformID = input.ReadInt32();
            break;
          }
          case 16: {
            ServerID = input.ReadInt32();
            break;
          }
          case 24: {
            SquadID = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
