/*
 * Wraps a list of GitDataProto entries as repeated field 1 and reads and writes it in protobuf
 * wire format. WriteTo and CalculateSize both go through the same codec, so the computed size
 * matches the bytes written. MergeFrom appends each entry it reads.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  /// <summary>
  /// 季节礼包相关
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class FreeGiftDatasProto : ProtoMessage<FreeGiftDatasProto>, pb::IMessage<FreeGiftDatasProto> {
    private static readonly pb::MessageParser<FreeGiftDatasProto> _parser = new pb::MessageParser<FreeGiftDatasProto>(() => new FreeGiftDatasProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FreeGiftDatasProto> Parser { get { return _parser; } }

    public FreeGiftDatasProto() {
    }

    /// <summary>字段号</summary>
    public const int PrizeFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1, length-delimited; message lists are not packed, so every entry carries
    /// its own tag and length prefix.
    /// </summary>
    private static readonly pb::FieldCodec<GitDataProto> _repeated_prize_codec = pb::FieldCodec.ForMessage(10, GitDataProto.Parser);
    private readonly pbc::RepeatedField<GitDataProto> prize_ = new pbc::RepeatedField<GitDataProto>();
    /// <summary>
    ///礼包相关
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<GitDataProto> Prize {
      get { return prize_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      prize_.WriteTo(output, _repeated_prize_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // An empty list adds 0, so a message with no entries encodes to zero bytes.
      size += prize_.CalculateSize(_repeated_prize_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Fields this class does not recognize are discarded.
            input.SkipLastField();
            break;
          case 10: {
            // Appends, so calling MergeFrom twice on one instance doubles the entries instead of
            // replacing them.
            prize_.AddEntriesFrom(input, _repeated_prize_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
