/*
 * Defines MagicWeaponDatasProto, a container for two lists of nested messages:
 * MagicWeaponDataProto records under field 1 and MagicWeaponFetterDataProto records under field 2.
 * Each list writes and reads its elements through its own static message codec. An empty message
 * serializes to zero bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Proto {

  // MagicWeaponDatasProto
  public sealed class MagicWeaponDatasProto : ProtoMessage<MagicWeaponDatasProto>, pb::IMessage<MagicWeaponDatasProto>
  {
    private static readonly pb::MessageParser<MagicWeaponDatasProto> _parser = new pb::MessageParser<MagicWeaponDatasProto>(() => new MagicWeaponDatasProto());
    private readonly pbc::RepeatedField<global::Proto.MagicWeaponDataProto> data_ = new pbc::RepeatedField<global::Proto.MagicWeaponDataProto>();
    private readonly pbc::RepeatedField<global::Proto.MagicWeaponFetterDataProto> fetterData_ = new pbc::RepeatedField<global::Proto.MagicWeaponFetterDataProto>();

    public MagicWeaponDatasProto() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<MagicWeaponDatasProto> Parser { get { return _parser; } }

    /// <summary>Field number for the "data" field.</summary>
    public const int DataFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2; it must match case 10 in MergeFrom.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.MagicWeaponDataProto> _repeated_data_codec
        = pb::FieldCodec.ForMessage(10, global::Proto.MagicWeaponDataProto.Parser);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.MagicWeaponDataProto> Data {
      get { return data_; }
    }

    /// <summary>Field number for the "fetterData" field.</summary>
    public const int FetterDataFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 with wire type 2; it must match case 18 in MergeFrom.
    /// </summary>
    private static readonly pb::FieldCodec<global::Proto.MagicWeaponFetterDataProto> _repeated_fetterData_codec
        = pb::FieldCodec.ForMessage(18, global::Proto.MagicWeaponFetterDataProto.Parser);
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Proto.MagicWeaponFetterDataProto> FetterData {
      get { return fetterData_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes every data record before any fetter record, though MergeFrom accepts the two tags
      // in any order because it switches on each tag.
      data_.WriteTo(output, _repeated_data_codec);
      fetterData_.WriteTo(output, _repeated_fetterData_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += data_.CalculateSize(_repeated_data_codec);
      // The total must equal the bytes WriteTo emits, since any enclosing length prefix relies on
      // it.
      size += fetterData_.CalculateSize(_repeated_fetterData_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Any tag other than 10 and 18 is skipped and lost.
            input.SkipLastField();
            break;
          case 10: {
            data_.AddEntriesFrom(input, _repeated_data_codec);
            break;
          }
          case 18: {
            // Appends the parsed records to the existing list rather than replacing it.
            fetterData_.AddEntriesFrom(input, _repeated_fetterData_codec);
            break;
          }
        }
      }
    }

  }

}

#endregion Designer generated code
