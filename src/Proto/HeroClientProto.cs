/*
 * Declares five protobuf message types and moves their values to and from the protobuf binary wire
 * format, with compiler warnings 612 (use of an obsolete member) and 1591 (missing XML docs)
 * turned off. HeroClientProto nests HeroUserClientProto at field 9 and other message types at
 * other fields. The remaining classes pair ints with packed int lists and, in two of them, lists
 * of ItemProto. In each class, WriteTo emits only fields that hold a non-default value, in
 * ascending field-number order. CalculateSize counts the same bytes under the same conditions, and
 * MergeFrom reads tags in a loop until the input ends, dispatching on each tag and skipping
 * unknown ones.
 */
#pragma warning disable 0612, 1591
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  #region Messages
  /// <summary>
  /// Carries one hero's summary: identity, name, race, scene and position, nested payment, dungeon
  /// and card messages, three timestamps, flags and a list of raw byte blobs. Field numbers 4 and
  /// 10 through 13 are not declared here, so their tags land in MergeFrom's default branch and are
  /// skipped.
  /// </summary>
  public sealed class HeroClientProto : ProtoMessage<HeroClientProto>, pb::IMessage<HeroClientProto> {
    /// <summary>
    /// Null means the field is absent. WriteTo and CalculateSize skip it, and MergeFrom allocates a
    /// HeroIDProto only when tag 10 arrives.
    /// </summary>
    private HeroIDProto heroID_;
    /// <summary>英雄id</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HeroIDProto HeroID {
      get { return heroID_; }
      set {
        heroID_ = value;
      }
    }
    /// <summary>英雄id</summary>
    public const int HeroIDFieldNumber = 1;

    /// <summary>
    /// Starts empty rather than null, so HeroName.Length can be read in WriteTo and CalculateSize
    /// without a null check. An empty name is never written.
    /// </summary>
    private string heroName_ = "";
    /// <summary>角色名字</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string HeroName {
      get { return heroName_; }
      set {
        // CheckNotNull throws ArgumentNullException for null, which keeps heroName_ non-null for
        // the Length checks. Callers clear the name by assigning an empty string.
        heroName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    /// <summary>角色名字</summary>
    public const int HeroNameFieldNumber = 2;

    private int heroRace_;
    /// <summary>角色种族</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HeroRace {
      get { return heroRace_; }
      set {
        heroRace_ = value;
      }
    }
    /// <summary>角色种族</summary>
    public const int HeroRaceFieldNumber = 3;

    private SceneIDProto sceneID_;
    /// <summary>场景id</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public SceneIDProto SceneID {
      get { return sceneID_; }
      set {
        sceneID_ = value;
      }
    }
    /// <summary>场景id</summary>
    public const int SceneIDFieldNumber = 5;

    /// <summary>
    /// A negative X is still written, because only zero is skipped. As a signed int32 varint it
    /// takes ten bytes, which ComputeInt32Size accounts for.
    /// </summary>
    private int x_;
    /// <summary>X 坐标</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int X {
      get { return x_; }
      set {
        x_ = value;
      }
    }
    /// <summary>X 坐标</summary>
    public const int XFieldNumber = 6;

    private int y_;
    /// <summary>Y 坐标</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Y {
      get { return y_; }
      set {
        y_ = value;
      }
    }
    /// <summary>Y 坐标</summary>
    public const int YFieldNumber = 7;

    private CardMonthServerProto cardMonth_;
    /// <summary>月卡信息</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public CardMonthServerProto CardMonth {
      get { return cardMonth_; }
      set {
        cardMonth_ = value;
      }
    }
    /// <summary>月卡信息</summary>
    public const int CardMonthFieldNumber = 8;

    private HeroUserClientProto user_;
    /// <summary>角色战斗数据</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HeroUserClientProto User {
      get { return user_; }
      set {
        user_ = value;
      }
    }
    /// <summary>角色战斗数据</summary>
    public const int UserFieldNumber = 9;

    /// <summary>
    /// Stored as a plain int64 varint, not zigzag, so zero is the only value left off the wire. A
    /// reader sees an absent field as 0.
    /// </summary>
    private long shutUpTime_;
    /// <summary>角色被禁言到现在的时长，小于当前时间代表解除禁言(unix时间戳)</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long ShutUpTime {
      get { return shutUpTime_; }
      set {
        shutUpTime_ = value;
      }
    }
    /// <summary>角色被禁言到现在的时长，小于当前时间代表解除禁言(unix时间戳)</summary>
    public const int ShutUpTimeFieldNumber = 14;

    /// <summary>
    /// Readonly with a getter only, so callers add, remove or clear entries on this list rather
    /// than replacing it. MergeFrom appends to it.
    /// </summary>
    private readonly pbc::RepeatedField<pb::ByteString> data_ = new pbc::RepeatedField<pb::ByteString>();
    /// <summary>角色简易数据</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<pb::ByteString> Data {
      get { return data_; }
    }
    /// <summary>角色简易数据</summary>
    public const int DataFieldNumber = 15;

    private bool isGM_;
    /// <summary>是否是GM</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsGM {
      get { return isGM_; }
      set {
        isGM_ = value;
      }
    }
    /// <summary>是否是GM</summary>
    public const int IsGMFieldNumber = 16;

    private MainDungeonProto mainDungeon_;
    /// <summary>主线记录</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public MainDungeonProto MainDungeon {
      get { return mainDungeon_; }
      set {
        mainDungeon_ = value;
      }
    }
    /// <summary>主线记录</summary>
    public const int MainDungeonFieldNumber = 17;

    private long logoutTime_;
    /// <summary>当前离线时间，如果该值大于当前时间，则为离线状态</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long LogoutTime {
      get { return logoutTime_; }
      set {
        logoutTime_ = value;
      }
    }
    /// <summary>当前离线时间，如果该值大于当前时间，则为离线状态</summary>
    public const int LogoutTimeFieldNumber = 18;

    private long createTime_;
    /// <summary>建立时间</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long CreateTime {
      get { return createTime_; }
      set {
        createTime_ = value;
      }
    }
    /// <summary>建立时间</summary>
    public const int CreateTimeFieldNumber = 19;

    /// <summary>
    /// Fields 20 and 21 are bools that are written only when true. Each costs a two-byte tag plus
    /// one value byte.
    /// </summary>
    private bool isNewHero_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsNewHero {
      get { return isNewHero_; }
      set {
        isNewHero_ = value;
      }
    }
    public const int IsNewHeroFieldNumber = 20;

    private bool isNew_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsNew {
      get { return isNew_; }
      set {
        isNew_ = value;
      }
    }
    public const int IsNewFieldNumber = 21;

    /// <summary>
    /// The total byte count produced here must equal CalculateSize, so any change to a condition or
    /// tag here has to be mirrored there and in MergeFrom.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (heroID_ != null) {
        // Tag 10 is (field 1 << 3) | wire type 2. This is the length-delimited form used for
        // nested messages, strings and bytes.
        output.WriteRawTag(10);
        output.WriteMessage(HeroID);
      }
      if (HeroName.Length != 0) {
        // 18 = (2 << 3) | 2, so the name goes out as a length-prefixed UTF-8 string.
        output.WriteRawTag(18);
        output.WriteString(HeroName);
      }
      if (HeroRace != 0) {
        // 24 = (3 << 3) | 0, a varint.
        output.WriteRawTag(24);
        output.WriteInt32(HeroRace);
      }
      if (sceneID_ != null) {
        // 42 = (5 << 3) | 2. Field number 4 is not used by this message.
        output.WriteRawTag(42);
        output.WriteMessage(SceneID);
      }
      if (X != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(X);
      }
      if (Y != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(Y);
      }
      if (cardMonth_ != null) {
        output.WriteRawTag(66);
        output.WriteMessage(CardMonth);
      }
      if (user_ != null) {
        output.WriteRawTag(74);
        output.WriteMessage(User);
      }
      if (ShutUpTime != 0L) {
        // 112 = (14 << 3) | 0, which is still under 128, so the tag fits in one byte.
        output.WriteRawTag(112);
        output.WriteInt64(ShutUpTime);
      }
      // Each byte string is written with its own tag 122 = (15 << 3) | 2 and a length prefix. An
      // empty list writes nothing.
      data_.WriteTo(output, _repeated_data_codec);
      if (IsGM != false) {
        // Field 16 gives tag (16 << 3) | 0 = 128, which no longer fits in seven bits, so its
        // varint is the two bytes 128, 1. Fields 17 to 21 likewise take two-byte tags.
        output.WriteRawTag(128, 1);
        output.WriteBool(IsGM);
      }
      if (mainDungeon_ != null) {
        // 138 = (17 << 3) | 2, encoded as the varint bytes 138, 1.
        output.WriteRawTag(138, 1);
        output.WriteMessage(MainDungeon);
      }
      if (LogoutTime != 0L) {
        output.WriteRawTag(144, 1);
        output.WriteInt64(LogoutTime);
      }
      if (CreateTime != 0L) {
        output.WriteRawTag(152, 1);
        output.WriteInt64(CreateTime);
      }
      if (IsNewHero != false) {
        output.WriteRawTag(160, 1);
        output.WriteBool(IsNewHero);
      }
      if (IsNew != false) {
        output.WriteRawTag(168, 1);
        output.WriteBool(IsNew);
      }
    }

    /// <summary>
    /// Returns the exact number of bytes WriteTo emits for the same state, adding tag bytes plus
    /// value bytes for each present field.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (heroID_ != null) {
        // The leading 1 is the one-byte tag. ComputeMessageSize covers the nested message's length
        // prefix plus its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HeroID);
      }
      if (HeroName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HeroName);
      }
      if (HeroRace != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HeroRace);
      }
      if (sceneID_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(SceneID);
      }
      if (X != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(X);
      }
      if (Y != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Y);
      }
      if (cardMonth_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CardMonth);
      }
      if (user_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(User);
      }
      if (ShutUpTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(ShutUpTime);
      }
      // The codec counts a tag and length prefix for every element, so an empty list adds 0.
      size += data_.CalculateSize(_repeated_data_codec);
      if (IsGM != false) {
        // Two tag bytes (128, 1) plus one byte for the bool value true.
        size += 2 + 1;
      }
      if (mainDungeon_ != null) {
        // Fields from 16 upward pay 2 for the tag instead of 1.
        size += 2 + pb::CodedOutputStream.ComputeMessageSize(MainDungeon);
      }
      if (LogoutTime != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(LogoutTime);
      }
      if (CreateTime != 0L) {
        size += 2 + pb::CodedOutputStream.ComputeInt64Size(CreateTime);
      }
      if (IsNewHero != false) {
        size += 2 + 1;
      }
      if (IsNew != false) {
        size += 2 + 1;
      }
      return size;
    }

    /// <summary>
    /// Reads tag/value pairs, overwriting scalars, appending to lists and merging into nested
    /// messages. It adds to the current state rather than resetting it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input, or the current nested message's limit, is exhausted. A
      // zero tag is invalid on the wire, so it serves as the stop value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are discarded here so that parsing continues past them. This covers
            // tags for undeclared field numbers and tags with an unexpected wire type.
            input.SkipLastField();
            break;
          case 10: {
            // The nested message is created only the first time its tag is seen. A second tag-10
            // occurrence merges into the same instance instead of replacing it.
            if (heroID_ == null) {
              heroID_ = new HeroIDProto();
            }
            input.ReadMessage(heroID_);
            break;
          }
          case 18: {
            // Assigned through the property, so ReadString's result passes the non-null check. If
            // tag 18 appears more than once, the last value is kept.
            HeroName = input.ReadString();
            break;
          }
          case 24: {
            HeroRace = input.ReadInt32();
            break;
          }
          case 42: {
            if (sceneID_ == null) {
              sceneID_ = new SceneIDProto();
            }
            input.ReadMessage(sceneID_);
            break;
          }
          case 48: {
            X = input.ReadInt32();
            break;
          }
          case 56: {
            Y = input.ReadInt32();
            break;
          }
          case 66: {
            if (cardMonth_ == null) {
              cardMonth_ = new CardMonthServerProto();
            }
            input.ReadMessage(cardMonth_);
            break;
          }
          case 74: {
            if (user_ == null) {
              user_ = new HeroUserClientProto();
            }
            input.ReadMessage(user_);
            break;
          }
          case 112: {
            ShutUpTime = input.ReadInt64();
            break;
          }
          case 122: {
            // Appends entries. Merging two encoded messages into one instance concatenates their
            // Data lists and keeps any duplicates.
            data_.AddEntriesFrom(input, _repeated_data_codec);
            break;
          }
          case 128: {
            // ReadTag returns the decoded tag, so the two bytes 128, 1 written by WriteTo arrive
            // here as the single value 128.
            IsGM = input.ReadBool();
            break;
          }
          case 138: {
            if (mainDungeon_ == null) {
              mainDungeon_ = new MainDungeonProto();
            }
            input.ReadMessage(mainDungeon_);
            break;
          }
          case 144: {
            LogoutTime = input.ReadInt64();
            break;
          }
          case 152: {
            CreateTime = input.ReadInt64();
            break;
          }
          case 160: {
            IsNewHero = input.ReadBool();
            break;
          }
          case 168: {
            IsNew = input.ReadBool();
            break;
          }
        }
      }
    }

  /// <summary>
  /// Shared by all callers. The factory gives each parse a fresh instance to fill.
  /// </summary>
  private static readonly pb::MessageParser<HeroClientProto> _parser = new pb::MessageParser<HeroClientProto>(() => new HeroClientProto());
  /// <summary>
  /// The tag 122 must match both the MergeFrom case and what WriteTo emits. Bytes fields are not
  /// packed, so each element carries its own tag.
  /// </summary>
  private static readonly pb::FieldCodec<pb::ByteString> _repeated_data_codec
      = pb::FieldCodec.ForBytes(122);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HeroClientProto> Parser { get { return _parser; } }
  }

  /// <summary>
  /// Holds a gold amount, a list of charge levels, and month, day and lifetime payment totals. It
  /// is nested as field 9 of HeroClientProto.
  /// </summary>
  public sealed class HeroUserClientProto : ProtoMessage<HeroUserClientProto>, pb::IMessage<HeroUserClientProto> {
    private int gold_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Gold {
      get { return gold_; }
      set {
        gold_ = value;
      }
    }
    public const int GoldFieldNumber = 1;

    /// <summary>
    /// Written in packed form: one tag, one length, then every value as a varint.
    /// </summary>
    private readonly pbc::RepeatedField<int> chargeRmd_ = new pbc::RepeatedField<int>();
    /// <summary>已经充值的档位</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> ChargeRmd {
      get { return chargeRmd_; }
    }
    /// <summary>已经充值的档位</summary>
    public const int ChargeRmdFieldNumber = 2;

    private int monthChargeRmb_;
    /// <summary>本月累计充值金额</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MonthChargeRmb {
      get { return monthChargeRmb_; }
      set {
        monthChargeRmb_ = value;
      }
    }
    /// <summary>本月累计充值金额</summary>
    public const int MonthChargeRmbFieldNumber = 3;

    private long monthChargeTime_;
    /// <summary>本月累充刷新时间</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long MonthChargeTime {
      get { return monthChargeTime_; }
      set {
        monthChargeTime_ = value;
      }
    }
    /// <summary>本月累充刷新时间</summary>
    public const int MonthChargeTimeFieldNumber = 4;

    private int todayRmb_;
    /// <summary>今日已充值金额</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TodayRmb {
      get { return todayRmb_; }
      set {
        todayRmb_ = value;
      }
    }
    /// <summary>今日已充值金额</summary>
    public const int TodayRmbFieldNumber = 5;

    private long totalRmb_;
    /// <summary>累计充值金额</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long TotalRmb {
      get { return totalRmb_; }
      set {
        totalRmb_ = value;
      }
    }
    /// <summary>累计充值金额</summary>
    public const int TotalRmbFieldNumber = 6;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Gold != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Gold);
      }
      // With codec tag 18 = (2 << 3) | 2, the values go out as one packed block. For values 1, 2,
      // 3 that is tag 18, length 3, then the bytes 1, 2, 3. An empty list writes nothing.
      chargeRmd_.WriteTo(output, _repeated_chargeRmd_codec);
      if (MonthChargeRmb != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(MonthChargeRmb);
      }
      if (MonthChargeTime != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(MonthChargeTime);
      }
      if (TodayRmb != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(TodayRmb);
      }
      if (TotalRmb != 0L) {
        output.WriteRawTag(48);
        output.WriteInt64(TotalRmb);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Gold != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Gold);
      }
      // For a packed list, this is the tag byte, the length prefix and the sum of each value's
      // varint size.
      size += chargeRmd_.CalculateSize(_repeated_chargeRmd_codec);
      if (MonthChargeRmb != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MonthChargeRmb);
      }
      if (MonthChargeTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(MonthChargeTime);
      }
      if (TodayRmb != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TodayRmb);
      }
      if (TotalRmb != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(TotalRmb);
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
          case 8: {
            Gold = input.ReadInt32();
            break;
          }
          // Both forms of field 2 are accepted: 18 is a packed block and 16 = (2 << 3) | 0 is a
          // single unpacked varint. AddEntriesFrom handles either, so senders that don't pack are
          // still read.
          case 18:
          case 16: {
            chargeRmd_.AddEntriesFrom(input, _repeated_chargeRmd_codec);
            break;
          }
          case 24: {
            MonthChargeRmb = input.ReadInt32();
            break;
          }
          case 32: {
            MonthChargeTime = input.ReadInt64();
            break;
          }
          case 40: {
            TodayRmb = input.ReadInt32();
            break;
          }
          case 48: {
            TotalRmb = input.ReadInt64();
            break;
          }
        }
      }
    }

  private static readonly pb::MessageParser<HeroUserClientProto> _parser = new pb::MessageParser<HeroUserClientProto>(() => new HeroUserClientProto());
  /// <summary>
  /// Tag 18 selects packed encoding for writing. With 16 instead, WriteTo would emit one tag per
  /// value.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_chargeRmd_codec
      = pb::FieldCodec.ForInt32(18);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HeroUserClientProto> Parser { get { return _parser; } }
  }

  /// <summary>
  /// Pairs one id with a list of int talents. It uses the same layout as HeroUserClientProto's
  /// first two fields: a scalar at field 1 and a packed list at field 2.
  /// </summary>
  public sealed class HeroUserPetCallClientProto : ProtoMessage<HeroUserPetCallClientProto>, pb::IMessage<HeroUserPetCallClientProto> {
    private int id_;
    /// <summary>已经召唤的伙伴id</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }
    /// <summary>已经召唤的伙伴id</summary>
    public const int IdFieldNumber = 1;

    private readonly pbc::RepeatedField<int> promise_ = new pbc::RepeatedField<int>();
    /// <summary>已经获得的天赋</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Promise {
      get { return promise_; }
    }
    /// <summary>已经获得的天赋</summary>
    public const int PromiseFieldNumber = 2;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      // Packed under tag 18. Nothing is written for an empty list.
      promise_.WriteTo(output, _repeated_promise_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      size += promise_.CalculateSize(_repeated_promise_codec);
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
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          // As with ChargeRmd, both the packed tag 18 and the unpacked tag 16 feed the same list.
          case 18:
          case 16: {
            promise_.AddEntriesFrom(input, _repeated_promise_codec);
            break;
          }
        }
      }
    }

  private static readonly pb::MessageParser<HeroUserPetCallClientProto> _parser = new pb::MessageParser<HeroUserPetCallClientProto>(() => new HeroUserPetCallClientProto());
  private static readonly pb::FieldCodec<int> _repeated_promise_codec
      = pb::FieldCodec.ForInt32(18);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HeroUserPetCallClientProto> Parser { get { return _parser; } }
  }

  /// <summary>
  /// Holds a packed int index list, a list of ItemProto messages and two ints. Nothing in this code
  /// ties the lengths of Idx and Stone together.
  /// </summary>
  public sealed class ImmortalStonesProto : ProtoMessage<ImmortalStonesProto>, pb::IMessage<ImmortalStonesProto> {
    /// <summary>
    /// This is field 1, so its packed tag is (1 &lt;&lt; 3) | 2 = 10 and its unpacked tag is 8.
    /// </summary>
    private readonly pbc::RepeatedField<int> idx_ = new pbc::RepeatedField<int>();
    /// <summary>仙石索引</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Idx {
      get { return idx_; }
    }
    /// <summary>仙石索引</summary>
    public const int IdxFieldNumber = 1;

    private readonly pbc::RepeatedField<ItemProto> stone_ = new pbc::RepeatedField<ItemProto>();
    /// <summary>仙石</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<ItemProto> Stone {
      get { return stone_; }
    }
    /// <summary>仙石</summary>
    public const int StoneFieldNumber = 2;

    private int fjLevel_;
    /// <summary>封禁等级</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FjLevel {
      get { return fjLevel_; }
      set {
        fjLevel_ = value;
      }
    }
    /// <summary>封禁等级</summary>
    public const int FjLevelFieldNumber = 3;

    private int fjExp_;
    /// <summary>具有仙基</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FjExp {
      get { return fjExp_; }
      set {
        fjExp_ = value;
      }
    }
    /// <summary>具有仙基</summary>
    public const int FjExpFieldNumber = 4;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Both lists come first because they hold fields 1 and 2, which keeps ascending field order.
      idx_.WriteTo(output, _repeated_idx_codec);
      stone_.WriteTo(output, _repeated_stone_codec);
      if (FjLevel != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(FjLevel);
      }
      if (FjExp != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(FjExp);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += idx_.CalculateSize(_repeated_idx_codec);
      size += stone_.CalculateSize(_repeated_stone_codec);
      if (FjLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(FjLevel);
      }
      if (FjExp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(FjExp);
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
          case 10:
          // Tag 10 carries a packed block and tag 8 a single unpacked value. Both append to idx_.
          case 8: {
            idx_.AddEntriesFrom(input, _repeated_idx_codec);
            break;
          }
          case 18: {
            // Each ItemProto element arrives with its own tag 18 and length. AddEntriesFrom parses
            // one element per occurrence using the codec's parser.
            stone_.AddEntriesFrom(input, _repeated_stone_codec);
            break;
          }
          case 24: {
            FjLevel = input.ReadInt32();
            break;
          }
          case 32: {
            FjExp = input.ReadInt32();
            break;
          }
        }
      }
    }

  private static readonly pb::MessageParser<ImmortalStonesProto> _parser = new pb::MessageParser<ImmortalStonesProto>(() => new ImmortalStonesProto());
  private static readonly pb::FieldCodec<int> _repeated_idx_codec
      = pb::FieldCodec.ForInt32(10);
  /// <summary>
  /// Message lists are not packed, so this codec writes tag 18 and a length before every element.
  /// </summary>
  private static readonly pb::FieldCodec<global::Proto.ItemProto> _repeated_stone_codec
      = pb::FieldCodec.ForMessage(18, global::Proto.ItemProto.Parser);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ImmortalStonesProto> Parser { get { return _parser; } }
  }

  /// <summary>
  /// Holds a size value, a packed int index list and a list of ItemProto entries. The int list gets
  /// the same packed/unpacked handling as the other int lists.
  /// </summary>
  public sealed class InventoryProto : ProtoMessage<InventoryProto>, pb::IMessage<InventoryProto> {
    private int size_;
    /// <summary>背包大小</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Size {
      get { return size_; }
      set {
        size_ = value;
      }
    }
    /// <summary>背包大小</summary>
    public const int SizeFieldNumber = 1;

    private readonly pbc::RepeatedField<int> idx_ = new pbc::RepeatedField<int>();
    /// <summary>索引</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Idx {
      get { return idx_; }
    }
    /// <summary>索引</summary>
    public const int IdxFieldNumber = 2;

    private readonly pbc::RepeatedField<ItemProto> item_ = new pbc::RepeatedField<ItemProto>();
    /// <summary>背包物品</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<ItemProto> Item {
      get { return item_; }
    }
    /// <summary>背包物品</summary>
    public const int ItemFieldNumber = 3;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Size != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Size);
      }
      // Size comes first (field 1), then the index block (field 2), then each item with tag 26.
      idx_.WriteTo(output, _repeated_idx_codec);
      item_.WriteTo(output, _repeated_item_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Size != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Size);
      }
      size += idx_.CalculateSize(_repeated_idx_codec);
      size += item_.CalculateSize(_repeated_item_codec);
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
          case 8: {
            Size = input.ReadInt32();
            break;
          }
          // 18 is the packed block and 16 a single unpacked value.
          case 18:
          case 16: {
            idx_.AddEntriesFrom(input, _repeated_idx_codec);
            break;
          }
          // 26 = (3 << 3) | 2. Each occurrence adds one ItemProto to item_.
          case 26: {
            item_.AddEntriesFrom(input, _repeated_item_codec);
            break;
          }
        }
      }
    }

  private static readonly pb::MessageParser<InventoryProto> _parser = new pb::MessageParser<InventoryProto>(() => new InventoryProto());
  /// <summary>
  /// This is the packed tag for field 2 and must agree with case 18 above.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_idx_codec
      = pb::FieldCodec.ForInt32(18);
  private static readonly pb::FieldCodec<global::Proto.ItemProto> _repeated_item_codec
      = pb::FieldCodec.ForMessage(26, global::Proto.ItemProto.Parser);

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<InventoryProto> Parser { get { return _parser; } }
  }

  #endregion

}

#endregion Designer generated code
