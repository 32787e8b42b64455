/*
 * Wraps one repeated list of PrivateChatProto entries and converts it to and from the protobuf
 * wire format. Each entry is written as its own length-prefixed record under tag 10. Reading
 * appends one entry per record, so the list comes back in the order it was written.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// Stored private chats, one entry per partner.
  /// </summary>
  public sealed class ChatDataProto : ProtoMessage<ChatDataProto>, pb::IMessage<ChatDataProto> {
    private static readonly pb::MessageParser<ChatDataProto> _parser = new pb::MessageParser<ChatDataProto>(() => new ChatDataProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChatDataProto> Parser { get { return _parser; } }

    public const int PrivateChatFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2, so each nested message is preceded by its own size.
    /// </summary>
    private static readonly pb::FieldCodec<PrivateChatProto> _repeated_privateChat_codec
        = pb::FieldCodec.ForMessage(10, PrivateChatProto.Parser);
    /// <summary>
    /// Never null and has no setter, so callers add to or clear the list directly.
    /// </summary>
    private readonly pbc::RepeatedField<PrivateChatProto> privateChat_ = new pbc::RepeatedField<PrivateChatProto>();
    /// <summary>私聊</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<PrivateChatProto> PrivateChat {
      get { return privateChat_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      privateChat_.WriteTo(output, _repeated_privateChat_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // An empty list adds nothing, so a message with no chats serializes to zero bytes.
      size += privateChat_.CalculateSize(_repeated_privateChat_codec);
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
            // Appends rather than replaces, so merging two encodings joins their lists.
            privateChat_.AddEntriesFrom(input, _repeated_privateChat_codec);
            break;
          }
        }
      }
    }
  }

}
