/*
 * Protobuf message with three scalar fields: WriteTo and CalculateSize skip fields holding zero,
 * and MergeFrom reads tags until the input ends, overwriting fields it recognises and skipping the
 * rest.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One advert: id, times watched today and the last watch time in milliseconds.
  /// </summary>
  public sealed class AdvertisementInfoProto : ProtoMessage<AdvertisementInfoProto>, pb::IMessage<AdvertisementInfoProto> {
    /// <summary>
    /// Parsing creates a fresh instance through this factory and merges the input into it.
    /// </summary>
    private static readonly pb::MessageParser<AdvertisementInfoProto> _parser = new pb::MessageParser<AdvertisementInfoProto>(() => new AdvertisementInfoProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AdvertisementInfoProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>广告ID</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int UseCountFieldNumber = 2;
    private int useCount_;
    /// <summary>已使用次数</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int UseCount {
      get { return useCount_; }
      set {
        useCount_ = value;
      }
    }

    public const int TimeFieldNumber = 3;
    private long time_;
    /// <summary>上次观看时间</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        // A tag is the field number shifted left three bits plus the wire type: 8 is field 1 as a
        // varint (1 << 3 | 0); 16 and 24 are fields 2 and 3. Renumbering a field means changing
        // this tag, the size code and the MergeFrom case together.
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (UseCount != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(UseCount);
      }
      if (Time != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(Time);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // One byte of tag plus the varint: Id 300 takes 1 + 2 = 3 bytes, and a negative int32
        // takes 1 + 10.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (UseCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(UseCount);
      }
      if (Time != 0L) {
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
            // Unknown tags are skipped, so fields added on the other side do not break parsing.
            input.SkipLastField();
            break;
          case 8: {
            // A field repeated in the input is overwritten, so the last value wins.
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            UseCount = input.ReadInt32();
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
