/*
 * Encodes and decodes a profile record of eighteen protobuf fields: fifteen int32 values, two byte
 * strings and three nested messages, HeroIDProto, BigIntProto and GuildIdProto. WriteTo emits the
 * fields in field-number order and skips any that are zero, empty or null. CalculateSize must
 * count exactly those bytes, because a length-delimited encoding of this message declares that
 * count before the bytes that WriteTo writes. MergeFrom reads tags until the input ends, assigning
 * scalars and merging nested messages into whatever instances are already held.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {
  public sealed class HeroProfileProto : ProtoMessage<HeroProfileProto>, pb::IMessage<HeroProfileProto> {
    private static readonly pb::MessageParser<HeroProfileProto> _parser = new pb::MessageParser<HeroProfileProto>(() => new HeroProfileProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<HeroProfileProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    /// <summary>
    /// Null means absent: WriteTo and CalculateSize skip it, and MergeFrom creates an instance only
    /// when a field 1 tag arrives.
    /// </summary>
    private Proto.HeroIDProto id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Proto.HeroIDProto Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int NameFieldNumber = 2;
    /// <summary>
    /// Starts as ByteString.Empty rather than null, so the Length tests in WriteTo and
    /// CalculateSize never meet null; the setter keeps that true by throwing ArgumentNullException
    /// for null.
    /// </summary>
    private pb::ByteString name_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int RaceFieldNumber = 3;
    private int race_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Race {
      get { return race_; }
      set {
        race_ = value;
      }
    }

    public const int LevelFieldNumber = 4;
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    public const int PowerFieldNumber = 5;
    /// <summary>
    /// Only null is skipped on output, so a BigIntProto with A and B both zero is still written, as
    /// tag 42 followed by a zero length byte.
    /// </summary>
    private Proto.BigIntProto power_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Proto.BigIntProto Power {
      get { return power_; }
      set {
        power_ = value;
      }
    }

    public const int FrameIDFieldNumber = 6;
    private int frameID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FrameID {
      get { return frameID_; }
      set {
        frameID_ = value;
      }
    }

    public const int VipLevelFieldNumber = 7;
    private int vipLevel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int VipLevel {
      get { return vipLevel_; }
      set {
        vipLevel_ = value;
      }
    }

    public const int MainDungeonLayerFieldNumber = 8;
    private int mainDungeonLayer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MainDungeonLayer {
      get { return mainDungeonLayer_; }
      set {
        mainDungeonLayer_ = value;
      }
    }

    public const int HeadIDFieldNumber = 9;
    private int headID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int HeadID {
      get { return headID_; }
      set {
        headID_ = value;
      }
    }

    public const int TitleIDFieldNumber = 10;
    private int titleID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TitleID {
      get { return titleID_; }
      set {
        titleID_ = value;
      }
    }

    public const int MainDungeonWaveFieldNumber = 11;
    private int mainDungeonWave_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MainDungeonWave {
      get { return mainDungeonWave_; }
      set {
        mainDungeonWave_ = value;
      }
    }

    public const int GidFieldNumber = 12;
    /// <summary>
    /// Same null-means-absent rule as Id; tag 98 is field 12 with the length-delimited wire type.
    /// </summary>
    private Proto.GuildIdProto gid_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Proto.GuildIdProto Gid {
      get { return gid_; }
      set {
        gid_ = value;
      }
    }

    public const int GuildNameFieldNumber = 13;
    /// <summary>
    /// Same non-null rule as Name; an empty guild name and an unset one produce identical bytes.
    /// </summary>
    private pb::ByteString guildName_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString GuildName {
      get { return guildName_; }
      set {
        guildName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int WearTitleFieldNumber = 14;
    private int wearTitle_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int WearTitle {
      get { return wearTitle_; }
      set {
        wearTitle_ = value;
      }
    }

    public const int TeamUpStageFieldNumber = 15;
    private int teamUpStage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TeamUpStage {
      get { return teamUpStage_; }
      set {
        teamUpStage_ = value;
      }
    }

    public const int MeridianStageFieldNumber = 16;
    private int meridianStage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MeridianStage {
      get { return meridianStage_; }
      set {
        meridianStage_ = value;
      }
    }

    public const int ZoneIDFieldNumber = 17;
    private int zoneID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ZoneID {
      get { return zoneID_; }
      set {
        zoneID_ = value;
      }
    }

    public const int BubbleIDFieldNumber = 18;
    private int bubbleID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BubbleID {
      get { return bubbleID_; }
      set {
        bubbleID_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each one-byte tag is the field number times 8 plus the wire type, so 10 is field 1
      // length-delimited and 24 is field 3 varint.
      if (id_ != null) {
        output.WriteRawTag(10);
        // WriteMessage writes the nested message's size as a varint length and then its bytes, so
        // the nested CalculateSize has to agree with its own WriteTo.
        output.WriteMessage(Id);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(Name);
      }
      if (Race != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Race);
      }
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
      if (VipLevel != 0) {
        output.WriteRawTag(56);
        output.WriteInt32(VipLevel);
      }
      if (MainDungeonLayer != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(MainDungeonLayer);
      }
      if (HeadID != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(HeadID);
      }
      if (TitleID != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(TitleID);
      }
      if (MainDungeonWave != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(MainDungeonWave);
      }
      if (gid_ != null) {
        output.WriteRawTag(98);
        output.WriteMessage(Gid);
      }
      if (GuildName.Length != 0) {
        output.WriteRawTag(106);
        output.WriteBytes(GuildName);
      }
      if (WearTitle != 0) {
        output.WriteRawTag(112);
        output.WriteInt32(WearTitle);
      }
      if (TeamUpStage != 0) {
        output.WriteRawTag(120);
        output.WriteInt32(TeamUpStage);
      }
      if (MeridianStage != 0) {
        // Field 16 with the varint wire type gives tag 128, which takes two varint bytes, 0x80
        // then 0x01; fields 17 and 18 likewise give 136 and 144.
        output.WriteRawTag(128, 1);
        output.WriteInt32(MeridianStage);
      }
      if (ZoneID != 0) {
        output.WriteRawTag(136, 1);
        output.WriteInt32(ZoneID);
      }
      if (BubbleID != 0) {
        output.WriteRawTag(144, 1);
        output.WriteInt32(BubbleID);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (id_ != null) {
        // ComputeMessageSize counts the nested bytes plus their varint length prefix; the leading
        // 1 is the tag byte.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Id);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Name);
      }
      if (Race != 0) {
        // Example: Race = 5 costs 1 + 1 = 2 bytes, while Race = -1 is sign-extended and costs 1 +
        // 10 = 11.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Race);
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
      if (gid_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Gid);
      }
      if (GuildName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(GuildName);
      }
      if (WearTitle != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(WearTitle);
      }
      if (TeamUpStage != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TeamUpStage);
      }
      if (MeridianStage != 0) {
        // The added 2 rather than 1 reflects the two-byte tags from field 16 on; for example,
        // ZoneID = 200 costs 2 + 2 = 4 bytes.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(MeridianStage);
      }
      if (ZoneID != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(ZoneID);
      }
      if (BubbleID != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(BubbleID);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at end of input; any tag not listed, including a known field
      // number sent with another wire type, is passed over with SkipLastField.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // A repeated field 1 merges into the held HeroIDProto rather than replacing it, so an
            // instance earlier assigned through Id is modified in place.
            if (id_ == null) {
              id_ = new Proto.HeroIDProto();
            }
            input.ReadMessage(id_);
            break;
          }
          case 18: {
            // Scalar and bytes fields keep the last value read when a tag repeats.
            Name = input.ReadBytes();
            break;
          }
          case 24: {
            Race = input.ReadInt32();
            break;
          }
          case 32: {
            Level = input.ReadInt32();
            break;
          }
          case 42: {
            // Same merge-in-place rule as field 1: a second Power entry changes only the A or B
            // values it actually carries.
            if (power_ == null) {
              power_ = new Proto.BigIntProto();
            }
            input.ReadMessage(power_);
            break;
          }
          case 48: {
            FrameID = input.ReadInt32();
            break;
          }
          case 56: {
            VipLevel = input.ReadInt32();
            break;
          }
          case 64: {
            MainDungeonLayer = input.ReadInt32();
            break;
          }
          case 72: {
            HeadID = input.ReadInt32();
            break;
          }
          case 80: {
            TitleID = input.ReadInt32();
            break;
          }
          case 88: {
            MainDungeonWave = input.ReadInt32();
            break;
          }
          case 98: {
            if (gid_ == null) {
              gid_ = new Proto.GuildIdProto();
            }
            input.ReadMessage(gid_);
            break;
          }
          case 106: {
            GuildName = input.ReadBytes();
            break;
          }
          case 112: {
            WearTitle = input.ReadInt32();
            break;
          }
          case 120: {
            TeamUpStage = input.ReadInt32();
            break;
          }
          // ReadTag returns the decoded tag value, so the two bytes 0x80 0x01 arrive here as 128.
          case 128: {
            MeridianStage = input.ReadInt32();
            break;
          }
          case 136: {
            ZoneID = input.ReadInt32();
            break;
          }
          case 144: {
            BubbleID = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
