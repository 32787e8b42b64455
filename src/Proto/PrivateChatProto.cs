/*
 * Pairs a nested ChatHeroProfileProto with an ordered list of PrivateChatMsgProto messages, and
 * encodes both in the protobuf wire format. The profile goes under tag 10, and each message gets
 * its own tag-18 record. So the list is written and read back one entry at a time, in order.
 * Reading merges a repeated profile into the existing one and appends every message, so reading
 * two encodings into one instance joins their message lists.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// The private chat with one partner: their profile and the messages.
  /// </summary>
  public sealed class PrivateChatProto : ProtoMessage<PrivateChatProto>, pb::IMessage<PrivateChatProto> {
    private static readonly pb::MessageParser<PrivateChatProto> _parser = new pb::MessageParser<PrivateChatProto>(() => new PrivateChatProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PrivateChatProto> Parser { get { return _parser; } }

    public const int TargetHeroProfileFieldNumber = 1;
    /// <summary>
    /// Null means no partner profile, and WriteTo then leaves out tag 10.
    /// </summary>
    private ChatHeroProfileProto targetHeroProfile_;
    /// <summary>对方信息</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChatHeroProfileProto TargetHeroProfile {
      get { return targetHeroProfile_; }
      set {
        targetHeroProfile_ = value;
      }
    }

    public const int MsgFieldNumber = 2;
    private static readonly pb::FieldCodec<PrivateChatMsgProto> _repeated_msg_codec
        = pb::FieldCodec.ForMessage(18, PrivateChatMsgProto.Parser);
    /// <summary>
    /// Readonly with no setter, so messages are added or removed in place.
    /// </summary>
    private readonly pbc::RepeatedField<PrivateChatMsgProto> msg_ = new pbc::RepeatedField<PrivateChatMsgProto>();
    /// <summary>消息</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<PrivateChatMsgProto> Msg {
      get { return msg_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (targetHeroProfile_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(TargetHeroProfile);
      }
      // Written after the profile, but MergeFrom dispatches on each tag, so it reads the fields in
      // either order.
      msg_.WriteTo(output, _repeated_msg_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (targetHeroProfile_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetHeroProfile);
      }
      // Sums each message's size plus its tag and length prefix, and is zero for an empty list.
      size += msg_.CalculateSize(_repeated_msg_codec);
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
            // The profile is created only when a record arrives, and a second profile record
            // merges into the first.
            if (targetHeroProfile_ == null) {
              targetHeroProfile_ = new ChatHeroProfileProto();
            }
            input.ReadMessage(targetHeroProfile_);
            break;
          }
          case 18: {
            // Appends, so messages already in the list stay ahead of the ones read here.
            msg_.AddEntriesFrom(input, _repeated_msg_codec);
            break;
          }
        }
      }
    }
  }

}
