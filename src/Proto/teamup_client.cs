/*
 * Protobuf message classes for team-up layer progress, titles, typed value lists, VIP level and
 * task data, and wheels. Each class writes itself with WriteTo, reports its encoded byte count
 * with CalculateSize, and fills itself from a stream with MergeFrom. Scalar fields equal to zero,
 * false or empty are never written, following proto3 defaults. Several messages nest others:
 * TitlesProto holds TitleProto and TitleLevelProto lists, VipDataProto holds VipLevelProto,
 * VipDailyTaskProto and VipMainTaskProto, and these reach VipTaskProgressProto. WriteTo and
 * CalculateSize must agree byte for byte, because a parent writes the child's CalculateSize as the
 * length prefix before the child's body.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;

namespace Proto {

  #region Messages
  /// <summary>
  /// Carries two int32 fields, numbers 1 and 2, both encoded as varints.
  /// </summary>
  public sealed class TeamUpClientLayerProto : ProtoMessage<TeamUpClientLayerProto>, pb::IMessage<TeamUpClientLayerProto>
  {
    /// <summary>
    /// The factory builds an empty instance, which the library then fills by calling MergeFrom; the
    /// same pattern holds for every Parser in this file.
    /// </summary>
    private static readonly pb::MessageParser<TeamUpClientLayerProto> _parser = new pb::MessageParser<TeamUpClientLayerProto>(() => new TeamUpClientLayerProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TeamUpClientLayerProto> Parser { get { return _parser; } }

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

    /// <summary>Field number for the "maxLayer" field.</summary>
    public const int MaxLayerFieldNumber = 2;
    private int maxLayer_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MaxLayer {
      get { return maxLayer_; }
      set {
        maxLayer_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Tag 8 is field number 1 shifted left three bits with wire type 0 (varint). A zero Stage is
      // skipped, and a reader that finds no field 1 leaves it at its default of 0, so both cases
      // decode the same.
      if (Stage != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Stage);
      }
      if (MaxLayer != 0) {
        // Tag 16 is field 2 with wire type 0.
        output.WriteRawTag(16);
        output.WriteInt32(MaxLayer);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Each branch counts exactly the bytes its matching branch in WriteTo emits. For example,
      // Stage 5 gives 1 tag byte plus 1 varint byte, so 2. Stage 300 gives 1 plus 2, so 3. Stage
      // -1 gives 1 plus 10, so 11, because a negative int32 is sign-extended to a ten-byte varint.
      int size = 0;
      if (Stage != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Stage);
      }
      if (MaxLayer != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MaxLayer);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 when the input or the enclosing length limit is used up, which ends the
      // loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and not kept, so a later WriteTo will not reproduce them.
            input.SkipLastField();
            break;
          case 8: {
            // If field 1 appears more than once, each read overwrites the last, so the final
            // occurrence wins.
            Stage = input.ReadInt32();
            break;
          }
          case 16: {
            MaxLayer = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Uses field numbers 6 to 9: an int32, a bytes field and two repeated message lists.
  /// </summary>
  public sealed class TitlesProto : ProtoMessage<TitlesProto>, pb::IMessage<TitlesProto>
  {
    private static readonly pb::MessageParser<TitlesProto> _parser = new pb::MessageParser<TitlesProto>(() => new TitlesProto());
    /// <summary>
    /// Tag 66 is field 8 with wire type 2 (length-delimited). Each list element is written under
    /// its own tag and length prefix.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.TitleProto> _repeated_titles_codec = pb::FieldCodec.ForMessage(66, global::Proto.TitleProto.Parser);
    private static readonly pb::FieldCodec<global::Proto.TitleLevelProto> _repeated_titleLvs_codec = pb::FieldCodec.ForMessage(74, global::Proto.TitleLevelProto.Parser);
    /// <summary>
    /// Starts as ByteString.Empty rather than null, so the Length checks in WriteTo and
    /// CalculateSize need no null test.
    /// </summary>
    private pb::ByteString actStatus_ = pb::ByteString.Empty;
    private readonly pbc::RepeatedField<global::Proto.TitleProto> titles_ = new pbc::RepeatedField<global::Proto.TitleProto>();
    private readonly pbc::RepeatedField<global::Proto.TitleLevelProto> titleLvs_ = new pbc::RepeatedField<global::Proto.TitleLevelProto>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TitlesProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "wear" field.</summary>
    public const int WearFieldNumber = 6;
    private int wear_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Wear {
      get { return wear_; }
      set {
        wear_ = value;
      }
    }

    /// <summary>Field number for the "actStatus" field.</summary>
    public const int ActStatusFieldNumber = 7;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString ActStatus {
      get { return actStatus_; }
      set {
        // Assigning null throws ArgumentNullException. Use ByteString.Empty to clear the field,
        // which also stops it from being written.
        actStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "titles" field.</summary>
    public const int TitlesFieldNumber = 8;
    /// <summary>
    /// List properties have no setter. Callers add to or clear the returned list, which stays the
    /// same instance for the object's whole lifetime.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.TitleProto> Titles {
      get { return titles_; }
    }

    /// <summary>Field number for the "titleLvs" field.</summary>
    public const int TitleLvsFieldNumber = 9;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.TitleLevelProto> TitleLvs {
      get { return titleLvs_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Wear != 0) {
        output.WriteRawTag(48);
        output.WriteInt32(Wear);
      }
      // Tag 58 is field 7, length-delimited. The field is sent only when it holds at least one
      // byte.
      if (ActStatus.Length != 0) {
        output.WriteRawTag(58);
        output.WriteBytes(ActStatus);
      }
      // An empty list writes nothing. The lists follow the scalars so that output stays in
      // field-number order.
      titles_.WriteTo(output, _repeated_titles_codec);
      titleLvs_.WriteTo(output, _repeated_titleLvs_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Wear != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Wear);
      }
      if (ActStatus.Length != 0) {
        // ComputeBytesSize counts the length prefix as well as the data. A 3-byte ActStatus
        // therefore adds 1 + (1 + 3) = 5.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ActStatus);
      }
      size += titles_.CalculateSize(_repeated_titles_codec);
      size += titleLvs_.CalculateSize(_repeated_titleLvs_codec);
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
          case 48: {
            Wear = input.ReadInt32();
            break;
          }
          case 58: {
            // ReadBytes replaces any earlier value rather than appending to it.
            ActStatus = input.ReadBytes();
            break;
          }
          case 66: {
            // AddEntriesFrom appends, so merging into an object that already has titles keeps the
            // old entries and adds the new ones after them.
            titles_.AddEntriesFrom(input, _repeated_titles_codec);
            break;
          }
          case 74: {
            titleLvs_.AddEntriesFrom(input, _repeated_titleLvs_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds an int32 Id and an int64 OverTime as fields 1 and 2.
  /// </summary>
  public sealed class TitleProto : ProtoMessage<TitleProto>, pb::IMessage<TitleProto>
  {
    private static readonly pb::MessageParser<TitleProto> _parser = new pb::MessageParser<TitleProto>(() => new TitleProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TitleProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "overTime" field.</summary>
    public const int OverTimeFieldNumber = 2;
    private long overTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long OverTime {
      get { return overTime_; }
      set {
        overTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (OverTime != 0L) {
        output.WriteRawTag(16);
        // OverTime is written as a plain int64 varint, and only when it is not 0L.
        output.WriteInt64(OverTime);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (OverTime != 0L) {
        // For example, an OverTime of 1,000,000 needs 20 bits, which is three 7-bit varint groups,
        // so this adds 1 + 3 = 4.
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(OverTime);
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
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            // A negative OverTime still decodes correctly, but it cost ten bytes on the wire.
            OverTime = input.ReadInt64();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Same layout as TitleProto, except that field 2 is the int32 Lv rather than an int64.
  /// </summary>
  public sealed class TitleLevelProto : ProtoMessage<TitleLevelProto>, pb::IMessage<TitleLevelProto>
  {
    private static readonly pb::MessageParser<TitleLevelProto> _parser = new pb::MessageParser<TitleLevelProto>(() => new TitleLevelProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<TitleLevelProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "id" field.</summary>
    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    /// <summary>Field number for the "lv" field.</summary>
    public const int LvFieldNumber = 2;
    private int lv_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Lv {
      get { return lv_; }
      set {
        lv_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      // Tag 16 is field 2 varint; a zero Lv is omitted.
      if (Lv != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Lv);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Lv != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Lv);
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
            Id = input.ReadInt32();
            break;
          }
          case 16: {
            Lv = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a repeated int32 list as field 1 and a repeated BigIntProto list as field 2. Nothing in
  /// this class ties Type entries to Value entries by index or checks that the two lists are the
  /// same length.
  /// </summary>
  public sealed class ValuesProto : ProtoMessage<ValuesProto>, pb::IMessage<ValuesProto>
  {
    private static readonly pb::MessageParser<ValuesProto> _parser = new pb::MessageParser<ValuesProto>(() => new ValuesProto());
    /// <summary>
    /// Tag 10 is field 1 with wire type 2, so the ints are written packed: one tag, one length,
    /// then all the varints together.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_type_codec = pb::FieldCodec.ForInt32(10);
    private static readonly pb::FieldCodec<global::Proto.BigIntProto> _repeated_value_codec = pb::FieldCodec.ForMessage(18, global::Proto.BigIntProto.Parser);
    private readonly pbc::RepeatedField<int> type_ = new pbc::RepeatedField<int>();
    private readonly pbc::RepeatedField<global::Proto.BigIntProto> value_ = new pbc::RepeatedField<global::Proto.BigIntProto>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ValuesProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Type {
      get { return type_; }
    }

    /// <summary>Field number for the "value" field.</summary>
    public const int ValueFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.BigIntProto> Value {
      get { return value_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // For example, Type {1, 2, 3} writes tag 10, length 3, then the bytes 1, 2, 3, for 5 bytes
      // in all. An empty list writes nothing.
      type_.WriteTo(output, _repeated_type_codec);
      value_.WriteTo(output, _repeated_value_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // The packed size includes the single tag and the length prefix, not a tag per element.
      size += type_.CalculateSize(_repeated_type_codec);
      size += value_.CalculateSize(_repeated_value_codec);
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
          // Both the packed form (tag 10) and the unpacked form (tag 8, one varint per tag) are
          // accepted. AddEntriesFrom decodes each one according to the tag just read, and both
          // append to Type.
          case 10:
          case 8: {
            type_.AddEntriesFrom(input, _repeated_type_codec);
            break;
          }
          case 18: {
            // Each BigIntProto arrives under its own tag 18 and is appended in the order received.
            value_.AddEntriesFrom(input, _repeated_value_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds two optional nested messages, fields 1 and 2, and a list of VipMainTaskProto as field 3.
  /// </summary>
  public sealed class VipDataProto : ProtoMessage<VipDataProto>, pb::IMessage<VipDataProto>
  {
    private static readonly pb::MessageParser<VipDataProto> _parser = new pb::MessageParser<VipDataProto>(() => new VipDataProto());
    private static readonly pb::FieldCodec<global::Proto.VipMainTaskProto> _repeated_mainTaskData_codec = pb::FieldCodec.ForMessage(26, global::Proto.VipMainTaskProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.VipMainTaskProto> mainTaskData_ = new pbc::RepeatedField<global::Proto.VipMainTaskProto>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VipDataProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "levelData" field.</summary>
    public const int LevelDataFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent. The getter never creates an instance, so callers must check
    /// for null before reading nested fields.
    /// </summary>
    private global::Proto.VipLevelProto levelData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.VipLevelProto LevelData {
      get { return levelData_; }
      set {
        levelData_ = value;
      }
    }

    /// <summary>Field number for the "dailyTaskData" field.</summary>
    public const int DailyTaskDataFieldNumber = 2;
    private global::Proto.VipDailyTaskProto dailyTaskData_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.VipDailyTaskProto DailyTaskData {
      get { return dailyTaskData_; }
      set {
        dailyTaskData_ = value;
      }
    }

    /// <summary>Field number for the "mainTaskData" field.</summary>
    public const int MainTaskDataFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.VipMainTaskProto> MainTaskData {
      get { return mainTaskData_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Only null is tested here. A non-null but empty VipLevelProto is still written as tag 10
      // plus a zero length byte, which is 2 bytes.
      if (levelData_ != null) {
        output.WriteRawTag(10);
        output.WriteMessage(LevelData);
      }
      if (dailyTaskData_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(DailyTaskData);
      }
      mainTaskData_.WriteTo(output, _repeated_mainTaskData_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (levelData_ != null) {
        // ComputeMessageSize adds the nested length prefix to the child's CalculateSize. For
        // example, a LevelData with only Level 3 has a 2-byte body, so this adds 1 + (1 + 2) = 4.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(LevelData);
      }
      if (dailyTaskData_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(DailyTaskData);
      }
      size += mainTaskData_.CalculateSize(_repeated_mainTaskData_codec);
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
            // The instance is created on the first occurrence only. A later field 1 is merged into
            // the same object, so its scalars overwrite and its bytes field is replaced.
            if (levelData_ == null) {
              levelData_ = new global::Proto.VipLevelProto();
            }
            // ReadMessage reads the length prefix, limits input to that many bytes, and runs the
            // nested MergeFrom within that limit.
            input.ReadMessage(levelData_);
            break;
          }
          case 18: {
            if (dailyTaskData_ == null) {
              dailyTaskData_ = new global::Proto.VipDailyTaskProto();
            }
            input.ReadMessage(dailyTaskData_);
            break;
          }
          case 26: {
            mainTaskData_.AddEntriesFrom(input, _repeated_mainTaskData_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds two int32 fields, Level and Exp, plus a bytes field, PrizeStatus, as fields 1 to 3.
  /// </summary>
  public sealed class VipLevelProto : ProtoMessage<VipLevelProto>, pb::IMessage<VipLevelProto>
  {
    private static readonly pb::MessageParser<VipLevelProto> _parser = new pb::MessageParser<VipLevelProto>(() => new VipLevelProto());
    private pb::ByteString prizeStatus_ = pb::ByteString.Empty;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VipLevelProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "level" field.</summary>
    public const int LevelFieldNumber = 1;
    private int level_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>Field number for the "exp" field.</summary>
    public const int ExpFieldNumber = 2;
    private int exp_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Exp {
      get { return exp_; }
      set {
        exp_ = value;
      }
    }

    /// <summary>Field number for the "prizeStatus" field.</summary>
    public const int PrizeStatusFieldNumber = 3;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString PrizeStatus {
      get { return prizeStatus_; }
      set {
        // Rejects null, as the other ByteString setters in this file do.
        prizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Level != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Level);
      }
      if (Exp != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Exp);
      }
      // Tag 26 is field 3, length-delimited. An empty PrizeStatus is not written.
      if (PrizeStatus.Length != 0) {
        output.WriteRawTag(26);
        output.WriteBytes(PrizeStatus);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Level != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
      }
      if (Exp != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exp);
      }
      if (PrizeStatus.Length != 0) {
        // As with every bytes field here, the count covers the tag, the length varint and the
        // data.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(PrizeStatus);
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
            Level = input.ReadInt32();
            break;
          }
          case 16: {
            Exp = input.ReadInt32();
            break;
          }
          case 26: {
            PrizeStatus = input.ReadBytes();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Puts the bytes field first as field 1 (tag 10), with the progress list as field 2 (tag 18).
  /// </summary>
  public sealed class VipDailyTaskProto : ProtoMessage<VipDailyTaskProto>, pb::IMessage<VipDailyTaskProto>
  {
    private static readonly pb::MessageParser<VipDailyTaskProto> _parser = new pb::MessageParser<VipDailyTaskProto>(() => new VipDailyTaskProto());
    private static readonly pb::FieldCodec<global::Proto.VipTaskProgressProto> _repeated_progresses_codec = pb::FieldCodec.ForMessage(18, global::Proto.VipTaskProgressProto.Parser);
    private pb::ByteString prizeStatus_ = pb::ByteString.Empty;
    private readonly pbc::RepeatedField<global::Proto.VipTaskProgressProto> progresses_ = new pbc::RepeatedField<global::Proto.VipTaskProgressProto>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VipDailyTaskProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "prizeStatus" field.</summary>
    public const int PrizeStatusFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString PrizeStatus {
      get { return prizeStatus_; }
      set {
        prizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "progresses" field.</summary>
    public const int ProgressesFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.VipTaskProgressProto> Progresses {
      get { return progresses_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (PrizeStatus.Length != 0) {
        output.WriteRawTag(10);
        output.WriteBytes(PrizeStatus);
      }
      // Each VipTaskProgressProto is written as its own tag-18 length-delimited entry.
      progresses_.WriteTo(output, _repeated_progresses_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (PrizeStatus.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(PrizeStatus);
      }
      size += progresses_.CalculateSize(_repeated_progresses_codec);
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
            PrizeStatus = input.ReadBytes();
            break;
          }
          case 18: {
            // Appends, so progress entries from several occurrences or merges accumulate.
            progresses_.AddEntriesFrom(input, _repeated_progresses_codec);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds a bool as field 1 and a single VipTaskProgressProto, not a list, as field 2.
  /// </summary>
  public sealed class VipMainTaskProto : ProtoMessage<VipMainTaskProto>, pb::IMessage<VipMainTaskProto>
  {
    private static readonly pb::MessageParser<VipMainTaskProto> _parser = new pb::MessageParser<VipMainTaskProto>(() => new VipMainTaskProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VipMainTaskProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "prizeStatus" field.</summary>
    public const int PrizeStatusFieldNumber = 1;
    private bool prizeStatus_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool PrizeStatus {
      get { return prizeStatus_; }
      set {
        prizeStatus_ = value;
      }
    }

    /// <summary>Field number for the "progresses" field.</summary>
    public const int ProgressesFieldNumber = 2;
    private global::Proto.VipTaskProgressProto progresses_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Proto.VipTaskProgressProto Progresses {
      get { return progresses_; }
      set {
        progresses_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Only true is written, because false is the proto3 default.
      if (PrizeStatus != false) {
        output.WriteRawTag(8);
        output.WriteBool(PrizeStatus);
      }
      if (progresses_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Progresses);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (PrizeStatus != false) {
        // A true bool always encodes as one tag byte plus one varint byte holding 1, giving 2.
        size += 1 + 1;
      }
      if (progresses_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Progresses);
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
            PrizeStatus = input.ReadBool();
            break;
          }
          case 18: {
            // The nested message is created once, and repeated occurrences merge into it rather
            // than replacing it.
            if (progresses_ == null) {
              progresses_ = new global::Proto.VipTaskProgressProto();
            }
            input.ReadMessage(progresses_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Holds two int32 varint fields, Progress and TaskId.
  /// </summary>
  public sealed class VipTaskProgressProto : ProtoMessage<VipTaskProgressProto>, pb::IMessage<VipTaskProgressProto>
  {
    private static readonly pb::MessageParser<VipTaskProgressProto> _parser = new pb::MessageParser<VipTaskProgressProto>(() => new VipTaskProgressProto());

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<VipTaskProgressProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "progress" field.</summary>
    public const int ProgressFieldNumber = 1;
    private int progress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Progress {
      get { return progress_; }
      set {
        progress_ = value;
      }
    }

    /// <summary>Field number for the "taskId" field.</summary>
    public const int TaskIdFieldNumber = 2;
    private int taskId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TaskId {
      get { return taskId_; }
      set {
        taskId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Progress != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Progress);
      }
      if (TaskId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(TaskId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // For example, a Progress of 150 needs two varint bytes because it exceeds 127, so this adds
      // 1 + 2 = 3.
      if (Progress != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Progress);
      }
      if (TaskId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TaskId);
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
            Progress = input.ReadInt32();
            break;
          }
          case 16: {
            TaskId = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Wraps a single repeated WheelProto list as field 1. An empty list makes CalculateSize 0 and
  /// WriteTo write nothing.
  /// </summary>
  public sealed class WheelsProto : ProtoMessage<WheelsProto>, pb::IMessage<WheelsProto>
  {
    private static readonly pb::MessageParser<WheelsProto> _parser = new pb::MessageParser<WheelsProto>(() => new WheelsProto());
    /// <summary>
    /// Tag 10 is field 1, length-delimited, and is used once per WheelProto element.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.WheelProto> _repeated_wheel_codec = pb::FieldCodec.ForMessage(10, global::Proto.WheelProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.WheelProto> wheel_ = new pbc::RepeatedField<global::Proto.WheelProto>();

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<WheelsProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "Wheel" field.</summary>
    public const int WheelFieldNumber = 1;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.WheelProto> Wheel {
      get { return wheel_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      wheel_.WriteTo(output, _repeated_wheel_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += wheel_.CalculateSize(_repeated_wheel_codec);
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
            // Each tag-10 occurrence adds one parsed WheelProto to the end of the list.
            wheel_.AddEntriesFrom(input, _repeated_wheel_codec);
            break;
          }
        }
      }
    }

  }

  #endregion
}
