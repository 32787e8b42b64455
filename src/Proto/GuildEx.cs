/*
 * Two protobuf message classes hold their values in plain fields. For each class, WriteTo writes
 * those fields to a CodedOutputStream, CalculateSize counts their bytes, and MergeFrom reads them
 * back from a CodedInputStream in proto3 wire format. Each field's wire tag is its field number
 * shifted left by three, with the wire type in the low three bits, so all three methods must use
 * the same tag for a given field. A field holding its default (zero, false, an empty list or
 * bytes, or null) is not written, so it reads back as that default. CalculateSize must count
 * exactly the bytes WriteTo emits, because the library takes nested-message length prefixes from
 * it.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  #region Messages
  /// <summary>
  /// 公会成员
  /// </summary>
  public sealed class GuildMemberProto : ProtoMessage<GuildMemberProto>, pb::IMessage<GuildMemberProto> {
    /// <summary>
    /// Shared parser whose factory supplies a new, empty GuildMemberProto for each parse to merge
    /// into.
    /// </summary>
    private static readonly pb::MessageParser<GuildMemberProto> _parser = new pb::MessageParser<GuildMemberProto>(() => new GuildMemberProto());
    /// <summary>
    /// Tag 114 is field 14 with wire type 2, so RandomResult is written packed: one tag, one
    /// length, then the varints back to back. Tag 178 is field 22 encoded the same way.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_randomResult_codec = pb::FieldCodec.ForInt32(114);
    private static readonly pb::FieldCodec<int> _repeated_petUpgradeCost_codec = pb::FieldCodec.ForInt32(178);
    /// <summary>
    /// The repeated fields are readonly and created once. Callers change a list's contents, and
    /// MergeFrom appends to the list rather than replacing it.
    /// </summary>
    private readonly pbc::RepeatedField<int> randomResult_ = new pbc::RepeatedField<int>();
    private readonly pbc::RepeatedField<int> petUpgradeCost_ = new pbc::RepeatedField<int>();
    /// <summary>
    /// Starts as the empty ByteString instead of null, so the Length checks in WriteTo and
    /// CalculateSize need no null guard.
    /// </summary>
    private pb::ByteString trainRoomPrizeStatus_ = pb::ByteString.Empty;

    /// <summary>
    /// The FieldNumber constants are the proto field numbers. Numbers 6 to 10 are not declared
    /// here, so any such field in the input falls to SkipLastField in MergeFrom.
    /// </summary>
    public const int HeroProfileFieldNumber = 1;
    /// <summary>
    /// Null means absent: WriteTo and CalculateSize skip it, and MergeFrom creates it only when tag
    /// 10 is read.
    /// </summary>
    private HeroProfileProto heroProfile_;
    public const int PositionFieldNumber = 2;
    private int position_;
    public const int OfflineTimeFieldNumber = 3;
    private long offlineTime_;
    public const int JoiningTimeFieldNumber = 4;
    private long joiningTime_;
    public const int MoneyFieldNumber = 5;
    private int money_;
    public const int Arena3V3SectionIdFieldNumber = 11;
    private int arena3V3SectionId_;
    public const int RandomPoolTypeFieldNumber = 12;
    private int randomPoolType_;
    public const int RandomCountFieldNumber = 13;
    private int randomCount_;
    public const int RandomResultFieldNumber = 14;
    public const int RandomPrizeGotFieldNumber = 15;
    private bool randomPrizeGot_;
    public const int SignInFieldNumber = 16;
    private int signIn_;
    public const int SignInCountFieldNumber = 17;
    private int signInCount_;
    public const int ContributionCountFieldNumber = 18;
    private int contributionCount_;
    public const int ContributionIdxFieldNumber = 19;
    private int contributionIdx_;
    public const int ContributionCostFieldNumber = 20;
    private long contributionCost_;
    public const int ContributionLevelFieldNumber = 21;
    private int contributionLevel_;
    public const int PetUpgradeCostFieldNumber = 22;
    public const int TrainRoomUseTimesFieldNumber = 23;
    private int trainRoomUseTimes_;
    public const int TrainRoomPrizeStatusFieldNumber = 24;
    public const int TrainRoomDailyHurtFieldNumber = 25;
    /// <summary>
    /// The two hurt totals are nested BigIntProto messages, fields 25 and 26, handled like
    /// HeroProfile with null meaning absent.
    /// </summary>
    private BigIntProto trainRoomDailyHurt_;
    public const int TrainRoomWeeklyHurtFieldNumber = 26;
    private BigIntProto trainRoomWeeklyHurt_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GuildMemberProto> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HeroProfileProto HeroProfile {
      get { return heroProfile_; }
      set {
        heroProfile_ = value;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Position {
      get { return position_; }
      set {
        position_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long OfflineTime {
      get { return offlineTime_; }
      set {
        offlineTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long JoiningTime {
      get { return joiningTime_; }
      set {
        joiningTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Money {
      get { return money_; }
      set {
        money_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Arena3V3SectionId {
      get { return arena3V3SectionId_; }
      set {
        arena3V3SectionId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomPoolType {
      get { return randomPoolType_; }
      set {
        randomPoolType_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RandomCount {
      get { return randomCount_; }
      set {
        randomCount_ = value;
      }
    }

    /// <summary>
    /// Get-only. To replace the values, use Clear and Add on this list rather than assigning a new
    /// one.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> RandomResult {
      get { return randomResult_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool RandomPrizeGot {
      get { return randomPrizeGot_; }
      set {
        randomPrizeGot_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SignIn {
      get { return signIn_; }
      set {
        signIn_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SignInCount {
      get { return signInCount_; }
      set {
        signInCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ContributionCount {
      get { return contributionCount_; }
      set {
        contributionCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ContributionIdx {
      get { return contributionIdx_; }
      set {
        contributionIdx_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ContributionCost {
      get { return contributionCost_; }
      set {
        contributionCost_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ContributionLevel {
      get { return contributionLevel_; }
      set {
        contributionLevel_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> PetUpgradeCost {
      get { return petUpgradeCost_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TrainRoomUseTimes {
      get { return trainRoomUseTimes_; }
      set {
        trainRoomUseTimes_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString TrainRoomPrizeStatus {
      get { return trainRoomPrizeStatus_; }
      set {
        // Unlike the message-typed setters, this one rejects null through CheckNotNull, which
        // throws ArgumentNullException, so the field keeps a usable Length.
        trainRoomPrizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BigIntProto TrainRoomDailyHurt {
      get { return trainRoomDailyHurt_; }
      set {
        trainRoomDailyHurt_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BigIntProto TrainRoomWeeklyHurt {
      get { return trainRoomWeeklyHurt_; }
      set {
        trainRoomWeeklyHurt_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in ascending field-number order, and CalculateSize follows the same
      // order branch for branch. Raw tag 10 is field 1 with wire type 2, and WriteMessage then
      // writes the nested message's size before its body.
      if (heroProfile_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(HeroProfile);
      }
      // Zero is the default and is skipped. A negative Int32 is sign-extended to 64 bits and so
      // takes ten bytes as a varint.
      if (Position != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Position);
      }
      if (OfflineTime != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(OfflineTime);
      }
      if (JoiningTime != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(JoiningTime);
      }
      if (Money != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Money);
      }
      if (Arena3V3SectionId != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(Arena3V3SectionId);
      }
      if (RandomPoolType != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(RandomPoolType);
      }
      if (RandomCount != 0) {
        output.WriteRawTag(104);
        output.WriteInt32(RandomCount);
      }
      // Writes nothing for an empty list. Otherwise it writes a single packed record using the
      // codec's tag 114.
      randomResult_.WriteTo(output, _repeated_randomResult_codec);
      if (RandomPrizeGot != false) {
        output.WriteRawTag(120);
        output.WriteBool(RandomPrizeGot);
      }
      if (SignIn != 0) {
        // Field 16 gives tag 16 << 3 = 128, which needs two varint bytes: 128 (low seven bits 0
        // plus the continuation bit), then 1. Every field from 16 to 26 in this message therefore
        // uses a two-byte tag.
        output.WriteRawTag(128, 1);
        output.WriteInt32(SignIn);
      }
      if (SignInCount != 0) {
        output.WriteRawTag(136, 1);
        output.WriteInt32(SignInCount);
      }
      if (ContributionCount != 0) {
        output.WriteRawTag(144, 1);
        output.WriteInt32(ContributionCount);
      }
      if (ContributionIdx != 0) {
        output.WriteRawTag(152, 1);
        output.WriteInt32(ContributionIdx);
      }
      if (ContributionCost != 0L) {
        output.WriteRawTag(160, 1);
        output.WriteInt64(ContributionCost);
      }
      if (ContributionLevel != 0) {
        output.WriteRawTag(168, 1);
        output.WriteInt32(ContributionLevel);
      }
      // Packed write for field 22, placed between fields 21 and 23 so the output stays in
      // field-number order.
      petUpgradeCost_.WriteTo(output, _repeated_petUpgradeCost_codec);
      if (TrainRoomUseTimes != 0) {
        output.WriteRawTag(184, 1);
        output.WriteInt32(TrainRoomUseTimes);
      }
      // Tag 194 is field 24 with wire type 2. Its varint is the two bytes 194 and 1, and an empty
      // ByteString is skipped like any other default.
      if (TrainRoomPrizeStatus.Length != 0) {
        output.WriteRawTag(194, 1);
        output.WriteBytes(TrainRoomPrizeStatus);
      }
      // Tags 202 and 210 are fields 25 and 26 with wire type 2, each written as a two-byte tag
      // followed by the length-prefixed nested message.
      if (trainRoomDailyHurt_ != null) {
        output.WriteRawTag(202, 1);
        output.WriteMessage(TrainRoomDailyHurt);
      }
      if (trainRoomWeeklyHurt_ != null) {
        output.WriteRawTag(210, 1);
        output.WriteMessage(TrainRoomWeeklyHurt);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each term is the tag length plus the value's size. The tag length is 1 byte for fields 1
      // to 15 and 2 bytes for fields 16 to 26, which is why the constant switches from 1 to 2
      // partway down.
      int size = 0;
      if (heroProfile_ != null) {
        // ComputeMessageSize covers the nested message's length prefix as well as its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HeroProfile);
      }
      if (Position != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Position);
      }
      if (OfflineTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(OfflineTime);
      }
      if (JoiningTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(JoiningTime);
      }
      if (Money != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Money);
      }
      if (Arena3V3SectionId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Arena3V3SectionId);
      }
      if (RandomPoolType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomPoolType);
      }
      if (RandomCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RandomCount);
      }
      // Includes the packed tag, the length prefix and every varint, and is zero for an empty
      // list.
      size += randomResult_.CalculateSize(_repeated_randomResult_codec);
      if (RandomPrizeGot != false) {
        // A true bool costs one tag byte plus the single varint byte 1.
        size += 1 + 1;
      }
      if (SignIn != 0) {
        // Example: SignIn = 5 costs 2 tag bytes plus 1 value byte, 3 in total. SignIn = 300 costs
        // 2 plus 2, 4 in total.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(SignIn);
      }
      if (SignInCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(SignInCount);
      }
      if (ContributionCount != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ContributionCount);
      }
      if (ContributionIdx != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ContributionIdx);
      }
      if (ContributionCost != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(ContributionCost);
      }
      if (ContributionLevel != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ContributionLevel);
      }
      size += petUpgradeCost_.CalculateSize(_repeated_petUpgradeCost_codec);
      if (TrainRoomUseTimes != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(TrainRoomUseTimes);
      }
      if (TrainRoomPrizeStatus.Length != 0) {
        size += 2 + pb::CodedOutputStream.ComputeBytesSize(TrainRoomPrizeStatus);
      }
      if (trainRoomDailyHurt_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TrainRoomDailyHurt);
      }
      if (trainRoomWeeklyHurt_ != null) {
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(TrainRoomWeeklyHurt);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. A field may appear more
      // than once: a later scalar overwrites an earlier one, while list and message fields
      // accumulate.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and not stored. This includes fields 6 to 10 and a
            // known field arriving with an unexpected wire type.
            input.SkipLastField();
            break;
          case 10: {
            // The message is created only when absent, so a repeated field 1 merges into the same
            // object instead of replacing it.
            if (heroProfile_ == null) {
              heroProfile_ = new global::Proto.HeroProfileProto();
            }
            input.ReadMessage(heroProfile_);
            break;
          }
          case 16: {
            Position = input.ReadInt32();
            break;
          }
          case 24: {
            OfflineTime = input.ReadInt64();
            break;
          }
          case 32: {
            JoiningTime = input.ReadInt64();
            break;
          }
          case 40: {
            Money = input.ReadInt32();
            break;
          }
          case 88: {
            Arena3V3SectionId = input.ReadInt32();
            break;
          }
          case 96: {
            RandomPoolType = input.ReadInt32();
            break;
          }
          case 104: {
            RandomCount = input.ReadInt32();
            break;
          }
          // Both encodings of field 14 are accepted: 114 for packed and 112 for one value per tag.
          // AddEntriesFrom appends the values in either case.
          case 114:
          case 112: {
            randomResult_.AddEntriesFrom(input, _repeated_randomResult_codec);
            break;
          }
          case 120: {
            RandomPrizeGot = input.ReadBool();
            break;
          }
          // ReadTag returns the fully decoded tag, so the bytes written as 128, 1 arrive here as
          // the single value 128. The same holds for cases 136 to 210.
          case 128: {
            SignIn = input.ReadInt32();
            break;
          }
          case 136: {
            SignInCount = input.ReadInt32();
            break;
          }
          case 144: {
            ContributionCount = input.ReadInt32();
            break;
          }
          case 152: {
            ContributionIdx = input.ReadInt32();
            break;
          }
          case 160: {
            ContributionCost = input.ReadInt64();
            break;
          }
          case 168: {
            ContributionLevel = input.ReadInt32();
            break;
          }
          // Same dual acceptance as field 14: 178 is packed and 176 is one value per tag for field
          // 22.
          case 178:
          case 176: {
            petUpgradeCost_.AddEntriesFrom(input, _repeated_petUpgradeCost_codec);
            break;
          }
          case 184: {
            TrainRoomUseTimes = input.ReadInt32();
            break;
          }
          case 194: {
            // Replaces rather than appends, so the last occurrence of field 24 in the input wins.
            TrainRoomPrizeStatus = input.ReadBytes();
            break;
          }
          case 202: {
            // Field 25 and, below, field 26 follow the HeroProfile rule: the object is allocated
            // if missing, then the incoming bytes are merged into it.
            if (trainRoomDailyHurt_ == null) {
              trainRoomDailyHurt_ = new global::Proto.BigIntProto();
            }
            input.ReadMessage(trainRoomDailyHurt_);
            break;
          }
          case 210: {
            if (trainRoomWeeklyHurt_ == null) {
              trainRoomWeeklyHurt_ = new global::Proto.BigIntProto();
            }
            input.ReadMessage(trainRoomWeeklyHurt_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Holds a layer, two Int64 time lists, a challenge index and a flag, encoded by the same rules
  /// as GuildMemberProto. All its field numbers are below 16, so every tag here is a single byte.
  /// </summary>
  public sealed class GuildDungeonProto : ProtoMessage<GuildDungeonProto>, pb::IMessage<GuildDungeonProto> {
    private static readonly pb::MessageParser<GuildDungeonProto> _parser = new pb::MessageParser<GuildDungeonProto>(() => new GuildDungeonProto());
    /// <summary>
    /// Tags 18 and 42 are fields 2 and 5 with wire type 2, so both time lists are written packed.
    /// </summary>
    private static readonly pb::FieldCodec<long> _repeated_dungeonTime_codec = pb::FieldCodec.ForInt64(18);
    private static readonly pb::FieldCodec<long> _repeated_nextWeekDungeonTime_codec = pb::FieldCodec.ForInt64(42);
    /// <summary>
    /// Appended to, never reassigned. Merging [200] into an instance already holding [100] leaves
    /// [100, 200].
    /// </summary>
    private readonly pbc::RepeatedField<long> dungeonTime_ = new pbc::RepeatedField<long>();
    private readonly pbc::RepeatedField<long> nextWeekDungeonTime_ = new pbc::RepeatedField<long>();

    public const int DungeonLayerFieldNumber = 1;
    private int dungeonLayer_;
    public const int DungeonTimeFieldNumber = 2;
    public const int LastSetDungeonTimeFieldNumber = 3;
    private long lastSetDungeonTime_;
    public const int DungeonChallengeIdxFieldNumber = 4;
    private int dungeonChallengeIdx_;
    public const int NextWeekDungeonTimeFieldNumber = 5;
    public const int IsChallengeFieldNumber = 6;
    private bool isChallenge_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<GuildDungeonProto> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DungeonLayer {
      get { return dungeonLayer_; }
      set {
        dungeonLayer_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<long> DungeonTime {
      get { return dungeonTime_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long LastSetDungeonTime {
      get { return lastSetDungeonTime_; }
      set {
        lastSetDungeonTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int DungeonChallengeIdx {
      get { return dungeonChallengeIdx_; }
      set {
        dungeonChallengeIdx_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<long> NextWeekDungeonTime {
      get { return nextWeekDungeonTime_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsChallenge {
      get { return isChallenge_; }
      set {
        isChallenge_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Field 1, wire type 0, gives tag 8. A zero layer is omitted.
      if (DungeonLayer != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(DungeonLayer);
      }
      // Example: DungeonTime = {1, 2} writes tag 18, length 2, then the bytes 1 and 2. An empty
      // list writes nothing.
      dungeonTime_.WriteTo(output, _repeated_dungeonTime_codec);
      if (LastSetDungeonTime != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(LastSetDungeonTime);
      }
      if (DungeonChallengeIdx != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(DungeonChallengeIdx);
      }
      // Written between fields 4 and 6 so the output stays in field-number order, matching
      // CalculateSize.
      nextWeekDungeonTime_.WriteTo(output, _repeated_nextWeekDungeonTime_codec);
      if (IsChallenge != false) {
        output.WriteRawTag(48);
        output.WriteBool(IsChallenge);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Same terms as WriteTo, each with a one-byte tag.
      int size = 0;
      if (DungeonLayer != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DungeonLayer);
      }
      size += dungeonTime_.CalculateSize(_repeated_dungeonTime_codec);
      if (LastSetDungeonTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(LastSetDungeonTime);
      }
      if (DungeonChallengeIdx != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(DungeonChallengeIdx);
      }
      size += nextWeekDungeonTime_.CalculateSize(_repeated_nextWeekDungeonTime_codec);
      if (IsChallenge != false) {
        // Tag byte 48 plus one byte for true.
        size += 1 + 1;
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Same loop as GuildMemberProto.MergeFrom: a zero tag ends the loop and unrecognised tags
      // are skipped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            DungeonLayer = input.ReadInt32();
            break;
          }
          // Accepts packed (18) and one-per-tag (16) Int64 values for field 2, appending them in
          // the order read.
          case 18:
          case 16: {
            dungeonTime_.AddEntriesFrom(input, _repeated_dungeonTime_codec);
            break;
          }
          case 24: {
            LastSetDungeonTime = input.ReadInt64();
            break;
          }
          case 32: {
            DungeonChallengeIdx = input.ReadInt32();
            break;
          }
          // Accepts packed (42) and one-per-tag (40) values for field 5, appending them to any
          // times already present.
          case 42:
          case 40: {
            nextWeekDungeonTime_.AddEntriesFrom(input, _repeated_nextWeekDungeonTime_codec);
            break;
          }
          // Field 6, wire type 0, gives tag 48. A later occurrence overwrites an earlier one.
          case 48: {
            IsChallenge = input.ReadBool();
            break;
          }
        }
      }
    }
  }
  #endregion
}
#endregion Designer generated code
