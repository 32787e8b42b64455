/*
 * Encodes a call promise as two varint int32 fields, a quality and a count, each left out when
 * zero. WriteTo and CalculateSize test the same conditions, which keeps the computed size equal to
 * the bytes written. A change to one of them must be made in both.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// A call's promise: within MinCount calls a hero of Quality is certain.
  /// </summary>
  public sealed class CallPromiseProto : ProtoMessage<CallPromiseProto>, pb::IMessage<CallPromiseProto> {
    private static readonly pb::MessageParser<CallPromiseProto> _parser = new pb::MessageParser<CallPromiseProto>(() => new CallPromiseProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CallPromiseProto> Parser { get { return _parser; } }

    public const int QualityFieldNumber = 1;
    private int quality_;
    /// <summary>品质</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Quality {
      get { return quality_; }
      set {
        quality_ = value;
      }
    }

    public const int MinCountFieldNumber = 2;
    private int minCount_;
    /// <summary>次数</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MinCount {
      get { return minCount_; }
      set {
        minCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Quality != 0) {
        output.WriteRawTag(8);
        // Written as a plain int32 varint, so a negative Quality would take ten bytes.
        output.WriteInt32(Quality);
      }
      if (MinCount != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(MinCount);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Quality != 0) {
        // Must mirror WriteTo: Quality 5 and MinCount 10 each take 1 tag byte and 1 value byte, 4
        // bytes in all.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Quality);
      }
      if (MinCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MinCount);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any other tag is skipped rather than treated as an error. That includes field 1
            // arriving with another wire type, such as tag 10.
            input.SkipLastField();
            break;
          case 8: {
            // Tag 8 is field 1 as a varint; a repeated occurrence overwrites the earlier value.
            Quality = input.ReadInt32();
            break;
          }
          case 16: {
            MinCount = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

}
