/*
 * Protobuf message pairing a nested BigIntProto power with a repeated list of
 * ArenaFightActorProto; the nested message is written only when set, the list only when non-empty.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// An arena team: its total power and the actors in it.
  /// </summary>
  public sealed class ArenaFightActorsProto : ProtoMessage<ArenaFightActorsProto>, pb::IMessage<ArenaFightActorsProto> {
    private static readonly pb::MessageParser<ArenaFightActorsProto> _parser = new pb::MessageParser<ArenaFightActorsProto>(() => new ArenaFightActorsProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ArenaFightActorsProto> Parser { get { return _parser; } }

    public const int PowerFieldNumber = 1;
    /// <summary>
    /// Null until set or read; the setter accepts null, which drops the field from output.
    /// </summary>
    private BigIntProto power_;
    /// <summary>战力</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public BigIntProto Power {
      get { return power_; }
      set {
        power_ = value;
      }
    }

    public const int FightActorFieldNumber = 2;
    private static readonly pb::FieldCodec<ArenaFightActorProto> _repeated_fightActor_codec
        = pb::FieldCodec.ForMessage(18, ArenaFightActorProto.Parser);
    private readonly pbc::RepeatedField<ArenaFightActorProto> fightActor_ = new pbc::RepeatedField<ArenaFightActorProto>();
    /// <summary>出战角色</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<ArenaFightActorProto> FightActor {
      get { return fightActor_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (power_ != null) {
        output.WriteRawTag(10);
        // Tag 10 is field 1, length-delimited; WriteMessage writes the nested size before its
        // body.
        output.WriteMessage(Power);
      }
      fightActor_.WriteTo(output, _repeated_fightActor_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (power_ != null) {
        // One tag byte plus the nested message's length prefix and body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Power);
      }
      size += fightActor_.CalculateSize(_repeated_fightActor_codec);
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
            // Reading merges into the existing power_ rather than replacing it, so a second
            // occurrence combines with the first; a fresh instance is made only when none is set.
            if (power_ == null) {
              power_ = new BigIntProto();
            }
            input.ReadMessage(power_);
            break;
          }
          case 18: {
            // Appends, so the list grows with each merge.
            fightActor_.AddEntriesFrom(input, _repeated_fightActor_codec);
            break;
          }
        }
      }
    }
  }

}
