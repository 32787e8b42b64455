/*
 * Five protobuf message classes that turn records into protobuf wire-format bytes and back. Each
 * class holds its fields, writes them with WriteTo, predicts the byte count with CalculateSize,
 * and rebuilds itself from a stream with MergeFrom. PassDatasProto nests PassDataProto values and
 * PetsProto nests PetCallProto values, so writing or sizing the outer message reaches into the
 * inner ones through their codecs. Fields at their default value (zero, false, empty bytes or an
 * empty list) are left off the wire. Reading a stream that lacks such a field leaves the default
 * in place. CalculateSize and WriteTo must agree field by field, because a size that differs from
 * the bytes actually written breaks length-prefixed embedding of the message.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using sys = global::System;
using scg = global::System.Collections.Generic;
namespace Proto {
  /// <summary>
  /// Two fields: an int64 at field 1 and a byte string at field 2.
  /// </summary>
  public sealed class OnlineGiftDataProto : ProtoMessage<OnlineGiftDataProto>, pb::IMessage<OnlineGiftDataProto> {
    /// <summary>
    /// The factory hands out a fresh empty instance, so each parse starts from defaults.
    /// </summary>
    private static readonly pb::MessageParser<OnlineGiftDataProto> _parser = new pb::MessageParser<OnlineGiftDataProto>(() => new OnlineGiftDataProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<OnlineGiftDataProto> Parser { get { return _parser; } }

    /// <summary>
    /// Field 1 uses the varint wire type, so its tag is (1 &lt;&lt; 3) | 0 = 8, the value WriteTo
    /// emits and MergeFrom matches.
    /// </summary>
    public const int OnlineTimeFieldNumber = 1;
    private long onlineTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long OnlineTime {
      get { return onlineTime_; }
      set {
        onlineTime_ = value;
      }
    }

    public const int StatusFieldNumber = 2;
    /// <summary>
    /// Starts as ByteString.Empty rather than null, so Status.Length in WriteTo and CalculateSize
    /// needs no null check.
    /// </summary>
    private pb::ByteString status_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Status {
      get { return status_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the non-null rule the
        // length checks rely on.
        status_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is the proto3 default and is not written. A reader that sees no tag 8 keeps
      // OnlineTime at 0, so the value still round-trips.
      if (OnlineTime != 0L) {
        output.WriteRawTag(8);
        output.WriteInt64(OnlineTime);
      }
      if (Status.Length != 0) {
        // Tag 18 is field 2 with wire type 2 (length-delimited), so WriteBytes puts a varint
        // length before the raw bytes.
        output.WriteRawTag(18);
        output.WriteBytes(Status);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each tag counts as one byte because every field number in these messages is below 16.
      // Example: OnlineTime = 300 needs a two-byte varint and adds 1 + 2 = 3. A five-byte Status
      // adds 1 + (1 length byte + 5) = 7, for a total of 10.
      if (OnlineTime != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(OnlineTime);
      }
      if (Status.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Status);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the stream, or at the length limit when this message is
      // nested inside another, and that ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags not listed below are skipped and discarded, so they are not written out again
            // by WriteTo.
            input.SkipLastField();
            break;
          case 8: {
            // Scalar fields overwrite, so if tag 8 appears twice the last value wins. Merging into
            // a populated instance replaces only the fields present in the stream.
            OnlineTime = input.ReadInt64();
            break;
          }
          case 18: {
            Status = input.ReadBytes();
            break;
          }
        }
      }
    }
  }
  /// <summary>
  /// A single repeated field of PassDataProto messages at field 1.
  /// </summary>
  public sealed class PassDatasProto : ProtoMessage<PassDatasProto>, pb::IMessage<PassDatasProto> {
    private static readonly pb::MessageParser<PassDatasProto> _parser = new pb::MessageParser<PassDatasProto>(() => new PassDatasProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PassDatasProto> Parser { get { return _parser; } }

    public const int PassDataFieldNumber = 1;
    /// <summary>
    /// Message codec with tag 10. Each element is written as its own tag, a length prefix and the
    /// nested bytes, and is read back through PassDataProto.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.PassDataProto> _repeated_passData_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.PassDataProto.Parser);
    /// <summary>
    /// Readonly and exposed only through a getter, so callers can add or clear entries but cannot
    /// swap out the list that WriteTo serializes.
    /// </summary>
    private readonly pbc::RepeatedField<global::Proto.PassDataProto> passData_ = new pbc::RepeatedField<global::Proto.PassDataProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.PassDataProto> PassData {
      get { return passData_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // An empty list writes nothing. Repeated messages are not packed, so three entries produce
      // three separate tag-10 records.
      passData_.WriteTo(output, _repeated_passData_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // For each element the codec adds the tag byte, the length varint and the nested
      // CalculateSize result. For one entry with a 4-byte body that is 1 + 1 + 4 = 6.
      size += passData_.CalculateSize(_repeated_passData_codec);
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
            // Each tag-10 record appends one element, so merging two streams concatenates their
            // lists instead of replacing the first.
            passData_.AddEntriesFrom(input, _repeated_passData_codec);
            break;
          }
        }
      }
    }
  }
  /// <summary>
  /// Two byte strings and one int32, at field numbers 1 to 3.
  /// </summary>
  public sealed class PassDataProto : ProtoMessage<PassDataProto>, pb::IMessage<PassDataProto> {
    private static readonly pb::MessageParser<PassDataProto> _parser = new pb::MessageParser<PassDataProto>(() => new PassDataProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PassDataProto> Parser { get { return _parser; } }

    public const int FreeLevelPrizeStatusFieldNumber = 1;
    private pb::ByteString freeLevelPrizeStatus_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString FreeLevelPrizeStatus {
      get { return freeLevelPrizeStatus_; }
      set {
        freeLevelPrizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int LevelPrizeStatusFieldNumber = 2;
    private pb::ByteString levelPrizeStatus_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString LevelPrizeStatus {
      get { return levelPrizeStatus_; }
      set {
        levelPrizeStatus_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>
    /// Field 3 is a varint, so its tag is (3 &lt;&lt; 3) | 0 = 24.
    /// </summary>
    public const int ProgressFieldNumber = 3;
    private int progress_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Progress {
      get { return progress_; }
      set {
        progress_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (FreeLevelPrizeStatus.Length != 0) {
        output.WriteRawTag(10);
        output.WriteBytes(FreeLevelPrizeStatus);
      }
      if (LevelPrizeStatus.Length != 0) {
        output.WriteRawTag(18);
        output.WriteBytes(LevelPrizeStatus);
      }
      if (Progress != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Progress);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (FreeLevelPrizeStatus.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(FreeLevelPrizeStatus);
      }
      if (LevelPrizeStatus.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(LevelPrizeStatus);
      }
      if (Progress != 0) {
        // A negative Progress is sign-extended to a 64-bit varint, so ComputeInt32Size returns 10
        // and the field costs 11 bytes. WriteInt32 emits the same ten bytes, so size and output
        // stay consistent.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Progress);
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
            // ReadBytes goes through the property setter, so the non-null check also applies to
            // parsed data.
            FreeLevelPrizeStatus = input.ReadBytes();
            break;
          }
          case 18: {
            LevelPrizeStatus = input.ReadBytes();
            break;
          }
          case 24: {
            Progress = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
  /// <summary>
  /// Two repeated bool lists at fields 1 and 2.
  /// </summary>
  public sealed class PassBuyProto : ProtoMessage<PassBuyProto>, pb::IMessage<PassBuyProto> {
    private static readonly pb::MessageParser<PassBuyProto> _parser = new pb::MessageParser<PassBuyProto>(() => new PassBuyProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PassBuyProto> Parser { get { return _parser; } }

    public const int BuysFieldNumber = 1;
    /// <summary>
    /// The codec is built with the length-delimited tag 10, so the list is written packed: one tag,
    /// one length, then one byte per bool.
    /// </summary>
    private static readonly pb::FieldCodec<bool> _repeated_buys_codec
        = pb::FieldCodec.ForBool(10);
    private readonly pbc::RepeatedField<bool> buys_ = new pbc::RepeatedField<bool>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<bool> Buys {
      get { return buys_; }
    }

    public const int PrizeStatusFieldNumber = 2;
    private static readonly pb::FieldCodec<bool> _repeated_prizeStatus_codec
        = pb::FieldCodec.ForBool(18);
    private readonly pbc::RepeatedField<bool> prizeStatus_ = new pbc::RepeatedField<bool>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<bool> PrizeStatus {
      get { return prizeStatus_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Example: Buys holding three values writes tag 10, length 3 and three value bytes, 5 bytes
      // in all. An empty list writes nothing.
      buys_.WriteTo(output, _repeated_buys_codec);
      prizeStatus_.WriteTo(output, _repeated_prizeStatus_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += buys_.CalculateSize(_repeated_buys_codec);
      size += prizeStatus_.CalculateSize(_repeated_prizeStatus_codec);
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
          // Both the packed tag (10, wire type 2) and the unpacked tag (8, wire type 0) are
          // accepted, so input in either encoding parses. AddEntriesFrom picks the decoding from
          // the tag's wire type and appends the values.
          case 10:
          case 8: {
            buys_.AddEntriesFrom(input, _repeated_buys_codec);
            break;
          }
          // The same pairing applies to field 2: 18 is the packed form and 16 carries one bool per
          // record.
          case 18:
          case 16: {
            prizeStatus_.AddEntriesFrom(input, _repeated_prizeStatus_codec);
            break;
          }
        }
      }
    }
  }
  /// <summary>
  /// Eleven fields mixing int32, int64 and bool scalars, a repeated string list, a repeated
  /// PetCallProto list and four byte strings.
  /// </summary>
  public sealed class PetsProto : ProtoMessage<PetsProto>, pb::IMessage<PetsProto> {
    private static readonly pb::MessageParser<PetsProto> _parser = new pb::MessageParser<PetsProto>(() => new PetsProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PetsProto> Parser { get { return _parser; } }

    public const int TeamIDFieldNumber = 1;
    private int teamID_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TeamID {
      get { return teamID_; }
      set {
        teamID_ = value;
      }
    }

    public const int TeamNameFieldNumber = 2;
    private static readonly pb::FieldCodec<string> _repeated_teamName_codec
        = pb::FieldCodec.ForString(18);
    private readonly pbc::RepeatedField<string> teamName_ = new pbc::RepeatedField<string>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> TeamName {
      get { return teamName_; }
    }

    public const int PetIdxFieldNumber = 3;
    private int petIdx_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int PetIdx {
      get { return petIdx_; }
      set {
        petIdx_ = value;
      }
    }

    public const int PetFightCdFieldNumber = 4;
    /// <summary>
    /// Field 4 with tag 32, encoded as a plain varint, so a negative value costs ten bytes.
    /// </summary>
    private long petFightCd_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public long PetFightCd {
      get { return petFightCd_; }
      set {
        petFightCd_ = value;
      }
    }

    public const int MountIdxFieldNumber = 5;
    private int mountIdx_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MountIdx {
      get { return mountIdx_; }
      set {
        mountIdx_ = value;
      }
    }

    public const int MountOnFieldNumber = 6;
    private bool mountOn_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool MountOn {
      get { return mountOn_; }
      set {
        mountOn_ = value;
      }
    }

    public const int CallFieldNumber = 7;
    private static readonly pb::FieldCodec<global::Proto.PetCallProto> _repeated_call_codec
        = pb::FieldCodec.ForMessage(58, global::Proto.PetCallProto.Parser);
    private readonly pbc::RepeatedField<global::Proto.PetCallProto> call_ = new pbc::RepeatedField<global::Proto.PetCallProto>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.PetCallProto> Call {
      get { return call_; }
    }

    public const int CollectsFieldNumber = 8;
    private pb::ByteString collects_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Collects {
      get { return collects_; }
      set {
        collects_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int FettersFieldNumber = 9;
    private pb::ByteString fetters_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString Fetters {
      get { return fetters_; }
      set {
        fetters_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int ActivedPetCardsFieldNumber = 10;
    private pb::ByteString activedPetCards_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString ActivedPetCards {
      get { return activedPetCards_; }
      set {
        activedPetCards_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int OwnedMaterialsFieldNumber = 11;
    private pb::ByteString ownedMaterials_ = pb::ByteString.Empty;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pb::ByteString OwnedMaterials {
      get { return ownedMaterials_; }
      set {
        ownedMaterials_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (TeamID != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(TeamID);
      }
      // The repeated lists are written in field-number position between the scalars. Readers do
      // not depend on this order, since MergeFrom dispatches by tag.
      teamName_.WriteTo(output, _repeated_teamName_codec);
      if (PetIdx != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(PetIdx);
      }
      if (PetFightCd != 0L) {
        output.WriteRawTag(32);
        output.WriteInt64(PetFightCd);
      }
      if (MountIdx != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(MountIdx);
      }
      // false is the default and is omitted, so only a true value reaches the stream.
      if (MountOn != false) {
        output.WriteRawTag(48);
        output.WriteBool(MountOn);
      }
      call_.WriteTo(output, _repeated_call_codec);
      if (Collects.Length != 0) {
        // Tags 66, 74, 82 and 90 are fields 8 to 11 with wire type 2. They sit eight apart because
        // the field number lies above the three wire-type bits.
        output.WriteRawTag(66);
        output.WriteBytes(Collects);
      }
      if (Fetters.Length != 0) {
        output.WriteRawTag(74);
        output.WriteBytes(Fetters);
      }
      if (ActivedPetCards.Length != 0) {
        output.WriteRawTag(82);
        output.WriteBytes(ActivedPetCards);
      }
      if (OwnedMaterials.Length != 0) {
        output.WriteRawTag(90);
        output.WriteBytes(OwnedMaterials);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (TeamID != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TeamID);
      }
      size += teamName_.CalculateSize(_repeated_teamName_codec);
      if (PetIdx != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(PetIdx);
      }
      if (PetFightCd != 0L) {
        size += 1 + pb::CodedOutputStream.ComputeInt64Size(PetFightCd);
      }
      if (MountIdx != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MountIdx);
      }
      if (MountOn != false) {
        // A true bool costs a one-byte tag plus a one-byte varint, so no compute call is needed.
        size += 1 + 1;
      }
      size += call_.CalculateSize(_repeated_call_codec);
      if (Collects.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Collects);
      }
      if (Fetters.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Fetters);
      }
      if (ActivedPetCards.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(ActivedPetCards);
      }
      if (OwnedMaterials.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(OwnedMaterials);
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
            TeamID = input.ReadInt32();
            break;
          }
          case 18: {
            // Each tag-18 record adds one string, and repeated records accumulate in stream order.
            teamName_.AddEntriesFrom(input, _repeated_teamName_codec);
            break;
          }
          case 24: {
            PetIdx = input.ReadInt32();
            break;
          }
          case 32: {
            PetFightCd = input.ReadInt64();
            break;
          }
          case 40: {
            MountIdx = input.ReadInt32();
            break;
          }
          case 48: {
            MountOn = input.ReadBool();
            break;
          }
          case 58: {
            // Each tag-58 record parses one nested message through PetCallProto.Parser and appends
            // it to Call.
            call_.AddEntriesFrom(input, _repeated_call_codec);
            break;
          }
          case 66: {
            Collects = input.ReadBytes();
            break;
          }
          case 74: {
            Fetters = input.ReadBytes();
            break;
          }
          case 82: {
            ActivedPetCards = input.ReadBytes();
            break;
          }
          case 90: {
            // This is the last known tag. Any other tag falls to the default branch and is
            // skipped.
            OwnedMaterials = input.ReadBytes();
            break;
          }
        }
      }
    }
  }
}
