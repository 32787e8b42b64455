/*
 * Holds a nested ChatHeroProfileProto sender, byte-string content and a 64-bit time, and encodes
 * them in the protobuf wire format. The sender is written as one length-prefixed nested record, so
 * its size includes the whole profile. The time is a signed varint, which takes more bytes as the
 * value grows. Unset values (a null sender, empty content, a zero time) are left out, and
 * MergeFrom merges into an existing sender rather than replacing it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One stored guild chat message: who said it, what and when.
  /// </summary>
  public sealed class ChatInfoRecordProto : ProtoMessage<ChatInfoRecordProto>, pb::IMessage<ChatInfoRecordProto> {
    private static readonly pb::MessageParser<ChatInfoRecordProto> _parser = new pb::MessageParser<ChatInfoRecordProto>(() => new ChatInfoRecordProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChatInfoRecordProto> Parser { get { return _parser; } }

    public const int SenderFieldNumber = 1;
    /// <summary>
    /// Each record carries a full profile, and null means the sender is absent.
    /// </summary>
    private ChatHeroProfileProto sender_;
    /// <summary>发言人</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChatHeroProfileProto Sender {
      get { return sender_; }
      set {
        sender_ = value;
      }
    }

    public const int ContentFieldNumber = 2;
    private pb::ByteString content_ = pb::ByteString.Empty;
    /// <summary>内容</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Content {
      get { return content_; }
      set {
        content_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TimeFieldNumber = 3;
    /// <summary>
    /// Zero is the default and is never written, and the code enforces no unit or range.
    /// </summary>
    private long time_;
    /// <summary>时间</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (sender_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Sender);
      }
      if (Content.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(Content);
      }
      // Compared with 0L because Time is a long; any non-zero value, negatives included, is
      // written.
      if (Time != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Time);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (sender_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Sender);
      }
      if (Content.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Content);
      }
      if (Time != 0L) {
        // E.g. Time 1,000,000 needs 20 bits, which is three 7-bit varint groups, so the field
        // costs 1 + 3 = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Time);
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
            // The sender is created only when a record arrives, and a second sender record merges
            // into the first.
            if (sender_ == null) {
              sender_ = new ChatHeroProfileProto();
            }
            input.ReadMessage(sender_);
            break;
          }
          case 18: {
            Content = input.ReadBytes();
            break;
          }
          case 24: {
            Time = input.ReadInt64();
            break;
          }
        }
      }
    }
  }

}
