/*
 * Defines two protobuf message types that serialize themselves by hand: LimitPrizeProto holds a
 * list of LimitPrizeSignInProto entries, and each entry carries three int32 values and one bool.
 * On write, the outer list's codec asks each entry for CalculateSize to build its length prefix
 * and then calls that entry's WriteTo. On read, each type's static Parser runs the same path in
 * reverse. Each WriteTo and CalculateSize pair must agree byte for byte, and a field holding its
 * default value (zero or false) is left off the wire.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  // LimitPrizeProto
  public sealed class LimitPrizeProto : ProtoMessage<LimitPrizeProto>, pb::IMessage<LimitPrizeProto>
  {
    /// <summary>
    /// Shared by all callers and by the outer message's codec; its factory builds an empty
    /// instance, which MergeFrom then fills.
    /// </summary>
    private static readonly pb::MessageParser<LimitPrizeProto> _parser = new pb::MessageParser<LimitPrizeProto>(() => new LimitPrizeProto());
    private readonly pbc::RepeatedField<global::Proto.LimitPrizeSignInProto> signIns_ = new pbc::RepeatedField<global::Proto.LimitPrizeSignInProto>();

    public LimitPrizeProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LimitPrizeProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "sign_ins" field.</summary>
    public const int SignInsFieldNumber = 1;
    /// <summary>
    /// Tag 10 is (field 1 &lt;&lt; 3) | wire type 2, so each entry is written as its own
    /// length-delimited record under field 1; case 10 in MergeFrom must stay equal to this value.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.LimitPrizeSignInProto> _repeated_signIns_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.LimitPrizeSignInProto.Parser);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.LimitPrizeSignInProto> SignIns {
      get { return signIns_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing, so an empty message serializes to zero bytes.
      signIns_.WriteTo(output, _repeated_signIns_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Counts the tag, length prefix and body of every entry; this must match what WriteTo emits,
      // or any enclosing length prefix would be wrong.
      size += signIns_.CalculateSize(_repeated_signIns_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag yields 0 at the end of the input, or at the end of a length-limited nested record,
      // which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags, including field 1 sent with a different wire type, are skipped and
            // dropped, not kept.
            input.SkipLastField();
            break;
          case 10: {
            // Appends rather than replaces, so merging two payloads concatenates their lists.
            signIns_.AddEntriesFrom(input, _repeated_signIns_codec);
            break;
          }
        }
      }
    }

  }

  // LimitPrizeSignInProto
  public sealed class LimitPrizeSignInProto : ProtoMessage<LimitPrizeSignInProto>, pb::IMessage<LimitPrizeSignInProto>
  {
    private static readonly pb::MessageParser<LimitPrizeSignInProto> _parser = new pb::MessageParser<LimitPrizeSignInProto>(() => new LimitPrizeSignInProto());
    private int id_;
    private int signIngroup_;
    private int signInDay_;
    private bool todaySignInStatus_;

    public LimitPrizeSignInProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<LimitPrizeSignInProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "signIngroup" field.</summary>
    public const int SignIngroupFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SignIngroup {
      get { return signIngroup_; }
      set {
        signIngroup_ = value;
      }
    }

    /// <summary>Field number for the "signInDay" field.</summary>
    public const int SignInDayFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SignInDay {
      get { return signInDay_; }
      set {
        signInDay_ = value;
      }
    }

    /// <summary>Field number for the "todaySignInStatus" field.</summary>
    public const int TodaySignInStatusFieldNumber = 4;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool TodaySignInStatus {
      get { return todaySignInStatus_; }
      set {
        todaySignInStatus_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A zero value is omitted, so a reader cannot tell a sent 0 from an absent field; tag 8 is
      // field 1 with varint wire type.
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (SignIngroup != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(SignIngroup);
      }
      if (SignInDay != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(SignInDay);
      }
      // Tag 32 is field 4 with varint wire type; only true is written, as the single byte 1.
      if (TodaySignInStatus != false) {
        output.WriteRawTag(32);
        output.WriteBool(TodaySignInStatus);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // One tag byte suffices for field numbers below 16; for example, Id = 300 gives 1 + 2 = 3
        // bytes, while a negative Id costs 1 + 10 because int32 is sign-extended to a 64-bit
        // varint.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (SignIngroup != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SignIngroup);
      }
      if (SignInDay != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SignInDay);
      }
      if (TodaySignInStatus != false) {
        // One tag byte plus one byte for the encoded true.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // A later copy of the same tag overwrites the earlier value, so the last occurrence wins.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            SignIngroup = input.ReadInt32();
            break;
          }
          case 24: {
            SignInDay = input.ReadInt32();
            break;
          }
          case 32: {
            TodaySignInStatus = input.ReadBool();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
