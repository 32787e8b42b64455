/*
 * Defines three nested protobuf messages. The outer record holds id, scene, level and int64
 * requirement scalars, repeated index, member and online lists, and privacy and layer values. Each
 * member entry wraps a HeroProfileProto, an Arena3V3SectionId and an optional TeamUpClientProto.
 * That record carries stage, layer and a repeated TeamUpClientLayerProto list. Each class writes
 * by hand: WriteTo skips default scalars and null sub-messages, CalculateSize must mirror it, and
 * MergeFrom loops over raw tags until the input ends. Children are parsed through their static
 * Parser or into a lazily created instance.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  #region Messages
  public sealed class TeamClientProto : ProtoMessage<TeamClientProto>, pb::IMessage<TeamClientProto> {
    private static readonly pb::MessageParser<TeamClientProto> _parser = new pb::MessageParser<TeamClientProto>(() => new TeamClientProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TeamClientProto> Parser { get { return _parser; } }

    public TeamClientProto() {
    }

    /// <summary>Field number for the "teamID" field.</summary>
    public const int TeamIDFieldNumber = 1;
    private int teamID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TeamID {
      get { return teamID_; }
      set {
        teamID_ = value;
      }
    }

    /// <summary>Field number for the "sceneCfgID" field.</summary>
    public const int SceneCfgIDFieldNumber = 2;
    private int sceneCfgID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int SceneCfgID {
      get { return sceneCfgID_; }
      set {
        sceneCfgID_ = value;
      }
    }

    /// <summary>Field number for the "requireLevel" field.</summary>
    public const int RequireLevelFieldNumber = 3;
    private int requireLevel_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int RequireLevel {
      get { return requireLevel_; }
      set {
        requireLevel_ = value;
      }
    }

    /// <summary>Field number for the "requirePower" field.</summary>
    public const int RequirePowerFieldNumber = 4;
    /// <summary>
    /// Tag 32 is field 4 as a varint; WriteInt64 encodes the full 64-bit value, so values beyond
    /// int range survive the round trip.
    /// </summary>
    private long requirePower_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long RequirePower {
      get { return requirePower_; }
      set {
        requirePower_ = value;
      }
    }

    /// <summary>Field number for the "idx" field.</summary>
    public const int IdxFieldNumber = 5;
    /// <summary>
    /// Packed codec for field 5: tag 42 (5 &lt;&lt; 3 | 2) writes all indices as one
    /// length-prefixed run of varints.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_idx_codec
        = pb::FieldCodec.ForInt32(42);
    /// <summary>
    /// Readonly; callers fill it in place, and parsing appends rather than replaces.
    /// </summary>
    private readonly pbc::RepeatedField<int> idx_ = new pbc::RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Idx {
      get { return idx_; }
    }

    /// <summary>Field number for the "member" field.</summary>
    public const int MemberFieldNumber = 6;
    /// <summary>
    /// Codec for field 6 as length-delimited messages with tag 50; each member gets its own tag and
    /// length prefix and is parsed through TeamMemberClientProto.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.TeamMemberClientProto> _repeated_member_codec
        = pb::FieldCodec.ForMessage(50, global::Proto.TeamMemberClientProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.TeamMemberClientProto> member_ = new pbc::RepeatedField<global::Proto.TeamMemberClientProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.TeamMemberClientProto> Member {
      get { return member_; }
    }

    /// <summary>Field number for the "online" field.</summary>
    public const int OnlineFieldNumber = 7;
    /// <summary>
    /// Packed bool codec for field 7 with tag 58; each value takes one byte, so three flags encode
    /// as tag, length 3, then three bytes, five bytes in all.
    /// </summary>
    private static readonly pb::FieldCodec<bool> _repeated_online_codec
        = pb::FieldCodec.ForBool(58);
    private readonly pbc::RepeatedField<bool> online_ = new pbc::RepeatedField<bool>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<bool> Online {
      get { return online_; }
    }

    /// <summary>Field number for the "isPrivate" field.</summary>
    public const int IsPrivateFieldNumber = 8;
    private bool isPrivate_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsPrivate {
      get { return isPrivate_; }
      set {
        isPrivate_ = value;
      }
    }

    /// <summary>Field number for the "layer" field.</summary>
    public const int LayerFieldNumber = 9;
    private int layer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Layer {
      get { return layer_; }
      set {
        layer_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields are written in number order 1 to 9; scalars equal to 0 or false are omitted, and
      // the three lists produce bytes only when non-empty.
      if (TeamID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(TeamID);
      }
      if (SceneCfgID != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(SceneCfgID);
      }
      if (RequireLevel != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(RequireLevel);
      }
      if (RequirePower != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(RequirePower);
      }
      idx_.WriteTo(output, _repeated_idx_codec);
      member_.WriteTo(output, _repeated_member_codec);
      // Unlike idx_, whose entries take a varint of varying length each, every online_ value is
      // exactly one byte inside the packed run.
      online_.WriteTo(output, _repeated_online_codec);
      if (IsPrivate != false) {
        output.WriteRawTag(64);
        output.WriteBool(IsPrivate);
      }
      if (Layer != 0) {
        output.WriteRawTag(72);
        output.WriteInt32(Layer);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TeamID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TeamID);
      }
      if (SceneCfgID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SceneCfgID);
      }
      if (RequireLevel != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(RequireLevel);
      }
      // ComputeInt64Size counts 1 to 10 bytes by magnitude, and a negative value always costs 10,
      // so -1 gives 1 + 10 = 11.
      if (RequirePower != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(RequirePower);
      }
      size += idx_.CalculateSize(_repeated_idx_codec);
      size += member_.CalculateSize(_repeated_member_codec);
      // For the packed lists these calls include the tag and length prefix only when the list is
      // non-empty; for member_ they count one tag, prefix and body per element.
      size += online_.CalculateSize(_repeated_online_codec);
      if (IsPrivate != false) {
        size += 1 + 1;
      }
      if (Layer != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Layer);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Scalars take the last value seen for their tag; lists append.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            TeamID = input.ReadInt32();
            break;
          }
          case 16: {
            SceneCfgID = input.ReadInt32();
            break;
          }
          case 24: {
            RequireLevel = input.ReadInt32();
            break;
          }
          case 32: {
            RequirePower = input.ReadInt64();
            break;
          }
          // Tag 42 is the packed form of idx and 40 the unpacked single-varint form; both append
          // to the same list, so mixed encodings in one input merge into one sequence.
          case 42:
          case 40: {
            idx_.AddEntriesFrom(input, _repeated_idx_codec);
            break;
          }
          case 50: {
            member_.AddEntriesFrom(input, _repeated_member_codec);
            break;
          }
          // Same for online: 58 is packed and 56 carries one bool per tag.
          case 58:
          case 56: {
            online_.AddEntriesFrom(input, _repeated_online_codec);
            break;
          }
          case 64: {
            IsPrivate = input.ReadBool();
            break;
          }
          case 72: {
            Layer = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  public sealed class TeamMemberClientProto : ProtoMessage<TeamMemberClientProto>, pb::IMessage<TeamMemberClientProto> {
    private static readonly pb::MessageParser<TeamMemberClientProto> _parser = new pb::MessageParser<TeamMemberClientProto>(() => new TeamMemberClientProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TeamMemberClientProto> Parser { get { return _parser; } }

    public TeamMemberClientProto() {
    }

    /// <summary>Field number for the "member" field.</summary>
    public const int MemberFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent: WriteTo and CalculateSize skip it, and the setter accepts
    /// null to clear it.
    /// </summary>
    private global::Proto.HeroProfileProto member_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.HeroProfileProto Member {
      get { return member_; }
      set {
        member_ = value;
      }
    }

    /// <summary>Field number for the "arena3V3SectionId" field.</summary>
    public const int Arena3V3SectionIdFieldNumber = 2;
    private int arena3V3SectionId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Arena3V3SectionId {
      get { return arena3V3SectionId_; }
      set {
        arena3V3SectionId_ = value;
      }
    }

    /// <summary>Field number for the "teamUp" field.</summary>
    public const int TeamUpFieldNumber = 3;
    /// <summary>
    /// Optional sub-message under the same null-means-absent rule as member_.
    /// </summary>
    private global::Proto.TeamUpClientProto teamUp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.TeamUpClientProto TeamUp {
      get { return teamUp_; }
      set {
        teamUp_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 10 is field 1, length-delimited; WriteMessage writes a varint length before the nested
      // body.
      if (member_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(Member);
      }
      if (Arena3V3SectionId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Arena3V3SectionId);
      }
      if (teamUp_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(TeamUp);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (member_ != null) {
        // ComputeMessageSize covers the length prefix plus the nested message's own size, and the
        // 1 is the tag byte; a nested body of 20 bytes costs 1 + 1 + 20 = 22.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Member);
      }
      if (Arena3V3SectionId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Arena3V3SectionId);
      }
      if (teamUp_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(TeamUp);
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
            // The sub-message is created only on first sight; later tag-10 records merge into the
            // same instance, so fields from separate records combine instead of the last record
            // replacing the whole object.
            if (member_ == null) {
              member_ = new global::Proto.HeroProfileProto();
            }
            input.ReadMessage(member_);
            break;
          }
          case 16: {
            Arena3V3SectionId = input.ReadInt32();
            break;
          }
          case 26: {
            // Same lazy creation and merge rule for teamUp_ under tag 26.
            if (teamUp_ == null) {
              teamUp_ = new global::Proto.TeamUpClientProto();
            }
            input.ReadMessage(teamUp_);
            break;
          }
        }
      }
    }

  }

  public sealed class TeamUpClientProto : ProtoMessage<TeamUpClientProto>, pb::IMessage<TeamUpClientProto> {
    private static readonly pb::MessageParser<TeamUpClientProto> _parser = new pb::MessageParser<TeamUpClientProto>(() => new TeamUpClientProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TeamUpClientProto> Parser { get { return _parser; } }

    public TeamUpClientProto() {
    }

    /// <summary>Field number for the "stage" field.</summary>
    public const int StageFieldNumber = 1;
    private int stage_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Stage {
      get { return stage_; }
      set {
        stage_ = value;
      }
    }

    /// <summary>Field number for the "layer" field.</summary>
    public const int LayerFieldNumber = 2;
    private int layer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Layer {
      get { return layer_; }
      set {
        layer_ = value;
      }
    }

    /// <summary>Field number for the "todayMaxLayer" field.</summary>
    public const int TodayMaxLayerFieldNumber = 3;
    /// <summary>
    /// Codec for field 3 as length-delimited messages with tag 26, parsed with
    /// TeamUpClientLayerProto.Parser, with one tag and prefix per element.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.TeamUpClientLayerProto> _repeated_todayMaxLayer_codec
        = pb::FieldCodec.ForMessage(26, global::Proto.TeamUpClientLayerProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.TeamUpClientLayerProto> todayMaxLayer_ = new pbc::RepeatedField<global::Proto.TeamUpClientLayerProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.TeamUpClientLayerProto> TodayMaxLayer {
      get { return todayMaxLayer_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Stage != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Stage);
      }
      if (Layer != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Layer);
      }
      // Written last to keep field-number order; an empty list adds no bytes.
      todayMaxLayer_.WriteTo(output, _repeated_todayMaxLayer_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Stage != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Stage);
      }
      if (Layer != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Layer);
      }
      size += todayMaxLayer_.CalculateSize(_repeated_todayMaxLayer_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Ends when ReadTag returns 0, at end of input or, when this message is nested inside
      // TeamMemberClientProto, at the end of its length prefix.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Stage = input.ReadInt32();
            break;
          }
          case 16: {
            Layer = input.ReadInt32();
            break;
          }
          // Each tag-26 record appends one element, in wire order.
          case 26: {
            todayMaxLayer_.AddEntriesFrom(input, _repeated_todayMaxLayer_codec);
            break;
          }
        }
      }
    }

  }

  #endregion
}
