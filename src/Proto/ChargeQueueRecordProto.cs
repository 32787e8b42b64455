/*
 * Holds a byte string and a list of 32-bit integers, and converts them to and from the protobuf
 * wire format. WriteTo and CalculateSize have to test the same conditions in the same order,
 * because the library sizes its output buffer from CalculateSize before WriteTo fills it.
 * MergeFrom reads tags until the input ends. It replaces the byte string and appends to the list.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One continuous-charge tier: the taken days as a bit set and the amount charged per day.
  /// </summary>
  public sealed class ChargeQueueRecordProto : ProtoMessage<ChargeQueueRecordProto>, pb::IMessage<ChargeQueueRecordProto> {
    /// <summary>
    /// Each parse builds a fresh instance and fills it through MergeFrom, so every field starts
    /// from its default.
    /// </summary>
    private static readonly pb::MessageParser<ChargeQueueRecordProto> _parser = new pb::MessageParser<ChargeQueueRecordProto>(() => new ChargeQueueRecordProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChargeQueueRecordProto> Parser { get { return _parser; } }

    public const int PrizeStatusFieldNumber = 1;
    /// <summary>
    /// Starts as empty bytes and is never null; the setter throws if given null.
    /// </summary>
    private pb::ByteString prizeStatus_ = pb::ByteString.Empty;
    /// <summary>领奖状态</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString PrizeStatus {
      get { return prizeStatus_; }
      set {
        prizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TotalRmbFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 with wire type 2, so the list is written packed: one tag, a length, then
    /// every value as a varint.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_totalRmb_codec
        = pb::FieldCodec.ForInt32(18);
    /// <summary>
    /// Readonly, and the property has no setter, so callers change the list in place.
    /// </summary>
    private readonly pbc::RepeatedField<int> totalRmb_ = new pbc::RepeatedField<int>();
    /// <summary>每日充值</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> TotalRmb {
      get { return totalRmb_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Empty bytes are not written, so a reader cannot tell empty apart from never set.
      if (PrizeStatus.Length != 0) {
        output.WriteRawTag(10);
        output.WriteBytes(PrizeStatus);
      }
      // An empty list writes nothing at all.
      totalRmb_.WriteTo(output, _repeated_totalRmb_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (PrizeStatus.Length != 0) {
        // The 1 is the one-byte tag, and ComputeBytesSize adds the length prefix and the bytes,
        // e.g. 3 bytes give 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(PrizeStatus);
      }
      size += totalRmb_.CalculateSize(_repeated_totalRmb_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and not kept, so writing the message out again drops
            // them.
            input.SkipLastField();
            break;
          case 10: {
            PrizeStatus = input.ReadBytes();
            break;
          }
          // 18 is the packed form and 16 (field 2, wire type 0) a single unpacked value; both
          // append, so merging twice grows the list rather than replacing it.
          case 18:
          case 16: {
            totalRmb_.AddEntriesFrom(input, _repeated_totalRmb_codec);
            break;
          }
        }
      }
    }
  }

}
