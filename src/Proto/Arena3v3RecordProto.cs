/*
 * Protobuf message with six scalar fields, one bool and five integers; as in proto3, a field
 * holding its default (false or 0) is neither counted nor written, so after a round trip it looks
 * the same as an absent one.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// One 3v3 arena fight record: the result and the section and win points before and after.
  /// </summary>
  public sealed class Arena3v3RecordProto : ProtoMessage<Arena3v3RecordProto>, pb::IMessage<Arena3v3RecordProto> {
    /// <summary>
    /// Shared parser; each parse builds a new instance from this factory.
    /// </summary>
    private static readonly pb::MessageParser<Arena3v3RecordProto> _parser = new pb::MessageParser<Arena3v3RecordProto>(() => new Arena3v3RecordProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Arena3v3RecordProto> Parser { get { return _parser; } }

    public const int IsWinFieldNumber = 1;
    private bool isWin_;
    /// <summary>是否胜利</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsWin {
      get { return isWin_; }
      set {
        isWin_ = value;
      }
    }

    public const int OldSectionIdFieldNumber = 2;
    private int oldSectionId_;
    /// <summary>原段位</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int OldSectionId {
      get { return oldSectionId_; }
      set {
        oldSectionId_ = value;
      }
    }

    public const int SectionIdFieldNumber = 3;
    private int sectionId_;
    /// <summary>段位</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SectionId {
      get { return sectionId_; }
      set {
        sectionId_ = value;
      }
    }

    public const int OldWinPointFieldNumber = 4;
    private int oldWinPoint_;
    /// <summary>原胜点</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int OldWinPoint {
      get { return oldWinPoint_; }
      set {
        oldWinPoint_ = value;
      }
    }

    public const int WinPointFieldNumber = 5;
    private int winPoint_;
    /// <summary>胜点</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WinPoint {
      get { return winPoint_; }
      set {
        winPoint_ = value;
      }
    }

    public const int TimeFieldNumber = 6;
    private long time_;
    /// <summary>时间</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long Time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (IsWin != false) {
        // Tags run 8, 16 … 48 for fields 1 to 6: the field number shifted left three bits plus
        // wire type 0 for varint. Each tag must match its FieldNumber constant and its MergeFrom
        // case.
        output.WriteRawTag(8);
        output.WriteBool(IsWin);
      }
      if (OldSectionId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(OldSectionId);
      }
      if (SectionId != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(SectionId);
      }
      if (OldWinPoint != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(OldWinPoint);
      }
      if (WinPoint != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(WinPoint);
      }
      if (Time != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(Time);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (IsWin != false) {
        // A bool is one tag byte plus one varint byte for true.
        size += 1 + 1;
      }
      if (OldSectionId != 0) {
        // Tag byte plus varint: values 0 to 127 take one byte, 128 to 16383 two, negatives ten, so
        // OldSectionId 200 costs 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(OldSectionId);
      }
      if (SectionId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SectionId);
      }
      if (OldWinPoint != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(OldWinPoint);
      }
      if (WinPoint != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WinPoint);
      }
      if (Time != 0L) {
        // A varint carries seven bits per byte, so a Time below 2^42 takes at most six bytes after
        // the tag.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(Time);
      }
      // Must agree with WriteTo's conditions, since it gives the length prefix when this message
      // is nested inside another.
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed are skipped whole, so extra fields sent by the other side are
            // ignored.
            input.SkipLastField();
            break;
          case 8: {
            // Fields may arrive in any order and a field seen twice keeps its last value; ReadBool
            // treats any non-zero varint as true.
            IsWin = input.ReadBool();
            break;
          }
          case 16: {
            OldSectionId = input.ReadInt32();
            break;
          }
          case 24: {
            SectionId = input.ReadInt32();
            break;
          }
          case 32: {
            OldWinPoint = input.ReadInt32();
            break;
          }
          case 40: {
            WinPoint = input.ReadInt32();
            break;
          }
          case 48: {
            Time = input.ReadInt64();
            break;
          }
        }
      }
    }
  }

}
