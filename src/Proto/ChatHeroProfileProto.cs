/*
 * Carries a chat speaker's data: a nested HeroIDProto, two byte strings and ten 32-bit integers.
 * It moves this data to and from the protobuf wire format. Each tag is the field number times
 * eight plus the wire type. So the integers use varint tags that are multiples of eight (24 to
 * 104, except 90), and the nested id and byte strings use length-delimited tags 10, 18 and 90.
 * WriteTo, CalculateSize and MergeFrom walk the fields in the same order and apply the same
 * skip-if-default rule, so a new field has to be added to all three with the same tag.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// The speaker of a chat message as the chat screens show it.
  /// </summary>
  public sealed class ChatHeroProfileProto : ProtoMessage<ChatHeroProfileProto>, pb::IMessage<ChatHeroProfileProto> {
    private static readonly pb::MessageParser<ChatHeroProfileProto> _parser = new pb::MessageParser<ChatHeroProfileProto>(() => new ChatHeroProfileProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ChatHeroProfileProto> Parser { get { return _parser; } }

    public const int TargetIDFieldNumber = 1;
    /// <summary>
    /// Null means absent: the setter accepts null, and WriteTo then leaves out tag 10.
    /// </summary>
    private HeroIDProto targetID_;
    /// <summary>角色ID</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HeroIDProto TargetID {
      get { return targetID_; }
      set {
        targetID_ = value;
      }
    }

    public const int TargetNameFieldNumber = 2;
    /// <summary>
    /// Stored as raw bytes, and the class does no text decoding of its own.
    /// </summary>
    private pb::ByteString targetName_ = pb::ByteString.Empty;
    /// <summary>名字</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString TargetName {
      get { return targetName_; }
      set {
        targetName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int RaceFieldNumber = 3;
    /// <summary>
    /// None of the integer fields is range-checked, and 0 doubles as "not set" because it is never
    /// written.
    /// </summary>
    private int race_;
    /// <summary>种族</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Race {
      get { return race_; }
      set {
        race_ = value;
      }
    }

    public const int LevelFieldNumber = 4;
    private int level_;
    /// <summary>等级</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public const int FrameIDFieldNumber = 5;
    private int frameID_;
    /// <summary>头像框</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FrameID {
      get { return frameID_; }
      set {
        frameID_ = value;
      }
    }

    public const int VipLevelFieldNumber = 6;
    private int vipLevel_;
    /// <summary>VIP等级</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int VipLevel {
      get { return vipLevel_; }
      set {
        vipLevel_ = value;
      }
    }

    public const int MainDungeonLayerFieldNumber = 7;
    private int mainDungeonLayer_;
    /// <summary>主线层数</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MainDungeonLayer {
      get { return mainDungeonLayer_; }
      set {
        mainDungeonLayer_ = value;
      }
    }

    public const int HeadIDFieldNumber = 8;
    private int headID_;
    /// <summary>头像</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HeadID {
      get { return headID_; }
      set {
        headID_ = value;
      }
    }

    public const int TitleIDFieldNumber = 9;
    /// <summary>
    /// TitleID (field 9, tag 72) and WearTitle (field 12, tag 96) are separate fields, so setting
    /// one leaves the other unchanged.
    /// </summary>
    private int titleID_;
    /// <summary>觉醒</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TitleID {
      get { return titleID_; }
      set {
        titleID_ = value;
      }
    }

    public const int MainDungeonWaveFieldNumber = 10;
    private int mainDungeonWave_;
    /// <summary>主线波数</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MainDungeonWave {
      get { return mainDungeonWave_; }
      set {
        mainDungeonWave_ = value;
      }
    }

    public const int GuildNameFieldNumber = 11;
    /// <summary>
    /// An empty guild name is left out on write and reads back the same as an absent one.
    /// </summary>
    private pb::ByteString guildName_ = pb::ByteString.Empty;
    /// <summary>帮派名</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString GuildName {
      get { return guildName_; }
      set {
        guildName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int WearTitleFieldNumber = 12;
    private int wearTitle_;
    /// <summary>佩戴称号</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WearTitle {
      get { return wearTitle_; }
      set {
        wearTitle_ = value;
      }
    }

    public const int BubbleIDFieldNumber = 13;
    private int bubbleID_;
    /// <summary>聊天气泡</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BubbleID {
      get { return bubbleID_; }
      set {
        bubbleID_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Written whenever the reference is non-null, even if every field inside it holds its
      // default.
      if (targetID_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(TargetID);
      }
      if (TargetName.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(TargetName);
      }
      // Every integer below follows the same rule: 0 is skipped, and a value is written as one tag
      // byte plus a varint.
      if (Race != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Race);
      }
      if (Level != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Level);
      }
      if (FrameID != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(FrameID);
      }
      if (VipLevel != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(VipLevel);
      }
      if (MainDungeonLayer != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(MainDungeonLayer);
      }
      if (HeadID != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(HeadID);
      }
      if (TitleID != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(TitleID);
      }
      if (MainDungeonWave != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(MainDungeonWave);
      }
      if (GuildName.Length != 0) {
        // Tag 90 is field 11 with wire type 2, which is why it breaks the run of varint tags.
        output.WriteRawTag(90);
        output.WriteBytes(GuildName);
      }
      if (WearTitle != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(WearTitle);
      }
      if (BubbleID != 0) {
        // Tag 104 is still below 128, so the tag fits in one byte, which the "1 +" terms in
        // CalculateSize depend on.
        output.WriteRawTag(104);
        output.WriteInt32(BubbleID);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Must test exactly the same conditions as WriteTo; if the two differ, the computed size no
      // longer matches the bytes written.
      if (targetID_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TargetID);
      }
      if (TargetName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(TargetName);
      }
      if (Race != 0) {
        // E.g. Race 5 is one varint byte, giving 1 + 1 = 2, while a negative Race costs 1 + 10 =
        // 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Race);
      }
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (FrameID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(FrameID);
      }
      if (VipLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(VipLevel);
      }
      if (MainDungeonLayer != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MainDungeonLayer);
      }
      if (HeadID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(HeadID);
      }
      if (TitleID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TitleID);
      }
      if (MainDungeonWave != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MainDungeonWave);
      }
      if (GuildName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(GuildName);
      }
      if (WearTitle != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WearTitle);
      }
      if (BubbleID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BubbleID);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Runs until ReadTag returns 0 at the end of the input.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised tags are skipped and not kept, so they are lost if the profile is
            // written again.
            input.SkipLastField();
            break;
          case 10: {
            // An existing targetID_ is reused, so repeated tag-10 records merge into it rather
            // than replace it.
            if (targetID_ == null) {
              targetID_ = new HeroIDProto();
            }
            input.ReadMessage(targetID_);
            break;
          }
          case 18: {
            TargetName = input.ReadBytes();
            break;
          }
          case 24: {
            // Scalar fields are overwritten, so the last occurrence of a tag decides the value.
            Race = input.ReadInt32();
            break;
          }
          case 32: {
            Level = input.ReadInt32();
            break;
          }
          case 40: {
            FrameID = input.ReadInt32();
            break;
          }
          case 48: {
            VipLevel = input.ReadInt32();
            break;
          }
          case 56: {
            MainDungeonLayer = input.ReadInt32();
            break;
          }
          case 64: {
            HeadID = input.ReadInt32();
            break;
          }
          case 72: {
            TitleID = input.ReadInt32();
            break;
          }
          case 80: {
            MainDungeonWave = input.ReadInt32();
            break;
          }
          case 90: {
            GuildName = input.ReadBytes();
            break;
          }
          case 96: {
            WearTitle = input.ReadInt32();
            break;
          }
          case 104: {
            BubbleID = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

}
