/*
 * Carries two byte blobs, four integers and a boolean, written in field-number order with default
 * values left off the wire. WriteTo emits exactly what CalculateSize counts, so their presence
 * tests must stay in step. MergeFrom assigns each known field as its tag arrives and skips the
 * rest, so if a scalar tag repeats, the last value wins.
 */
using pb = global::Google.Protobuf;

namespace Proto {

  #region Messages

  /// <summary>
  ///数据
  /// </summary>
  public sealed class BoonProto : ProtoMessage<BoonProto>, pb::IMessage<BoonProto> {
    public const int LevelsFieldNumber = 1;
    private pb::ByteString levels_ = pb::ByteString.Empty;
    /// <summary>
    ///永久福利领取记录
    /// </summary>
    public pb::ByteString Levels {
      get { return levels_; }
      set {
        // Assigning null throws instead of storing it. The empty ByteString is the absent value,
        // and WriteTo omits it.
        levels_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int OnlineDurationFieldNumber = 2;
    private int onlineDuration_;
    /// <summary>
    ///今日在线总时长
    /// </summary>
    public int OnlineDuration {
      get { return onlineDuration_; }
      set {
        onlineDuration_ = value;
      }
    }

    public const int OnlinesFieldNumber = 3;
    private pb::ByteString onlines_ = pb::ByteString.Empty;
    /// <summary>
    ///领取在线奖励记录
    /// </summary>
    public pb::ByteString Onlines {
      get { return onlines_; }
      set {
        onlines_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LoopFieldNumber = 4;
    private int loop_;
    public int Loop {
      get { return loop_; }
      set {
        loop_ = value;
      }
    }

    public const int GroupFieldNumber = 5;
    private int group_;
    public int Group {
      get { return group_; }
      set {
        group_ = value;
      }
    }

    public const int SigninDayFieldNumber = 6;
    private int signinDay_;
    /// <summary>
    ///天数领取记录
    /// </summary>
    public int SigninDay {
      get { return signinDay_; }
      set {
        signinDay_ = value;
      }
    }

    public const int TodaySignStatusFieldNumber = 7;
    private bool todaySignStatus_;
    /// <summary>
    ///今日签到状态
    /// </summary>
    public bool TodaySignStatus {
      get { return todaySignStatus_; }
      set {
        todaySignStatus_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<BoonProto> Parser { get { return _parser; } }

    private static readonly pb::MessageParser<BoonProto> _parser = new pb::MessageParser<BoonProto>(() => new BoonProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1, length-delimited (1 << 3 | 2). WriteBytes follows it with a varint
      // length and then the raw bytes.
      if (Levels.Length != 0) {
        output.WriteRawTag(10);
        output.WriteBytes(Levels);
      }
      // Tags 16, 32, 40, 48 and 56 are the field number shifted left three bits with wire type 0
      // (varint). Tag 26 is field 3 with wire type 2.
      if (OnlineDuration != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(OnlineDuration);
      }
      if (Onlines.Length != 0) {
        output.WriteRawTag(26);
        output.WriteBytes(Onlines);
      }
      if (Loop != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Loop);
      }
      if (Group != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Group);
      }
      if (SigninDay != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(SigninDay);
      }
      if (TodaySignStatus != false) {
        output.WriteRawTag(56);
        output.WriteBool(TodaySignStatus);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Levels.Length != 0) {
        // The leading 1 is the tag byte, which stays one byte for field numbers up to 15.
        // ComputeBytesSize adds the length prefix to the data, so a 3-byte blob counts 1 + 1 + 3 =
        // 5.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Levels);
      }
      if (OnlineDuration != 0) {
        // A negative int32 is sign-extended to 64 bits on the wire, so ComputeInt32Size returns 10
        // for it and the field costs 11 bytes. The value 300 takes 2 varint bytes, giving 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(OnlineDuration);
      }
      if (Onlines.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Onlines);
      }
      if (Loop != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Loop);
      }
      if (Group != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Group);
      }
      if (SigninDay != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SigninDay);
      }
      if (TodaySignStatus != false) {
        // A true bool is one tag byte plus one varint byte. False is never written and adds
        // nothing.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        // Unknown tags, and known field numbers arriving with an unexpected wire type, are stepped
        // over and not stored here.
        default:
          input.SkipLastField();
          break;
        case 10: {
          // A later tag-10 record replaces the blob rather than appending to it.
          Levels = input.ReadBytes();
          break;
        }
        case 16: {
          OnlineDuration = input.ReadInt32();
          break;
        }
        case 26: {
          Onlines = input.ReadBytes();
          break;
        }
        case 32: {
          Loop = input.ReadInt32();
          break;
        }
        case 40: {
          Group = input.ReadInt32();
          break;
        }
        case 48: {
          SigninDay = input.ReadInt32();
          break;
        }
        case 56: {
          TodaySignStatus = input.ReadBool();
          break;
        }
      }
      }
    }

  }

  #endregion

}
