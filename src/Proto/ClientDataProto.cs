/*
 * Wraps one opaque byte string and encodes it in the protobuf wire format as field 1 under tag 10.
 * The class never looks inside the bytes. Whatever was stored is written back unchanged, and an
 * empty value produces an empty message.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// The client's saved data as the server keeps it: a serialized ClientsimpleProto.
  /// </summary>
  public sealed class ClientDataProto : ProtoMessage<ClientDataProto>, pb::IMessage<ClientDataProto> {
    private static readonly pb::MessageParser<ClientDataProto> _parser = new pb::MessageParser<ClientDataProto>(() => new ClientDataProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ClientDataProto> Parser { get { return _parser; } }

    public const int DataFieldNumber = 1;
    /// <summary>
    /// Never null: it starts empty, and assigning null throws through CheckNotNull.
    /// </summary>
    private pb::ByteString data_ = pb::ByteString.Empty;
    /// <summary>客户端数据</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Data {
      get { return data_; }
      set {
        data_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Empty data is not written, so the whole message then encodes to zero bytes.
      if (Data.Length != 0) {
        output.WriteRawTag(10);
        output.WriteBytes(Data);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Data.Length != 0) {
        // One tag byte plus ComputeBytesSize, which adds a varint length and the bytes themselves,
        // e.g. 200 bytes give 1 + 2 + 200 = 203.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Data);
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
          case 10: {
            // A repeated tag 10 replaces the earlier bytes, so the last one read is kept.
            Data = input.ReadBytes();
            break;
          }
        }
      }
    }
  }

}
