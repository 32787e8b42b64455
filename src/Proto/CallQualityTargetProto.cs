using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// A call's quality target. No field of it is read by the client, so it holds none and
  /// skips whatever the server sends in it.
  /// </summary>
  public sealed class CallQualityTargetProto : ProtoMessage<CallQualityTargetProto>, pb::IMessage<CallQualityTargetProto> {
    private static readonly pb::MessageParser<CallQualityTargetProto> _parser = new pb::MessageParser<CallQualityTargetProto>(() => new CallQualityTargetProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CallQualityTargetProto> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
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
        }
      }
    }
  }

}
