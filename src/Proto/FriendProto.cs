/*
 * Defines two messages. FriendsProto carries a list of FriendProto entries and a list of
 * HeroIDProto requests. FriendProto holds one friend's id, name, level, power, frame, blacklist
 * flag, VIP level, head, dungeon progress, guild data and titles. Each message writes its
 * non-default fields in field-number order, and CalculateSize counts the same fields under the
 * same tests so FriendsProto can prefix each nested FriendProto with its exact length. MergeFrom
 * reads tags until the input ends; nested messages are written only when non-null and, when read,
 * are merged into the existing instance or into a new one.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  /// <summary>
  ///好友相关
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class FriendsProto : ProtoMessage<FriendsProto>, pb::IMessage<FriendsProto> {
    /// <summary>
    /// Each parse starts from a new FriendsProto made by this factory.
    /// </summary>
    private static readonly pb::MessageParser<FriendsProto> _parser = new pb::MessageParser<FriendsProto>(() => new FriendsProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FriendsProto> Parser { get { return _parser; } }

    public FriendsProto() {
    }

    /// <summary>字段号</summary>
    public const int FriendFieldNumber = 1;
    /// <summary>
    /// Tag 10 marks field 1 as length-delimited; each friend is written with its own tag, length
    /// and body, and the length comes from FriendProto.CalculateSize.
    /// </summary>
    private static readonly pb::FieldCodec<FriendProto> _repeated_friend_codec = pb::FieldCodec.ForMessage(10, FriendProto.Parser);
    private readonly pbc::RepeatedField<FriendProto> friend_ = new pbc::RepeatedField<FriendProto>();
    /// <summary>
    ///好友
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<FriendProto> Friend {
      get { return friend_; }
    }

    /// <summary>字段号</summary>
    public const int RequestFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2, length-delimited, so request ids use the same per-entry layout as
    /// friends.
    /// </summary>
    private static readonly pb::FieldCodec<HeroIDProto> _repeated_request_codec = pb::FieldCodec.ForMessage(18, HeroIDProto.Parser);
    /// <summary>
    /// Readonly with no setter: callers edit the list itself, and MergeFrom appends to it.
    /// </summary>
    private readonly pbc::RepeatedField<HeroIDProto> request_ = new pbc::RepeatedField<HeroIDProto>();
    /// <summary>
    ///请求列表
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<HeroIDProto> Request {
      get { return request_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Friends are written before requests, but MergeFrom dispatches on the tag and reads either
      // order.
      friend_.WriteTo(output, _repeated_friend_codec);
      request_.WriteTo(output, _repeated_request_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += friend_.CalculateSize(_repeated_friend_codec);
      size += request_.CalculateSize(_repeated_request_codec);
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
            // Appends, so entries already in the list stay and merging two encodings concatenates
            // both lists.
            friend_.AddEntriesFrom(input, _repeated_friend_codec);
            break;
          }
          case 18: {
            request_.AddEntriesFrom(input, _repeated_request_codec);
            break;
          }
        }
      }
    }

  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class FriendProto : ProtoMessage<FriendProto>, pb::IMessage<FriendProto> {
    /// <summary>
    /// Each parse starts from a new FriendProto made by this factory.
    /// </summary>
    private static readonly pb::MessageParser<FriendProto> _parser = new pb::MessageParser<FriendProto>(() => new FriendProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FriendProto> Parser { get { return _parser; } }

    public FriendProto() {
    }

    /// <summary>字段号</summary>
    public const int IdFieldNumber = 1;
    /// <summary>
    /// Null means absent: WriteTo and CalculateSize skip the field, and MergeFrom creates the
    /// object only when tag 10 arrives.
    /// </summary>
    private HeroIDProto id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HeroIDProto Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int NameFieldNumber = 2;
    /// <summary>
    /// Defaults to empty and cannot be set to null, since CheckNotNull throws; an empty name is
    /// left out of the encoding.
    /// </summary>
    private pb::ByteString name_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>字段号</summary>
    public const int LevelFieldNumber = 4;
    /// <summary>
    /// Field numbers jump from 2 to 4, so any field-3 tag that arrives falls to the default case
    /// and is skipped.
    /// </summary>
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int PowerFieldNumber = 5;
    /// <summary>
    /// A nested message handled like Id: written only when non-null and merged in place on read.
    /// </summary>
    private BigIntProto power_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BigIntProto Power {
      get { return power_; }
      set {
        power_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int FrameIDFieldNumber = 6;
    private int frameID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FrameID {
      get { return frameID_; }
      set {
        frameID_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int BlacklistedFieldNumber = 7;
    /// <summary>
    /// False is never written, so after a round trip a false value cannot be told apart from a
    /// missing one.
    /// </summary>
    private bool blacklisted_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Blacklisted {
      get { return blacklisted_; }
      set {
        blacklisted_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int VipLevelFieldNumber = 8;
    private int vipLevel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int VipLevel {
      get { return vipLevel_; }
      set {
        vipLevel_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int HeadIdFieldNumber = 9;
    private int headId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HeadId {
      get { return headId_; }
      set {
        headId_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int MainDungeonLayerFieldNumber = 10;
    private int mainDungeonLayer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MainDungeonLayer {
      get { return mainDungeonLayer_; }
      set {
        mainDungeonLayer_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int MainDungeonWaveFieldNumber = 11;
    private int mainDungeonWave_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MainDungeonWave {
      get { return mainDungeonWave_; }
      set {
        mainDungeonWave_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int InGuildFieldNumber = 12;
    private bool inGuild_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool InGuild {
      get { return inGuild_; }
      set {
        inGuild_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int GuildIdFieldNumber = 13;
    /// <summary>
    /// A nested message handled like Id; nothing in this class keeps it consistent with InGuild.
    /// </summary>
    private GuildIdProto guildId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public GuildIdProto GuildId {
      get { return guildId_; }
      set {
        guildId_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int GuildNameFieldNumber = 14;
    private pb::ByteString guildName_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString GuildName {
      get { return guildName_; }
      set {
        guildName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>字段号</summary>
    public const int TitleIDFieldNumber = 15;
    private int titleID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TitleID {
      get { return titleID_; }
      set {
        titleID_ = value;
      }
    }

    /// <summary>字段号</summary>
    public const int WearTitleFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first field whose tag needs two varint bytes: (16 &lt;&lt; 3) | 0 = 128,
    /// encoded as 80 01.
    /// </summary>
    private int wearTitle_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WearTitle {
      get { return wearTitle_; }
      set {
        wearTitle_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1, length-delimited; WriteMessage writes the nested size and then the
      // nested fields.
      if (id_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Id);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(Name);
      }
      // Tags follow (field << 3) | wire type: Level (field 4, varint) gives 32, and Power (field
      // 5, length-delimited) gives 42.
      if (Level != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Level);
      }
      if (power_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(Power);
      }
      if (FrameID != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(FrameID);
      }
      // A bool takes its tag plus the single byte 01, and only when true.
      if (Blacklisted != false) {
        output.WriteRawTag(56);
        output.WriteBool(Blacklisted);
      }
      if (VipLevel != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(VipLevel);
      }
      if (HeadId != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(HeadId);
      }
      if (MainDungeonLayer != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(MainDungeonLayer);
      }
      if (MainDungeonWave != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(MainDungeonWave);
      }
      if (InGuild != false) {
        output.WriteRawTag(96);
        output.WriteBool(InGuild);
      }
      if (guildId_ != null) {
        output.WriteRawTag(106);
        output.WriteMessage(GuildId);
      }
      if (GuildName.Length != 0) {
        output.WriteRawTag(114);
        output.WriteBytes(GuildName);
      }
      if (TitleID != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(TitleID);
      }
      if (WearTitle != 0) {
        // For WearTitle = 5 the bytes are 80 01 05.
        output.WriteRawTag(128, 1);
        output.WriteInt32(WearTitle);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (id_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Id);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Name);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (power_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Power);
      }
      if (FrameID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(FrameID);
      }
      if (Blacklisted != false) {
        // One byte of tag and one byte for the true value.
        size += 1 + 1;
      }
      if (VipLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(VipLevel);
      }
      if (HeadId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HeadId);
      }
      if (MainDungeonLayer != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MainDungeonLayer);
      }
      if (MainDungeonWave != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MainDungeonWave);
      }
      if (InGuild != false) {
        size += 1 + 1;
      }
      if (guildId_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GuildId);
      }
      if (GuildName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(GuildName);
      }
      if (TitleID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TitleID);
      }
      if (WearTitle != 0) {
        // The 2 is the two-byte tag of field 16; WearTitle = 5 counts 2 + 1 = 3, matching the
        // three bytes WriteTo emits.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(WearTitle);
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
            // A second tag 10 merges into the object created by the first instead of replacing it,
            // so later sub-fields override earlier ones one by one.
            if (id_ == null) {
              id_ = new HeroIDProto();
            }
            input.ReadMessage(id_);
            break;
          }
          case 18: {
            Name = input.ReadBytes();
            break;
          }
          case 32: {
            Level = input.ReadInt32();
            break;
          }
          case 42: {
            // Same merge-in-place rule as Id.
            if (power_ == null) {
              power_ = new BigIntProto();
            }
            input.ReadMessage(power_);
            break;
          }
          case 48: {
            FrameID = input.ReadInt32();
            break;
          }
          case 56: {
            Blacklisted = input.ReadBool();
            break;
          }
          case 64: {
            VipLevel = input.ReadInt32();
            break;
          }
          case 72: {
            HeadId = input.ReadInt32();
            break;
          }
          case 80: {
            MainDungeonLayer = input.ReadInt32();
            break;
          }
          case 88: {
            MainDungeonWave = input.ReadInt32();
            break;
          }
          case 96: {
            InGuild = input.ReadBool();
            break;
          }
          case 106: {
            if (guildId_ == null) {
              guildId_ = new GuildIdProto();
            }
            input.ReadMessage(guildId_);
            break;
          }
          case 114: {
            GuildName = input.ReadBytes();
            break;
          }
          case 120: {
            TitleID = input.ReadInt32();
            break;
          }
          // ReadTag returns the whole decoded varint tag, so field 16 arrives as the single value
          // 128 rather than as two bytes.
          case 128: {
            WearTitle = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
