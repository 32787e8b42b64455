/*
 * Holds two parallel repeated fields, attribute types as int32 and values as nested BigIntProto
 * messages, and serialises both through static field codecs. Nothing here keeps the two lists the
 * same length, so pairing Type[i] with Value[i] depends on the writer adding to both together.
 * Both lists are exposed as read-only references, so callers add and remove entries in place
 * instead of assigning new lists. MergeFrom appends to whatever the lists already hold.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// Attribute list: Type[i] is the attribute type and Value[i] its value; AttrUtils reads the
  /// two lists side by side.
  /// </summary>
  public sealed class AttrsProto : ProtoMessage<AttrsProto>, pb::IMessage<AttrsProto> {
    private static readonly pb::MessageParser<AttrsProto> _parser = new pb::MessageParser<AttrsProto>(() => new AttrsProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<AttrsProto> Parser { get { return _parser; } }

    public const int TypeFieldNumber = 1;
    private static readonly pb::FieldCodec<int> _repeated_type_codec
        = pb::FieldCodec.ForInt32(10);
    private readonly pbc::RepeatedField<int> type_ = new pbc::RepeatedField<int>();
    /// <summary>属性类型</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<int> Type {
      get { return type_; }
    }

    public const int ValueFieldNumber = 2;
    private static readonly pb::FieldCodec<BigIntProto> _repeated_value_codec
        = pb::FieldCodec.ForMessage(18, BigIntProto.Parser);
    private readonly pbc::RepeatedField<BigIntProto> value_ = new pbc::RepeatedField<BigIntProto>();
    /// <summary>属性值</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<BigIntProto> Value {
      get { return value_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      type_.WriteTo(output, _repeated_type_codec);
      value_.WriteTo(output, _repeated_value_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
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
          // Both tags are accepted: 10 for a packed list and 8 (field 1, varint) for a single
          // unpacked element, so either encoding parses; AddEntriesFrom reads according to the
          // tag.
          case 10:
          case 8: {
            type_.AddEntriesFrom(input, _repeated_type_codec);
            break;
          }
          case 18: {
            // Each tag-18 occurrence is one BigIntProto, appended in wire order.
            value_.AddEntriesFrom(input, _repeated_value_codec);
            break;
          }
        }
      }
    }
  }

}
