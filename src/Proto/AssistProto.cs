/*
 * Encodes one assist event as a varint int32 id and a length-prefixed byte string of status bits.
 * It uses the same write, size and read trio as the other messages here. The byte string starts as
 * ByteString.Empty and its setter rejects null, so WriteTo and CalculateSize read its Length
 * without a null check. An empty status is not written.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One assist gift event: its time id and the taken gifts as a bit set.
  /// </summary>
  public sealed class AssistProto : ProtoMessage<AssistProto>, pb::IMessage<AssistProto> {
    private static readonly pb::MessageParser<AssistProto> _parser = new pb::MessageParser<AssistProto>(() => new AssistProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AssistProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>活动ID</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int PrizeStatusFieldNumber = 2;
    /// <summary>
    /// Starts as Empty, so a new message holds no status bytes and writes nothing for field 2.
    /// </summary>
    private pb::ByteString prizeStatus_ = pb::ByteString.Empty;
    /// <summary>领奖状态</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString PrizeStatus {
      get { return prizeStatus_; }
      set {
        // Throws on null, which keeps the Length checks below safe from null; to clear the status,
        // assign ByteString.Empty.
        prizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (PrizeStatus.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(PrizeStatus);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (PrizeStatus.Length != 0) {
        // ComputeBytesSize covers the length prefix and the bytes: 3 status bytes cost 1 + 3, and
        // with the 1-byte tag the field takes 5.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(PrizeStatus);
      }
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
            Id = input.ReadInt32();
            break;
          }
          case 18: {
            PrizeStatus = input.ReadBytes();
            break;
          }
        }
      }
    }
  }

}
