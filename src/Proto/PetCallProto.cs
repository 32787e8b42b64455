/*
 * Holds a pet summon state and converts it to and from the protobuf binary wire format. It has
 * four scalar int fields, a list of ints and a list of PetCallRecordProto entries. WriteTo writes
 * them in field-number order, and CalculateSize counts them under the same rule of skipping zero
 * values. MergeFrom reads tags in a loop until the input returns tag 0. WriteTo and CalculateSize
 * must stay in step, because a caller that sizes a buffer with one and fills it with the other
 * needs both to count the same bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public sealed class PetCallProto : ProtoMessage<PetCallProto>, pb::IMessage<PetCallProto> {
    /// <summary>
    /// One parser is shared by every instance, and its factory gives each parse a fresh, empty
    /// message to merge into.
    /// </summary>
    private static readonly pb::MessageParser<PetCallProto> _parser = new pb::MessageParser<PetCallProto>(() => new PetCallProto());
    /// <summary>
    /// The lists are readonly fields exposed only through getters, so callers change the contents
    /// of the existing lists rather than replace them.
    /// </summary>
    private readonly pbc::RepeatedField<int> promise_ = new pbc::RepeatedField<int>();
    private readonly pbc::RepeatedField<global::Proto.PetCallRecordProto> record_ = new pbc::RepeatedField<global::Proto.PetCallRecordProto>();
    /// <summary>
    /// Tag 18 is field 2 with wire type 2, that is (2 &lt;&lt; 3) | 2, so promise values are
    /// written packed: one tag, one length prefix, then all values as varints.
    /// </summary>
    private static readonly pb::FieldCodec<int> _repeated_promise_codec = pb::FieldCodec.ForInt32(18);
    /// <summary>
    /// Tag 42 is (5 &lt;&lt; 3) | 2, so each record is written as its own length-prefixed entry,
    /// and the nested type's Parser rebuilds it on reading.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.PetCallRecordProto> _repeated_record_codec = pb::FieldCodec.ForMessage(42, global::Proto.PetCallRecordProto.Parser);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PetCallProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<PetCallProto> Parser { get { return _parser; } }

    public const int IdFieldNumber = 1;
    private int id_;
    /// <summary>
    ///以宠物的贡献度为标准，玩家召唤的宠物
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int PromiseFieldNumber = 2;
    /// <summary>
    ///玩家承诺的品质 1 条
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Promise {
      get { return promise_; }
    }

    public const int TargetFieldNumber = 3;
    private int target_;
    /// <summary>
    ///最终召唤到 的概率
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Target {
      get { return target_; }
      set {
        target_ = value;
      }
    }

    public const int TargetQualityFieldNumber = 4;
    private int targetQuality_;
    /// <summary>
    ///最终召唤到的  的品质
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TargetQuality {
      get { return targetQuality_; }
      set {
        targetQuality_ = value;
      }
    }

    public const int RecordFieldNumber = 5;
    /// <summary>
    ///召唤的历史，召唤时的承诺，结果 1 条
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.PetCallRecordProto> Record {
      get { return record_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Zero is the proto3 default and is not written; a reader that finds no field 1 leaves Id at
      // 0, so the value still survives a round trip.
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Id);
      }
      promise_.WriteTo(output, _repeated_promise_codec);
      if (Target != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Target);
      }
      if (TargetQuality != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(TargetQuality);
      }
      // Each record becomes a separate tag 42 entry, so an empty list adds no bytes at all.
      record_.WriteTo(output, _repeated_record_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // This is one byte for tag 8 plus the varint length of the value; for example Id 300 needs
        // 2 value bytes, 3 in all, and any negative Id needs 10 value bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
      }
      size += promise_.CalculateSize(_repeated_promise_codec);
      if (Target != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Target);
      }
      if (TargetQuality != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TargetQuality);
      }
      // The repeated sizes already include their tags and length prefixes, so no extra tag bytes
      // are added for them here.
      size += record_.CalculateSize(_repeated_record_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Scalars are overwritten each time they appear, so the last value wins, while lists append;
      // merging into a non-empty message therefore grows Promise and Record.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          // Unknown tags are skipped rather than rejected, so input that carries extra fields
          // still parses.
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadInt32();
            break;
          }
          // Both the packed form (18) and the unpacked varint form (16, field 2 with wire type 0)
          // of Promise are accepted, and AddEntriesFrom reads whichever form the tag shows.
          case 18:
          case 16: {
            promise_.AddEntriesFrom(input, _repeated_promise_codec);
            break;
          }
          case 24: {
            Target = input.ReadInt32();
            break;
          }
          case 32: {
            TargetQuality = input.ReadInt32();
            break;
          }
          case 42: {
            record_.AddEntriesFrom(input, _repeated_record_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
