/*
 * Protobuf message holding a list of AdvertisementInfoProto entries; the list is written, sized
 * and read through one shared field codec.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// Advert state: per advert its use count today and the last watch time (ms).
  /// </summary>
  public sealed class AdvertisementProto : ProtoMessage<AdvertisementProto>, pb::IMessage<AdvertisementProto> {
    private static readonly pb::MessageParser<AdvertisementProto> _parser = new pb::MessageParser<AdvertisementProto>(() => new AdvertisementProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AdvertisementProto> Parser { get { return _parser; } }

    public const int InfoFieldNumber = 1;
    private static readonly pb::FieldCodec<AdvertisementInfoProto> _repeated_info_codec
        = pb::FieldCodec.ForMessage(10, AdvertisementInfoProto.Parser);
    /// <summary>
    /// Read-only and never null; change its contents instead of replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<AdvertisementInfoProto> info_ = new pbc::RepeatedField<AdvertisementInfoProto>();
    /// <summary>广告信息</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<AdvertisementInfoProto> Info {
      get { return info_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing.
      info_.WriteTo(output, _repeated_info_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Sum of tag, length prefix and body size over all entries.
      size += info_.CalculateSize(_repeated_info_codec);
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
            // Appends, so merging into a message that already has entries adds to them rather than
            // replacing them.
            info_.AddEntriesFrom(input, _repeated_info_codec);
            break;
          }
        }
      }
    }
  }

}
