/*
 * Defines protobuf messages for actor data, each with a static parser, typed fields and
 * hand-written WriteTo, CalculateSize and MergeFrom. WriteTo skips fields that hold their zero or
 * null default. CalculateSize counts the same bytes so that a length prefix can be written before
 * a nested body. MergeFrom reads tags until the input ends, filling known fields and skipping the
 * rest. ActorCardProto nests two ActorTeamProto values, and ActorCallClientsProto carries a
 * repeated list of ActorCallClientProto entries.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Messages

namespace Proto
{

    /// <summary>
    /// Message with two int32 fields, numbered 1 and 2.
    /// </summary>
    public sealed class ActorsProto : ProtoMessage<ActorsProto>, pb::IMessage<ActorsProto>
    {
        /// <summary>
        /// One shared parser whose factory creates an empty message that MergeFrom then fills.
        /// </summary>
        private static readonly pb::MessageParser<ActorsProto> _parser = new pb::MessageParser<ActorsProto>(() => new ActorsProto());

        /// <summary>
        /// Field numbers must match the schema used by the other side, because the wire tags below
        /// are built from them.
        /// </summary>
        public const int UsingTeamIDFieldNumber = 1;

        private int usingTeamID_;

        public const int ActorIdFieldNumber = 2;

        private int actorId_;



        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ActorsProto> Parser { get { return _parser; } }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int UsingTeamID
        {
            get { return usingTeamID_; }
            set
            {
                usingTeamID_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ActorId
        {
            get { return actorId_; }
            set
            {
                actorId_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output)
        {
            // Zero is the proto3 default and is not written, so a reader finds no field and keeps
            // 0; zero and unset cannot be told apart.
            if (UsingTeamID != 0)
            {
                // Tag 8 is field 1 with wire type 0 (varint): (1 << 3) | 0.
                output.WriteRawTag(8);
                output.WriteInt32(UsingTeamID);
            }
            if (ActorId != 0)
            {
                // Tag 16 is field 2, varint: (2 << 3) | 0.
                output.WriteRawTag(16);
                output.WriteInt32(ActorId);
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            int num = 0;
            if (UsingTeamID != 0)
            {
                // Adds one byte for the tag, which fits in a single byte for field numbers up to
                // 15, plus the varint length of the value; a negative int32 takes 10 bytes.
                num += 1 + pb::CodedOutputStream.ComputeInt32Size(UsingTeamID);
            }
            if (ActorId != 0)
            {
                num += 1 + pb::CodedOutputStream.ComputeInt32Size(ActorId);
            }
            return num;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint num;
            // ReadTag returns 0 at the end of the input or at the end of the enclosing
            // length-limited message, which ends the loop.
            while ((num = input.ReadTag()) != 0)
            {
                switch (num)
                {
                    default:
                        // Unknown tags, including a known field number arriving with another wire
                        // type, are skipped rather than rejected.
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            // If a field appears more than once, the later value replaces the
                            // earlier one.
                            UsingTeamID = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            ActorId = input.ReadInt32();
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Card message with three int32 fields plus two optional nested ActorTeamProto messages, which
    /// stay null until set or read.
    /// </summary>
    public sealed class ActorCardProto : ProtoMessage<ActorCardProto>, pb::IMessage<ActorCardProto>
    {
        private static readonly pb::MessageParser<ActorCardProto> _parser = new pb::MessageParser<ActorCardProto>(() => new ActorCardProto());

        public const int IdFieldNumber = 1;

        private int id_;

        public const int StarFieldNumber = 2;

        private int star_;

        public const int LevelFieldNumber = 3;

        private int level_;

        public const int TeamFieldNumber = 4;

        private ActorTeamProto team_;

        public const int AssistTeamFieldNumber = 5;

        private ActorTeamProto assistTeam_;



        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ActorCardProto> Parser { get { return _parser; } }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Id
        {
            get { return id_; }
            set
            {
                id_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Star
        {
            get { return star_; }
            set
            {
                star_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Level
        {
            get { return level_; }
            set
            {
                level_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ActorTeamProto Team
        {
            get { return team_; }
            set
            {
                team_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public ActorTeamProto AssistTeam
        {
            get { return assistTeam_; }
            set
            {
                assistTeam_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output)
        {
            if (Id != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(Id);
            }
            if (Star != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(Star);
            }
            if (Level != 0)
            {
                output.WriteRawTag(24);
                output.WriteInt32(Level);
            }
            // Nested messages are written only when set; for them null means absent, while the int
            // fields use zero.
            if (team_ != null)
            {
                // Tag 34 is field 4 with wire type 2 (length-delimited): (4 << 3) | 2.
                // WriteMessage writes the length first and then the body.
                output.WriteRawTag(34);
                output.WriteMessage(Team);
            }
            if (assistTeam_ != null)
            {
                // Tag 42 is field 5, length-delimited: (5 << 3) | 2.
                output.WriteRawTag(42);
                output.WriteMessage(AssistTeam);
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            int num = 0;
            if (Id != 0)
            {
                num += 1 + pb::CodedOutputStream.ComputeInt32Size(Id);
            }
            if (Star != 0)
            {
                num += 1 + pb::CodedOutputStream.ComputeInt32Size(Star);
            }
            if (Level != 0)
            {
                num += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
            }
            if (team_ != null)
            {
                // ComputeMessageSize includes the nested message's length prefix, so this matches
                // what WriteMessage emits after the tag byte.
                num += 1 + pb::CodedOutputStream.ComputeMessageSize(Team);
            }
            if (assistTeam_ != null)
            {
                num += 1 + pb::CodedOutputStream.ComputeMessageSize(AssistTeam);
            }
            return num;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint num;
            while ((num = input.ReadTag()) != 0)
            {
                switch (num)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            Id = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            Star = input.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            Level = input.ReadInt32();
                            break;
                        }
                    case 34:
                        {
                            // The nested instance is created on first need and then reused, so a
                            // second occurrence of field 4 merges into the existing team instead
                            // of replacing it.
                            if (team_ == null)
                            {
                                team_ = new ActorTeamProto();
                            }
                            input.ReadMessage(team_);
                            break;
                        }
                    case 42:
                        {
                            if (assistTeam_ == null)
                            {
                                assistTeam_ = new ActorTeamProto();
                            }
                            input.ReadMessage(assistTeam_);
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Team message with three int32 fields, numbered 1 to 3, encoded the same way as ActorsProto.
    /// </summary>
    public sealed class ActorTeamProto : ProtoMessage<ActorTeamProto>, pb::IMessage<ActorTeamProto>
    {
        private static readonly pb::MessageParser<ActorTeamProto> _parser = new pb::MessageParser<ActorTeamProto>(() => new ActorTeamProto());

        public const int TeamIDFieldNumber = 1;

        private int teamID_;

        public const int CellFieldNumber = 2;

        private int cell_;

        public const int LeadersFieldNumber = 3;

        private int leaders_;



        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ActorTeamProto> Parser { get { return _parser; } }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int TeamID
        {
            get { return teamID_; }
            set
            {
                teamID_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Cell
        {
            get { return cell_; }
            set
            {
                cell_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Leaders
        {
            get { return leaders_; }
            set
            {
                leaders_ = value;
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output)
        {
            if (TeamID != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(TeamID);
            }
            if (Cell != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(Cell);
            }
            if (Leaders != 0)
            {
                // Tag 24 is field 3, varint: (3 << 3) | 0.
                output.WriteRawTag(24);
                output.WriteInt32(Leaders);
            }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            int num = 0;
            if (TeamID != 0)
            {
                num += 1 + pb::CodedOutputStream.ComputeInt32Size(TeamID);
            }
            if (Cell != 0)
            {
                num += 1 + pb::CodedOutputStream.ComputeInt32Size(Cell);
            }
            if (Leaders != 0)
            {
                num += 1 + pb::CodedOutputStream.ComputeInt32Size(Leaders);
            }
            return num;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint num;
            while ((num = input.ReadTag()) != 0)
            {
                switch (num)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            TeamID = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            Cell = input.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            Leaders = input.ReadInt32();
                            break;
                        }
                }
            }
        }
    }

    /// <summary>
    /// Wrapper holding a repeated list of ActorCallClientProto messages under field 1.
    /// </summary>
    public sealed class ActorCallClientsProto : ProtoMessage<ActorCallClientsProto>, pb::IMessage<ActorCallClientsProto>
    {
        private static readonly pb::MessageParser<ActorCallClientsProto> _parser = new pb::MessageParser<ActorCallClientsProto>(() => new ActorCallClientsProto());

        /// <summary>
        /// The codec's tag 10 is field 1, length-delimited; the same codec writes each element and
        /// recognises it when reading.
        /// </summary>
        private static readonly pb::FieldCodec<ActorCallClientProto> _repeated_petCall_codec = pb::FieldCodec.ForMessage(10, ActorCallClientProto.Parser);

        /// <summary>
        /// The list is readonly and never null, so callers add to PetCall rather than replace it.
        /// </summary>
        private readonly pbc::RepeatedField<ActorCallClientProto> petCall_ = new pbc::RepeatedField<ActorCallClientProto>();

        public const int PetCallFieldNumber = 1;

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static pb::MessageParser<ActorCallClientsProto> Parser { get { return _parser; } }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public pbc::RepeatedField<ActorCallClientProto> PetCall
        {
            get { return petCall_; }
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(pb::CodedOutputStream output)
        {
            // Writes each element with its own tag and length prefix; an empty list writes
            // nothing.
            petCall_.WriteTo(output, _repeated_petCall_codec);
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            int num = 0;
            // Size of all elements, tags and length prefixes included.
            num += petCall_.CalculateSize(_repeated_petCall_codec);
            return num;
        }
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(pb::CodedInputStream input)
        {
            uint num;
            while ((num = input.ReadTag()) != 0)
            {
                switch (num)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 10:
                        {
                            // Each occurrence appends to the list, so reading into a message that
                            // already has entries keeps the old ones.
                            petCall_.AddEntriesFrom(input, _repeated_petCall_codec);
                            break;
                        }
                }
            }
        }
    }
    #endregion

}
