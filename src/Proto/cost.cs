/*
 * Converts cost, daily charge, discount and entrance records to and from the protobuf binary wire
 * format, with the pb alias naming the Google.Protobuf namespace for streams, codecs and parsers.
 * Each message class pairs WriteTo, which emits fields in ascending field-number order, with
 * CalculateSize, which must predict exactly the bytes WriteTo produces, and with MergeFrom, which
 * reads tags until the input ends and dispatches on each one. Wrapper messages hold repeated child
 * messages and hand their encoding to the child's static Parser through a FieldCodec, so parsing
 * descends through nesting such as EntrancesProto to EntranceProto to EntranceItemProto. Zero
 * scalars and empty strings are not written, and unrecognised tags are skipped, not kept.
 */
using pb = global::Google.Protobuf;

namespace Proto {

  #region Messages
  /// <summary>
  /// Holds three independent repeated lists: child CostItemProto messages, int32 values in Type and
  /// int64 values in Value. Nothing in this class ties the lengths of the three lists together, so
  /// any pairing by index is up to the callers that fill them.
  /// </summary>
  public sealed class CostProto : ProtoMessage<CostProto>, pb::IMessage<CostProto> {
    /// <summary>
    /// One shared parser per type; its factory lambda builds a fresh empty CostProto for every
    /// parse, and MergeFrom then fills that instance.
    /// </summary>
    private static readonly pb::MessageParser<CostProto> _parser = new pb::MessageParser<CostProto>(() => new CostProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CostProto> Parser { get { return _parser; } }

    /// <summary>
    /// A wire tag is the field number shifted left three bits, ORed with the wire type. Field 1 as
    /// a length-delimited message gives 1*8+2 = 10, field 2 packed gives 18, and field 3 packed
    /// gives 26, which matches the codec tags below.
    /// </summary>
    public const int ItemFieldNumber = 1;
    public const int TypeFieldNumber = 2;
    public const int ValueFieldNumber = 3;
    /// <summary>
    /// The list is exposed only through a getter, so callers change it in place with Add, Clear and
    /// the like; there is no setter that swaps in another list.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<CostItemProto> Item {
      get { return item_; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<int> Type {
      get { return type_; }
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<long> Value {
      get { return value_; }
    }
    /// <summary>
    /// The readonly backing lists start empty and are never null, so WriteTo and CalculateSize can
    /// call into them without null checks; an empty list writes nothing and adds zero bytes.
    /// </summary>
    private readonly global::Google.Protobuf.Collections.RepeatedField<CostItemProto> item_ = new global::Google.Protobuf.Collections.RepeatedField<CostItemProto>();
    private readonly global::Google.Protobuf.Collections.RepeatedField<int> type_ = new global::Google.Protobuf.Collections.RepeatedField<int>();
    private readonly global::Google.Protobuf.Collections.RepeatedField<long> value_ = new global::Google.Protobuf.Collections.RepeatedField<long>();
    /// <summary>
    /// Tag 10 marks each element as its own length-delimited field 1 entry, and the child Parser
    /// decodes every entry into a new CostItemProto.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.CostItemProto> _repeated_item_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.CostItemProto.Parser);
    /// <summary>
    /// Tag 18 selects the packed form for writing: one field 2 key, a byte length, then every int32
    /// as a varint. A list of 1 and 2 therefore encodes as 18, 2, 1, 2, four bytes in all.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_type_codec
        = pb::FieldCodec.ForInt32(18);
    /// <summary>
    /// Same packed layout as Type, but for field 3 with int64 varints; large values can take up to
    /// ten bytes each.
    /// </summary>
    private static readonly pb::FieldCodec<long> _repeated_value_codec
        = pb::FieldCodec.ForInt64(26);
    public CostProto() {
    }

    /// <summary>
    /// Writes the three lists in field-number order, each through its codec, so a list of messages
    /// becomes repeated tag 10 records and the scalar lists become single packed records.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      item_.WriteTo(output, _repeated_item_codec);
      type_.WriteTo(output, _repeated_type_codec);
      value_.WriteTo(output, _repeated_value_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // The sum must match WriteTo byte for byte, because callers size buffers from it before
      // writing; a change to one method needs the same change in the other.
      int size = 0;
      size += item_.CalculateSize(_repeated_item_codec);
      size += type_.CalculateSize(_repeated_type_codec);
      size += value_.CalculateSize(_repeated_value_codec);
      return size;
    }

    /// <summary>
    /// Appends to the existing lists instead of replacing them, so merging the same bytes twice
    /// doubles every list.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 once the input is exhausted, which ends the loop; a truncated or
      // malformed stream surfaces as an exception from the stream calls, not as a partial stop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Any tag not listed, including fields from a newer schema, is consumed and dropped, so
          // a parse followed by WriteTo loses those fields.
          default:
            input.SkipLastField();
            break;
          // Each tag 10 record carries one child message, so three such records in the input add
          // three CostItemProto entries.
          case 10: {
            item_.AddEntriesFrom(input, _repeated_item_codec);
            break;
          }
          // Both forms are accepted for field 2: 18 is the packed length-delimited run and 16 is a
          // single unpacked varint, and AddEntriesFrom reads either form according to the tag it
          // was given.
          case 18:
          case 16: {
            type_.AddEntriesFrom(input, _repeated_type_codec);
            break;
          }
          // Field 3 likewise accepts the packed run (26) or a lone varint (24), so input written
          // by either encoder style parses to the same list.
          case 26:
          case 24: {
            value_.AddEntriesFrom(input, _repeated_value_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// A single pair of int32 fields, Id and Count, both written as plain varints under tags 8 and 16
  /// (field 1 and field 2, wire type 0).
  /// </summary>
  public sealed class CostItemProto : ProtoMessage<CostItemProto>, pb::IMessage<CostItemProto> {
    private static readonly pb::MessageParser<CostItemProto> _parser = new pb::MessageParser<CostItemProto>(() => new CostItemProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<CostItemProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    /// <summary>
    /// Defaults to 0, and 0 is also the value left out of the output, so a reader cannot tell an Id
    /// explicitly set to 0 from one never set.
    /// </summary>
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int CountFieldNumber = 2;
    private int count_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    public CostItemProto() {
    }

    /// <summary>
    /// Writes Id and then Count, each only when non-zero; an item with both fields zero serialises
    /// to zero bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        // The tag byte goes out before the value; 8 is field 1 with the varint wire type.
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      if (Count != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Count);
      }
    }

    /// <summary>
    /// Each present field costs one tag byte plus its varint length. For Id 300 and Count 5 that is
    /// 1+2 plus 1+1, giving 5 bytes; a negative Count such as -1 takes ten varint bytes, so it
    /// would give 1+2 plus 1+10.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // The constant 1 is the tag size, which holds because field numbers up to 15 fit in a
        // single tag byte.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      if (Count != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Count);
      }
      return size;
    }

    /// <summary>
    /// For these scalar fields a repeated tag overwrites, so if the input has Id twice the last
    /// value wins.
    /// </summary>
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
            Count = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Wraps a repeated list of DailyChargeProto children under field 1, each written as its own tag
  /// 10 record.
  /// </summary>
  public sealed class DailyChargesProto : ProtoMessage<DailyChargesProto>, pb::IMessage<DailyChargesProto> {
    private static readonly pb::MessageParser<DailyChargesProto> _parser = new pb::MessageParser<DailyChargesProto>(() => new DailyChargesProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DailyChargesProto> Parser { get { return _parser; } }

    public const int ChargeFieldNumber = 1;
    private readonly global::Google.Protobuf.Collections.RepeatedField<DailyChargeProto> charge_ = new global::Google.Protobuf.Collections.RepeatedField<DailyChargeProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<DailyChargeProto> Charge {
      get { return charge_; }
    }
    /// <summary>
    /// The codec both writes each child with its length prefix and parses incoming records through
    /// DailyChargeProto.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.DailyChargeProto> _repeated_charge_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.DailyChargeProto.Parser);
    public DailyChargesProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      charge_.WriteTo(output, _repeated_charge_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += charge_.CalculateSize(_repeated_charge_codec);
      return size;
    }

    /// <summary>
    /// Each tag 10 record appends one DailyChargeProto, keeping input order; any other tag is
    /// skipped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            charge_.AddEntriesFrom(input, _repeated_charge_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Pairs a single int32 Id (field 1, tag 8) with a repeated int32 list States (field 2), which is
  /// written packed.
  /// </summary>
  public sealed class DailyChargeProto : ProtoMessage<DailyChargeProto>, pb::IMessage<DailyChargeProto> {
    private static readonly pb::MessageParser<DailyChargeProto> _parser = new pb::MessageParser<DailyChargeProto>(() => new DailyChargeProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DailyChargeProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int StatesFieldNumber = 2;
    private readonly global::Google.Protobuf.Collections.RepeatedField<int> states_ = new global::Google.Protobuf.Collections.RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<int> States {
      get { return states_; }
    }
    /// <summary>
    /// Tag 18 means States is emitted as one packed record; the States list of 0, 1 and 1 becomes
    /// 18, 3, 0, 1, 1.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_states_codec
        = pb::FieldCodec.ForInt32(18);
    public DailyChargeProto() {
    }

    /// <summary>
    /// Id comes first and is left out when zero; States follows and contributes nothing when empty.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      states_.WriteTo(output, _repeated_states_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      // The list codec counts the tag, the length prefix and every varint of a packed run, and
      // returns 0 for an empty list.
      size += states_.CalculateSize(_repeated_states_codec);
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
          // Both the packed (18) and unpacked (16) forms of field 2 append to States, so mixed
          // input accumulates into one list.
          case 18:
          case 16: {
            states_.AddEntriesFrom(input, _repeated_states_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Wraps a repeated list of DiscountProto children under field 1, with one tag 10 record per
  /// element.
  /// </summary>
  public sealed class DiscountsProto : ProtoMessage<DiscountsProto>, pb::IMessage<DiscountsProto> {
    private static readonly pb::MessageParser<DiscountsProto> _parser = new pb::MessageParser<DiscountsProto>(() => new DiscountsProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DiscountsProto> Parser { get { return _parser; } }

    public const int DiscountFieldNumber = 1;
    private readonly global::Google.Protobuf.Collections.RepeatedField<DiscountProto> discount_ = new global::Google.Protobuf.Collections.RepeatedField<DiscountProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<DiscountProto> Discount {
      get { return discount_; }
    }
    private static readonly pb::FieldCodec<global::Proto.DiscountProto> _repeated_discount_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.DiscountProto.Parser);
    public DiscountsProto() {
    }
    
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      discount_.WriteTo(output, _repeated_discount_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // The size is the sum over all children of one tag byte, a length varint and the child's own
      // CalculateSize result.
      size += discount_.CalculateSize(_repeated_discount_codec);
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
          // Each tag 10 record appends one DiscountProto; earlier entries already in the list
          // stay.
          case 10: {
            discount_.AddEntriesFrom(input, _repeated_discount_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Carries an int32 Id and a repeated int32 Count list; Count is a list here, unlike the single
  /// Count of CostItemProto.
  /// </summary>
  public sealed class DiscountProto : ProtoMessage<DiscountProto>, pb::IMessage<DiscountProto> {
    private static readonly pb::MessageParser<DiscountProto> _parser = new pb::MessageParser<DiscountProto>(() => new DiscountProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<DiscountProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int CountFieldNumber = 2;
    private readonly global::Google.Protobuf.Collections.RepeatedField<int> count_ = new global::Google.Protobuf.Collections.RepeatedField<int>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<int> Count {
      get { return count_; }
    }
    /// <summary>
    /// Field 2 is written packed under tag 18, so the Count list of 2, 4 encodes as 18, 2, 2, 4.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_count_codec
        = pb::FieldCodec.ForInt32(18);
    public DiscountProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Id is written only when non-zero, before the packed Count run.
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      count_.WriteTo(output, _repeated_count_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      size += count_.CalculateSize(_repeated_count_codec);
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
          // Accepts Count as either a packed run or single varints; repeated occurrences keep
          // appending.
          case 18:
          case 16: {
            count_.AddEntriesFrom(input, _repeated_count_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Wraps a repeated list of EntranceProto children under field 1; the property name matches the
  /// child type name, so inside this class EntranceProto names the list property.
  /// </summary>
  public sealed class EntrancesProto : ProtoMessage<EntrancesProto>, pb::IMessage<EntrancesProto> {
    private static readonly pb::MessageParser<EntrancesProto> _parser = new pb::MessageParser<EntrancesProto>(() => new EntrancesProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EntrancesProto> Parser { get { return _parser; } }

    public const int EntranceProtoFieldNumber = 1;
    private readonly global::Google.Protobuf.Collections.RepeatedField<EntranceProto> entranceProto_ = new global::Google.Protobuf.Collections.RepeatedField<EntranceProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<EntranceProto> EntranceProto {
      get { return entranceProto_; }
    }
    /// <summary>
    /// The fully qualified global::Proto.EntranceProto picks the message type, not the property of
    /// the same name.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.EntranceProto> _repeated_entranceProto_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.EntranceProto.Parser);
    public EntrancesProto() {
    }


    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      entranceProto_.WriteTo(output, _repeated_entranceProto_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // An empty list adds zero bytes, so an EntrancesProto with no entries serialises to an empty
      // buffer.
      size += entranceProto_.CalculateSize(_repeated_entranceProto_codec);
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
            // Each tag 10 record adds one parsed EntranceProto to the end of the list.
            entranceProto_.AddEntriesFrom(input, _repeated_entranceProto_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Combines an int32 Group, two int64 fields StartTime and EndTime, four strings and a repeated
  /// list of EntranceItemProto children under field 8. Tags run 8, 16, 24 for the varints, 34 to 58
  /// for the strings and 66 for the list.
  /// </summary>
  public sealed class EntranceProto : ProtoMessage<EntranceProto>, pb::IMessage<EntranceProto> {
    private static readonly pb::MessageParser<EntranceProto> _parser = new pb::MessageParser<EntranceProto>(() => new EntranceProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EntranceProto> Parser { get { return _parser; } }

    public const int GroupFieldNumber = 1;
    private int group_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Group {
      get { return group_; }
      set {
        group_ = value;
      }
    }

    public const int StartTimeFieldNumber = 2;
    private long startTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long StartTime {
      get { return startTime_; }
      set {
        startTime_ = value;
      }
    }

    public const int EndTimeFieldNumber = 3;
    private long endTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long EndTime {
      get { return endTime_; }
      set {
        endTime_ = value;
      }
    }

    public const int IconTxtFieldNumber = 4;
    /// <summary>
    /// Strings start as "" rather than null, so the Length checks in WriteTo and CalculateSize
    /// never meet a null.
    /// </summary>
    private string iconTxt_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string IconTxt {
      get { return iconTxt_; }
      set {
        // CheckNotNull throws ArgumentNullException when given null, which keeps the non-null rule
        // for the string fields; clear a field with "" instead.
        iconTxt_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int IconResFieldNumber = 5;
    private string iconRes_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string IconRes {
      get { return iconRes_; }
      set {
        iconRes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AdNameFieldNumber = 6;
    private string adName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AdName {
      get { return adName_; }
      set {
        adName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int AdResFieldNumber = 7;
    private string adRes_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string AdRes {
      get { return adRes_; }
      set {
        adRes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ItemProtoFieldNumber = 8;
    private readonly global::Google.Protobuf.Collections.RepeatedField<EntranceItemProto> itemProto_ = new global::Google.Protobuf.Collections.RepeatedField<EntranceItemProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<EntranceItemProto> ItemProto {
      get { return itemProto_; }
    }
    /// <summary>
    /// Tag 66 is field 8 with the length-delimited wire type (8*8+2), still a single tag byte
    /// because 66 is below 128.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.EntranceItemProto> _repeated_itemProto_codec
        = pb::FieldCodec.ForMessage(66, global::Proto.EntranceItemProto.Parser);
    public EntranceProto() {
    }

    /// <summary>
    /// Fields go out in ascending field-number order, each scalar only when non-zero or non-empty,
    /// and the EntranceItemProto list last.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Group != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Group);
      }
      // The 0L literal compares against the int64 default; a zero StartTime or EndTime is left out
      // and reads back as 0.
      if (StartTime != 0L) {
        output.WriteRawTag(16);
        output.WriteInt64(StartTime);
      }
      if (EndTime != 0L) {
        output.WriteRawTag(24);
        output.WriteInt64(EndTime);
      }
      // The test is on Length, so a string of only spaces is still written, while "" is left out.
      if (IconTxt.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(IconTxt);
      }
      if (IconRes.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(IconRes);
      }
      if (AdName.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(AdName);
      }
      if (AdRes.Length != 0) {
        output.WriteRawTag(58);
        output.WriteString(AdRes);
      }
      itemProto_.WriteTo(output, _repeated_itemProto_codec);
    }

    /// <summary>
    /// The string terms use ComputeStringSize, which counts the UTF-8 bytes plus their length
    /// varint. An IconTxt of "abc" costs 1 tag byte, 1 length byte and 3 data bytes, 5 in all.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Group != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Group);
      }
      if (StartTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(StartTime);
      }
      if (EndTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(EndTime);
      }
      if (IconTxt.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(IconTxt);
      }
      if (IconRes.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(IconRes);
      }
      if (AdName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AdName);
      }
      if (AdRes.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AdRes);
      }
      size += itemProto_.CalculateSize(_repeated_itemProto_codec);
      return size;
    }

    /// <summary>
    /// String tags decode UTF-8 text and assign it through the property setters; the varint tags
    /// overwrite, and only tag 66 appends.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Group = input.ReadInt32();
            break;
          }
          case 16: {
            StartTime = input.ReadInt64();
            break;
          }
          case 24: {
            EndTime = input.ReadInt64();
            break;
          }
          case 34: {
            IconTxt = input.ReadString();
            break;
          }
          case 42: {
            IconRes = input.ReadString();
            break;
          }
          case 50: {
            AdName = input.ReadString();
            break;
          }
          case 58: {
            AdRes = input.ReadString();
            break;
          }
          // Each tag 66 record parses one EntranceItemProto and adds it to ItemProto.
          case 66: {
            itemProto_.AddEntriesFrom(input, _repeated_itemProto_codec);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Holds six string fields numbered 1 to 6, all length-delimited, so their tags step by 8 from 10
  /// to 50.
  /// </summary>
  public sealed class EntranceItemProto : ProtoMessage<EntranceItemProto>, pb::IMessage<EntranceItemProto> {
    private static readonly pb::MessageParser<EntranceItemProto> _parser = new pb::MessageParser<EntranceItemProto>(() => new EntranceItemProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EntranceItemProto> Parser { get { return _parser; } }

    public const int SystemIdFieldNumber = 1;
    private string systemId_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string SystemId {
      get { return systemId_; }
      set {
        // Null is refused by the same CheckNotNull guard as in EntranceProto; the default "" is
        // what WriteTo leaves out.
        systemId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int PathNameFieldNumber = 2;
    private string pathName_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PathName {
      get { return pathName_; }
      set {
        pathName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int PathTxtFieldNumber = 3;
    private string pathTxt_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PathTxt {
      get { return pathTxt_; }
      set {
        pathTxt_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int PathResFieldNumber = 4;
    private string pathRes_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PathRes {
      get { return pathRes_; }
      set {
        pathRes_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int PosSymbolFieldNumber = 5;
    private string posSymbol_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string PosSymbol {
      get { return posSymbol_; }
      set {
        posSymbol_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int TabIconFieldNumber = 6;
    private string tabIcon_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string TabIcon {
      get { return tabIcon_; }
      set {
        tabIcon_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }
    public EntranceItemProto() {
    }

    /// <summary>
    /// Each non-empty string is written as its tag, a length varint and the UTF-8 bytes, in field
    /// order; an item with all strings empty writes nothing.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (SystemId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(SystemId);
      }
      if (PathName.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(PathName);
      }
      if (PathTxt.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(PathTxt);
      }
      if (PathRes.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(PathRes);
      }
      if (PosSymbol.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(PosSymbol);
      }
      if (TabIcon.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(TabIcon);
      }
    }

    /// <summary>
    /// For each non-empty field the sum adds one tag byte plus ComputeStringSize. A PosSymbol of
    /// "ab" adds 1+1+2 = 4, and two such fields add 8.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (SystemId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(SystemId);
      }
      if (PathName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PathName);
      }
      if (PathTxt.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PathTxt);
      }
      if (PathRes.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PathRes);
      }
      if (PosSymbol.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(PosSymbol);
      }
      if (TabIcon.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(TabIcon);
      }
      return size;
    }

    /// <summary>
    /// Every known tag overwrites its string, so a duplicated field keeps the last value read, and
    /// unknown tags are skipped.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            SystemId = input.ReadString();
            break;
          }
          case 18: {
            PathName = input.ReadString();
            break;
          }
          case 26: {
            PathTxt = input.ReadString();
            break;
          }
          case 34: {
            PathRes = input.ReadString();
            break;
          }
          case 42: {
            PosSymbol = input.ReadString();
            break;
          }
          case 50: {
            TabIcon = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Wraps a repeated list of EntranceIconProto children under field 1 and reuses the EntranceProto
  /// property name, though the element type differs from the one in EntrancesProto.
  /// </summary>
  public sealed class EntranceIconsProto : ProtoMessage<EntranceIconsProto>, pb::IMessage<EntranceIconsProto> {
    private static readonly pb::MessageParser<EntranceIconsProto> _parser = new pb::MessageParser<EntranceIconsProto>(() => new EntranceIconsProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<EntranceIconsProto> Parser { get { return _parser; } }

    public const int EntranceProtoFieldNumber = 1;
    private readonly global::Google.Protobuf.Collections.RepeatedField<EntranceIconProto> entranceProto_ = new global::Google.Protobuf.Collections.RepeatedField<EntranceIconProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Google.Protobuf.Collections.RepeatedField<EntranceIconProto> EntranceProto {
      get { return entranceProto_; }
    }
    /// <summary>
    /// The codec parses each tag 10 record through EntranceIconProto.Parser, so bytes written by
    /// EntrancesProto parse here into EntranceIconProto elements, not EntranceProto ones.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.EntranceIconProto> _repeated_entranceProto_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.EntranceIconProto.Parser);
    public EntranceIconsProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      entranceProto_.WriteTo(output, _repeated_entranceProto_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += entranceProto_.CalculateSize(_repeated_entranceProto_codec);
      return size;
    }

    /// <summary>
    /// Appends one EntranceIconProto per tag 10 record and skips everything else until ReadTag
    /// returns 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            entranceProto_.AddEntriesFrom(input, _repeated_entranceProto_codec);
            break;
          }
        }
      }
    }
  }

  #endregion

}
