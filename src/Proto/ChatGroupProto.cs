/*
 * Holds a nested ChatGroupIDProto, a byte-string name and a list of ChatHeroProfileProto members,
 * and encodes them in the protobuf wire format. All three are length-delimited, under tags 10, 18
 * and 26. The nested id is optional: null means absent and is skipped on write, and on read it is
 * created when needed and merged into. Members are appended in the order they arrive.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// A group chat: its id, name and members.
  /// </summary>
  public sealed class ChatGroupProto : ProtoMessage<ChatGroupProto>, pb::IMessage<ChatGroupProto> {
    private static readonly pb::MessageParser<ChatGroupProto> _parser = new pb::MessageParser<ChatGroupProto>(() => new ChatGroupProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChatGroupProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    /// <summary>
    /// The setter does no null check, and null is the "not set" state that WriteTo and
    /// CalculateSize test for.
    /// </summary>
    private ChatGroupIDProto id_;
    /// <summary>群ID</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ChatGroupIDProto Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int NameFieldNumber = 2;
    private pb::ByteString name_ = pb::ByteString.Empty;
    /// <summary>群名</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int MemberFieldNumber = 3;
    private static readonly pb::FieldCodec<ChatHeroProfileProto> _repeated_member_codec
        = pb::FieldCodec.ForMessage(26, ChatHeroProfileProto.Parser);
    private readonly pbc::RepeatedField<ChatHeroProfileProto> member_ = new pbc::RepeatedField<ChatHeroProfileProto>();
    /// <summary>成员</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<ChatHeroProfileProto> Member {
      get { return member_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tests the reference, not its contents, so a present but empty id still writes tag 10 with
      // a zero length.
      if (id_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Id);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(Name);
      }
      member_.WriteTo(output, _repeated_member_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (id_ != null) {
        // ComputeMessageSize counts the nested message's encoded size plus its length prefix.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Id);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Name);
      }
      size += member_.CalculateSize(_repeated_member_codec);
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
            // If id_ already exists, a second tag-10 record merges into it field by field instead
            // of replacing it.
            if (id_ == null) {
              id_ = new ChatGroupIDProto();
            }
            input.ReadMessage(id_);
            break;
          }
          case 18: {
            Name = input.ReadBytes();
            break;
          }
          case 26: {
            // Members are only appended; nothing checks for duplicates.
            member_.AddEntriesFrom(input, _repeated_member_codec);
            break;
          }
        }
      }
    }
  }

}
