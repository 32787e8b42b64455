/*
 * Defines LivenessDataProto, which pairs a list of LivenessProgressProto entries with one opaque
 * byte string. Each progress entry is framed as a length-delimited record by its codec, while the
 * byte string is written directly under its own tag. Both are left out when empty.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  // LivenessDataProto
  public sealed class LivenessDataProto : ProtoMessage<LivenessDataProto>, pb::IMessage<LivenessDataProto>
  {
    private static readonly pb::MessageParser<LivenessDataProto> _parser = new pb::MessageParser<LivenessDataProto>(() => new LivenessDataProto());
    private readonly pbc::RepeatedField<global::Proto.LivenessProgressProto> progresses_ = new pbc::RepeatedField<global::Proto.LivenessProgressProto>();
    /// <summary>
    /// Starts as ByteString.Empty rather than null, so the Length checks in WriteTo and
    /// CalculateSize never meet a null.
    /// </summary>
    private pb::ByteString prizeStatus_ = pb::ByteString.Empty;

    public LivenessDataProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LivenessDataProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "progresses" field.</summary>
    public const int ProgressesFieldNumber = 1;
    private static readonly pb::FieldCodec<global::Proto.LivenessProgressProto> _repeated_progresses_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.LivenessProgressProto.Parser);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.LivenessProgressProto> Progresses {
      get { return progresses_; }
    }

    /// <summary>Field number for the "prizeStatus" field.</summary>
    public const int PrizeStatusFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString PrizeStatus {
      get { return prizeStatus_; }
      set {
        // Assigning null throws ArgumentNullException, which keeps the field non-null.
        prizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      progresses_.WriteTo(output, _repeated_progresses_codec);
      // Tag 18 is field 2 with wire type 2; an empty string is skipped, so empty and absent read
      // back the same.
      if (PrizeStatus.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(PrizeStatus);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += progresses_.CalculateSize(_repeated_progresses_codec);
      if (PrizeStatus.Length != 0) {
        // ComputeBytesSize counts the length prefix plus the bytes; for example, 3 bytes of data
        // give 1 + 1 + 3 = 5.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(PrizeStatus);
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
            progresses_.AddEntriesFrom(input, _repeated_progresses_codec);
            break;
          }
          case 18: {
            // Replaces rather than appends: a second tag 18 overwrites the earlier bytes.
            PrizeStatus = input.ReadBytes();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
