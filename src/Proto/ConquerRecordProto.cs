/*
 * Holds one conquest entry, a nested hero profile as the target (field 1), a win flag (field 2)
 * and an int64 time (field 3), and converts it to and from protobuf bytes. Defaults (null target,
 * false, zero) are not written, and CalculateSize mirrors WriteTo term for term.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

public sealed class ConquerRecordProto : ProtoMessage<ConquerRecordProto>, pb::IMessage<ConquerRecordProto>
{
  private static readonly pb::MessageParser<ConquerRecordProto> _parser = new pb::MessageParser<ConquerRecordProto>(() => new ConquerRecordProto());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public static pb::MessageParser<ConquerRecordProto> Parser { get { return _parser; } }

  public ConquerRecordProto() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public HeroProfileProto Target {
    get {return target_;}
    set {
      target_ = value;
    }
  }

  /// <summary>Field number for the "target" field.</summary>
  public const int TargetFieldNumber = 1;
  private HeroProfileProto target_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool IsWin {
    get {return isWin_;}
    set {
      isWin_ = value;
    }
  }

  /// <summary>Field number for the "isWin" field.</summary>
  public const int IsWinFieldNumber = 2;
  private bool isWin_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public long Time {
    get {return time_;}
    set {
      time_ = value;
    }
  }

  /// <summary>Field number for the "time" field.</summary>
  public const int TimeFieldNumber = 3;
  private long time_;

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (target_ != null) {
      output.WriteRawTag(10);
      output.WriteMessage(Target);
    }
    if (IsWin != false) {
      output.WriteRawTag(16);
      output.WriteBool(IsWin);
    }
    // Tag 24 is field 3 as a varint. For example, Time = 1 takes 1 + 1 = 2 bytes, while any
    // negative Time takes 1 + 10.
    if (Time != 0L) {
      output.WriteRawTag(24);
      output.WriteInt64(Time);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (target_ != null) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Target);
    }
    if (IsWin != false) {
      size += 1 + 1;
    }
    if (Time != 0L) {
      size += 1 + pb::CodedOutputStream.ComputeInt64Size(Time);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // Reading stops when ReadTag yields 0, at the end of the input or of the enclosing message's
    // length limit. Field values that are absent from the input keep what they held before.
    while ((tag = input.ReadTag()) != 0) {
    switch(tag) {
        // Unrecognized tags are skipped and not stored by this method.
        default:
          input.SkipLastField();
          break;
        case 10: {
          // A second target entry merges into the existing profile rather than replacing it.
          if (target_ == null) {
            target_ = new HeroProfileProto();
          }
          input.ReadMessage(target_);
          break;
        }
        case 16: {
          IsWin = input.ReadBool();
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

#endregion
