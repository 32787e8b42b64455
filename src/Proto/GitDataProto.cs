/*
 * Holds a single purchase count for one gift pack and encodes it as protobuf field 1;
 * FreeGiftDatasProto keeps a list of these.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  /// <summary>
  ///单个礼包数据
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class GitDataProto : ProtoMessage<GitDataProto>, pb::IMessage<GitDataProto> {
    private static readonly pb::MessageParser<GitDataProto> _parser = new pb::MessageParser<GitDataProto>(() => new GitDataProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GitDataProto> Parser { get { return _parser; } }

    public GitDataProto() {
    }

    /// <summary>字段号</summary>
    public const int PrizeCountFieldNumber = 1;
    /// <summary>
    /// Stored as a 32-bit varint; a count of 0 is not written, so such an entry encodes to zero
    /// bytes.
    /// </summary>
    private int prizeCount_;
    /// <summary>
    ///记录礼包购买次数
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PrizeCount {
      get { return prizeCount_; }
      set {
        prizeCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // PrizeCount = 1 writes 08 01, two bytes.
      if (PrizeCount != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(PrizeCount);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (PrizeCount != 0) {
        // A negative count is sign-extended to ten varint bytes, giving 1 + 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PrizeCount);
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
            // A repeated tag 8 overwrites the earlier value, so the last one read wins.
            PrizeCount = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
