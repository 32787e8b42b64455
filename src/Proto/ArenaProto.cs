/*
 * Protobuf message with two nested messages, HeroProfileProto and ArenaFightActorsProto, around an
 * int32 Score; nested fields are sent only when non-null, Score only when non-zero, and MergeFrom
 * builds nested objects lazily as their tags arrive.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;

namespace Proto {

  /// <summary>
  /// An arena opponent: the player's profile, arena score and fighting team.
  /// </summary>
  public sealed class ArenaProto : ProtoMessage<ArenaProto>, pb::IMessage<ArenaProto> {
    private static readonly pb::MessageParser<ArenaProto> _parser = new pb::MessageParser<ArenaProto>(() => new ArenaProto());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<ArenaProto> Parser { get { return _parser; } }

    public const int HeroProfileFieldNumber = 1;
    /// <summary>
    /// The getter returns null when the field was never set or received, so readers must check
    /// before use.
    /// </summary>
    private HeroProfileProto heroProfile_;
    /// <summary>角色信息</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public HeroProfileProto HeroProfile {
      get { return heroProfile_; }
      set {
        heroProfile_ = value;
      }
    }

    public const int ScoreFieldNumber = 2;
    private int score_;
    /// <summary>积分</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Score {
      get { return score_; }
      set {
        score_ = value;
      }
    }

    public const int FightActorsFieldNumber = 3;
    private ArenaFightActorsProto fightActors_;
    /// <summary>出战阵容</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public ArenaFightActorsProto FightActors {
      get { return fightActors_; }
      set {
        fightActors_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (heroProfile_ != null) {
        // Tag 10 is field 1, wire type 2; Score uses 16 (field 2, varint) and FightActors 26
        // (field 3, length-delimited).
        output.WriteRawTag(10);
        output.WriteMessage(HeroProfile);
      }
      if (Score != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Score);
      }
      if (fightActors_ != null) {
        output.WriteRawTag(26);
        output.WriteMessage(FightActors);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (heroProfile_ != null) {
        // Each nested field costs one tag byte plus its length prefix and body; Score 1500 adds 1
        // + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(HeroProfile);
      }
      if (Score != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Score);
      }
      if (fightActors_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(FightActors);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped, leaving already-read fields intact.
            input.SkipLastField();
            break;
          case 10: {
            if (heroProfile_ == null) {
              heroProfile_ = new HeroProfileProto();
            }
            // Merges into an existing profile instead of replacing it; fields of the profile
            // absent from this input keep their old values.
            input.ReadMessage(heroProfile_);
            break;
          }
          case 16: {
            Score = input.ReadInt32();
            break;
          }
          case 26: {
            if (fightActors_ == null) {
              // Created on first sight so that ReadMessage has an instance to fill; a team sent
              // twice is merged into one, its actor lists concatenated.
              fightActors_ = new ArenaFightActorsProto();
            }
            input.ReadMessage(fightActors_);
            break;
          }
        }
      }
    }
  }

}
