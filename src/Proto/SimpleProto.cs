/*
 * Holds five protocol buffer message classes in the proto3 wire format. Each class keeps private
 * backing fields and has three methods: WriteTo encodes the fields, CalculateSize counts those
 * bytes and MergeFrom decodes them, all through Google.Protobuf streams. ClientsimpleProto carries
 * seven repeated int32 lists, which it writes packed but reads in packed or unpacked form, plus
 * one string field and one byte-string field. HeroIDProto, GuildIdProto and ChatGroupIDProto each
 * hold three int32 values under field numbers 1 to 3, and SceneIDProto holds two. Values equal to
 * their default (zero, empty string, empty bytes, empty list) are never written, and each static
 * Parser builds a fresh instance before merging input into it.
 */
namespace Proto
{
    /// <summary>
    /// 客户端简单数据结构
    /// </summary>
    public sealed class ClientsimpleProto : ProtoMessage<ClientsimpleProto>, Google.Protobuf.IMessage<ClientsimpleProto>
    {
        /// <summary>Field number for the "IntValue" field.</summary>
        public const int IntValueFieldNumber = 1;
        /// <summary>Field number for the "SystemOpened" field.</summary>
        public const int SystemOpenedFieldNumber = 2;
        /// <summary>Field number for the "DrugSet" field.</summary>
        public const int DrugSetFieldNumber = 3;
        /// <summary>Field number for the "Guide" field.</summary>
        public const int GuideFieldNumber = 4;
        /// <summary>Field number for the "StrValue" field.</summary>
        public const int StrValueFieldNumber = 5;
        /// <summary>Field number for the "Skill" field.</summary>
        public const int SkillFieldNumber = 6;
        /// <summary>Field number for the "RedpointSetting" field.</summary>
        public const int RedpointSettingFieldNumber = 7;
        /// <summary>Field number for the "KeyCodeKeys" field.</summary>
        public const int KeyCodeKeysFieldNumber = 8;
        /// <summary>Field number for the "KeyCodeValues" field.</summary>
        public const int KeyCodeValuesFieldNumber = 9;

        /// <summary>
        /// Each repeated field is readonly and exposed only through a getter. Callers change the
        /// list's contents but never replace the instance, and MergeFrom appends decoded entries
        /// into this same list.
        /// </summary>
        private readonly Google.Protobuf.Collections.RepeatedField<int> intValue_ = new Google.Protobuf.Collections.RepeatedField<int>();
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Google.Protobuf.Collections.RepeatedField<int> IntValue
        {
            get
            {
                return intValue_;
            }
        }
        private readonly Google.Protobuf.Collections.RepeatedField<int> systemOpened_ = new Google.Protobuf.Collections.RepeatedField<int>();
        /// <summary>
        /// 已开启的功能相关的
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Google.Protobuf.Collections.RepeatedField<int> SystemOpened
        {
            get
            {
                return systemOpened_;
            }
        }
        private readonly Google.Protobuf.Collections.RepeatedField<int> drugSet_ = new Google.Protobuf.Collections.RepeatedField<int>();
        /// <summary>
        /// 保存的药品设置
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Google.Protobuf.Collections.RepeatedField<int> DrugSet
        {
            get
            {
                return drugSet_;
            }
        }
        private readonly Google.Protobuf.Collections.RepeatedField<int> guide_ = new Google.Protobuf.Collections.RepeatedField<int>();
        /// <summary>
        /// 服务器已引导号数
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Google.Protobuf.Collections.RepeatedField<int> Guide
        {
            get
            {
                return guide_;
            }
        }
        /// <summary>
        /// Starts as the empty string rather than null, and the setter rejects null. This lets
        /// WriteTo and CalculateSize read StrValue.Length with no null check. The empty string also
        /// counts as unset and is left out of the encoded output.
        /// </summary>
        private string strValue_ = "";
        /// <summary>
        /// 记录下载连接
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public string StrValue
        {
            get
            {
                return strValue_;
            }
            set
            {
                // ProtoPreconditions.CheckNotNull throws ArgumentNullException on null, so a
                // failed assignment leaves the previous value in place.
                strValue_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }
        /// <summary>
        /// Starts as ByteString.Empty for the same reason as strValue_: the Length test in WriteTo
        /// needs a non-null value, and zero length means the field is omitted.
        /// </summary>
        private Google.Protobuf.ByteString skill_ = Google.Protobuf.ByteString.Empty;
        /// <summary>
        /// 技能数据
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Google.Protobuf.ByteString Skill
        {
            get
            {
                return skill_;
            }
            set
            {
                // A null assignment throws instead of storing, so Skill is always a ByteString
                // instance, possibly of zero length.
                skill_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
            }
        }
        private readonly Google.Protobuf.Collections.RepeatedField<int> redpointSetting_ = new Google.Protobuf.Collections.RepeatedField<int>();
        /// <summary>
        /// 红点开关
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Google.Protobuf.Collections.RepeatedField<int> RedpointSetting
        {
            get
            {
                return redpointSetting_;
            }
        }
        /// <summary>
        /// KeyCodeKeys and KeyCodeValues are encoded and decoded independently, and nothing in this
        /// class keeps their lengths equal.
        /// </summary>
        private readonly Google.Protobuf.Collections.RepeatedField<int> keyCodeKeys_ = new Google.Protobuf.Collections.RepeatedField<int>();
        /// <summary>
        /// 键盘配置 功能key
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Google.Protobuf.Collections.RepeatedField<int> KeyCodeKeys
        {
            get
            {
                return keyCodeKeys_;
            }
        }
        private readonly Google.Protobuf.Collections.RepeatedField<int> keyCodeValues_ = new Google.Protobuf.Collections.RepeatedField<int>();
        /// <summary>
        /// 键盘配置 功能key对应的值
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public Google.Protobuf.Collections.RepeatedField<int> KeyCodeValues
        {
            get
            {
                return keyCodeValues_;
            }
        }
        /// <summary>
        /// Writes the fields in ascending field-number order. Each repeated list goes through its
        /// packed codec: a non-empty list becomes one tag, a byte length and the concatenated
        /// varints, and an empty list writes nothing. For example, IntValue {1, 300} gives tag 10,
        /// length 3, then 01 AC 02, five bytes in all.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            intValue_.WriteTo(output, _repeated_intValue_codec);
            systemOpened_.WriteTo(output, _repeated_systemOpened_codec);
            drugSet_.WriteTo(output, _repeated_drugSet_codec);
            guide_.WriteTo(output, _repeated_guide_codec);
            // Tag 42 is (5 << 3) | 2: field 5 with wire type 2, length-delimited. An empty string
            // is skipped, so a reader sees no field 5 and keeps its own default.
            if (StrValue.Length != 0)
            {
                output.WriteRawTag(42);
                output.WriteString(StrValue);
            }
            // Tag 50 is (6 << 3) | 2. WriteBytes puts a varint length prefix before the raw bytes.
            if (Skill.Length != 0)
            {
                output.WriteRawTag(50);
                output.WriteBytes(Skill);
            }
            // The packed lists for fields 7 to 9 come after the two scalar fields, so the output
            // stays in field-number order.
            redpointSetting_.WriteTo(output, _repeated_redpointSetting_codec);
            keyCodeKeys_.WriteTo(output, _repeated_keyCodeKeys_codec);
            keyCodeValues_.WriteTo(output, _repeated_keyCodeValues_codec);
        }

        /// <summary>
        /// Must count exactly what WriteTo emits, using the same non-empty tests and the same
        /// codecs. If one method changes without the other, a buffer sized from this value will not
        /// match the bytes written.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            int size = 0;
            // Each packed list reports its own tag, length prefix and payload, or 0 when empty.
            // IntValue {1, 300} adds 5 here, matching the WriteTo example.
            size += intValue_.CalculateSize(_repeated_intValue_codec);
            size += systemOpened_.CalculateSize(_repeated_systemOpened_codec);
            size += drugSet_.CalculateSize(_repeated_drugSet_codec);
            size += guide_.CalculateSize(_repeated_guide_codec);
            if (StrValue.Length != 0)
            {
                // The 1 is the tag byte, since field numbers up to 15 fit in one tag byte.
                // ComputeStringSize adds the varint length prefix and the UTF-8 byte count, so
                // "abc" costs 1 + 1 + 3 = 5 bytes.
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeStringSize(StrValue);
            }
            if (Skill.Length != 0)
            {
                // Bytes follow the same layout. A 200-byte Skill needs 1 tag byte, 2 length bytes
                // (200 is at least 128) and 200 data bytes, 203 in all.
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeBytesSize(Skill);
            }
            size += redpointSetting_.CalculateSize(_repeated_redpointSetting_codec);
            size += keyCodeKeys_.CalculateSize(_repeated_keyCodeKeys_codec);
            size += keyCodeValues_.CalculateSize(_repeated_keyCodeValues_codec);
            return size;
        }
        /// <summary>
        /// Reads tags until ReadTag returns 0 at end of input, and switches on the full tag value,
        /// which is field number and wire type together. Existing contents are not cleared first:
        /// repeated lists append, and the string and bytes fields take the last value seen. Merging
        /// two encodings into one instance therefore concatenates their lists.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Google.Protobuf.CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    // Unknown field numbers, and known numbers that arrive with another wire type,
                    // are skipped rather than rejected. Input carrying extra fields therefore
                    // still decodes.
                    default:
                        input.SkipLastField();
                        break;
                    // Each repeated field has two cases. Tag 8 is field 1 as a single varint (wire
                    // type 0), and tag 10 is field 1 packed (wire type 2). AddEntriesFrom handles
                    // whichever form the current tag shows, so both encodings are accepted, even
                    // when mixed in one message.
                    case 8:
                    case 10:
                        {
                            intValue_.AddEntriesFrom(input, _repeated_intValue_codec);
                            break;
                        }
                    case 16:
                    case 18:
                        {
                            systemOpened_.AddEntriesFrom(input, _repeated_systemOpened_codec);
                            break;
                        }
                    case 24:
                    case 26:
                        {
                            drugSet_.AddEntriesFrom(input, _repeated_drugSet_codec);
                            break;
                        }
                    case 32:
                    case 34:
                        {
                            guide_.AddEntriesFrom(input, _repeated_guide_codec);
                            break;
                        }
                    // A second tag 42 in the same input overwrites the first value; it does not
                    // append.
                    case 42:
                        {
                            StrValue = input.ReadString();
                            break;
                        }
                    case 50:
                        {
                            // The byte string is replaced as a whole, so an earlier Skill value
                            // does not survive a later tag 50.
                            Skill = input.ReadBytes();
                            break;
                        }
                    // The case order makes no difference. 58 is field 7 packed and 56 is the same
                    // field as a single varint.
                    case 58:
                    case 56:
                        {
                            redpointSetting_.AddEntriesFrom(input, _repeated_redpointSetting_codec);
                            break;
                        }
                    // 66 and 64 are field 8 packed and unpacked, (8 << 3) | 2 and (8 << 3) | 0.
                    case 66:
                    case 64:
                        {
                            keyCodeKeys_.AddEntriesFrom(input, _repeated_keyCodeKeys_codec);
                            break;
                        }
                    // 74 and 72 do the same for field 9, the last field this class reads.
                    case 74:
                    case 72:
                        {
                            keyCodeValues_.AddEntriesFrom(input, _repeated_keyCodeValues_codec);
                            break;
                        }
                }
            }
        }
        /// <summary>
        /// The factory lambda gives each parse a new, empty ClientsimpleProto, so parsing through
        /// Parser never merges into state left by earlier calls.
        /// </summary>
        private static readonly Google.Protobuf.MessageParser<ClientsimpleProto> _parser = new Google.Protobuf.MessageParser<ClientsimpleProto>(() => new ClientsimpleProto());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.MessageParser<ClientsimpleProto> Parser { get { return _parser; } }

        /// <summary>
        /// Each codec's tag uses wire type 2, which is why WriteTo emits these lists packed. The
        /// tag for field n is (n &lt;&lt; 3) | 2, so field 1 gives 10 and field 9 gives 74.
        /// </summary>
        private static readonly Google.Protobuf.FieldCodec<int> _repeated_intValue_codec
            = Google.Protobuf.FieldCodec.ForInt32(10);
        private static readonly Google.Protobuf.FieldCodec<int> _repeated_systemOpened_codec
            = Google.Protobuf.FieldCodec.ForInt32(18);
        private static readonly Google.Protobuf.FieldCodec<int> _repeated_drugSet_codec
            = Google.Protobuf.FieldCodec.ForInt32(26);
        private static readonly Google.Protobuf.FieldCodec<int> _repeated_guide_codec
            = Google.Protobuf.FieldCodec.ForInt32(34);
        /// <summary>
        /// Fields 5 and 6 are the scalar StrValue and Skill, so the next repeated codec jumps from
        /// field 4 (34) to field 7 (58).
        /// </summary>
        private static readonly Google.Protobuf.FieldCodec<int> _repeated_redpointSetting_codec
            = Google.Protobuf.FieldCodec.ForInt32(58);
        private static readonly Google.Protobuf.FieldCodec<int> _repeated_keyCodeKeys_codec
            = Google.Protobuf.FieldCodec.ForInt32(66);
        private static readonly Google.Protobuf.FieldCodec<int> _repeated_keyCodeValues_codec
            = Google.Protobuf.FieldCodec.ForInt32(74);
    }
    /// <summary>
    /// Encodes three int32 identifiers as plain varints under field numbers 1, 2 and 3. Its wire
    /// layout matches GuildIdProto and ChatGroupIDProto, so bytes from any of the three decode into
    /// another with the same three numbers.
    /// </summary>
    public sealed class HeroIDProto : ProtoMessage<HeroIDProto>, Google.Protobuf.IMessage<HeroIDProto>
    {

        /// <summary>Field number for the "PlatformID" field.</summary>
        public const int PlatformIDFieldNumber = 1;
        /// <summary>
        /// Zero is the default and counts as unset: it is never written, and a missing field
        /// decodes to 0.
        /// </summary>
        private int platformID_;
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int PlatformID
        {
            get { return platformID_; }
            set
            {
                platformID_ = value;
            }
        }

        /// <summary>Field number for the "ServerID" field.</summary>
        public const int ServerIDFieldNumber = 2;
        private int serverID_;
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ServerID
        {
            get { return serverID_; }
            set
            {
                serverID_ = value;
            }
        }

        /// <summary>Field number for the "HeroID" field.</summary>
        public const int HeroIDFieldNumber = 3;
        private int heroID_;
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int HeroID
        {
            get { return heroID_; }
            set
            {
                heroID_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            // Tag 8 is (1 << 3) | 0, a varint field. Zero values are skipped, so an all-zero
            // HeroIDProto encodes to zero bytes and decodes back to the same all-zero state.
            if (PlatformID != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(PlatformID);
            }
            if (ServerID != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(ServerID);
            }
            if (HeroID != 0)
            {
                output.WriteRawTag(24);
                output.WriteInt32(HeroID);
            }
        }

        /// <summary>
        /// Each non-zero value costs one tag byte plus its varint length. PlatformID 300 takes 1 +
        /// 2 = 3 bytes, and any negative value is sign-extended to ten varint bytes and takes 11.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            int size = 0;
            if (PlatformID != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(PlatformID);
            }
            if (ServerID != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(ServerID);
            }
            if (HeroID != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(HeroID);
            }
            return size;
        }

        /// <summary>
        /// If a field number appears twice, the last occurrence wins. A tag for one of these
        /// numbers with another wire type falls to the default branch and is skipped, leaving the
        /// field unchanged.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Google.Protobuf.CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            PlatformID = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            ServerID = input.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            HeroID = input.ReadInt32();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Each ParseFrom through this parser starts from a new HeroIDProto, so values from an
        /// earlier parse never carry over.
        /// </summary>
        private static readonly Google.Protobuf.MessageParser<HeroIDProto> _parser = new Google.Protobuf.MessageParser<HeroIDProto>(() => new HeroIDProto());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.MessageParser<HeroIDProto> Parser { get { return _parser; } }
    }

    /// <summary>
    /// 类似伙伴ID的结构
    /// </summary>
    public sealed class SceneIDProto : ProtoMessage<SceneIDProto>, Google.Protobuf.IMessage<SceneIDProto>
    {

        /// <summary>Field number for the "CfgID" field.</summary>
        public const int CfgIDFieldNumber = 1;
        /// <summary>
        /// Neither field is range-checked, so any int32 round-trips, including negative values,
        /// which take eleven bytes each on the wire.
        /// </summary>
        private int cfgID_;
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CfgID
        {
            get { return cfgID_; }
            set
            {
                cfgID_ = value;
            }
        }

        /// <summary>Field number for the "Seq" field.</summary>
        public const int SeqFieldNumber = 2;
        private int seq_;
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int Seq
        {
            get { return seq_; }
            set
            {
                seq_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            // Only tags 8 and 16 exist here. An instance with CfgID 5 and Seq 0 encodes as just
            // the two bytes 08 05.
            if (CfgID != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(CfgID);
            }
            if (Seq != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(Seq);
            }
        }

        /// <summary>
        /// Uses the same zero tests as WriteTo. For CfgID 5 and Seq 0 it returns 1 + 1 = 2.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            int size = 0;
            if (CfgID != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(CfgID);
            }
            if (Seq != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Seq);
            }
            return size;
        }

        /// <summary>
        /// Tag 24 (field 3), which the three-field classes use, falls to the default branch here
        /// and is skipped. A HeroIDProto's bytes therefore decode into a SceneIDProto that keeps
        /// only the first two values.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Google.Protobuf.CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            CfgID = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            Seq = input.ReadInt32();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// The factory gives each parse an instance with CfgID and Seq both 0, so any field absent
        /// from the input reads as 0.
        /// </summary>
        private static readonly Google.Protobuf.MessageParser<SceneIDProto> _parser = new Google.Protobuf.MessageParser<SceneIDProto>(() => new SceneIDProto());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.MessageParser<SceneIDProto> Parser { get { return _parser; } }
    }
    /// <summary>
    /// Has the same three-varint layout as HeroIDProto, with GuildID in place of HeroID at field 3.
    /// </summary>
    public sealed class GuildIdProto : ProtoMessage<GuildIdProto>, Google.Protobuf.IMessage<GuildIdProto>
    {

        /// <summary>Field number for the "PlatformID" field.</summary>
        public const int PlatformIDFieldNumber = 1;
        private int platformID_;
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int PlatformID
        {
            get { return platformID_; }
            set
            {
                platformID_ = value;
            }
        }

        /// <summary>Field number for the "ServerID" field.</summary>
        public const int ServerIDFieldNumber = 2;
        private int serverID_;
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ServerID
        {
            get { return serverID_; }
            set
            {
                serverID_ = value;
            }
        }

        /// <summary>Field number for the "GuildID" field.</summary>
        public const int GuildIDFieldNumber = 3;
        private int guildID_;
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int GuildID
        {
            get { return guildID_; }
            set
            {
                guildID_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            // Zero values are omitted, just as in HeroIDProto, so a message with only GuildID set
            // encodes as tag 24 followed by that varint.
            if (PlatformID != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(PlatformID);
            }
            if (ServerID != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(ServerID);
            }
            if (GuildID != 0)
            {
                output.WriteRawTag(24);
                output.WriteInt32(GuildID);
            }
        }

        /// <summary>
        /// The result ranges from 0, when all three values are zero, to 33 bytes, when all three
        /// are negative at 11 bytes each. Three positive values need at most 1 + 5 bytes each, 18
        /// in all.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            int size = 0;
            if (PlatformID != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(PlatformID);
            }
            if (ServerID != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(ServerID);
            }
            if (GuildID != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(GuildID);
            }
            return size;
        }

        /// <summary>
        /// Field 3 decodes into GuildID. Any other tag, including field 4 or a length-delimited
        /// form of fields 1 to 3, is skipped.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Google.Protobuf.CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            PlatformID = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            ServerID = input.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            GuildID = input.ReadInt32();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Each parse starts from a new GuildIdProto, so all three values begin at 0.
        /// </summary>
        private static readonly Google.Protobuf.MessageParser<GuildIdProto> _parser = new Google.Protobuf.MessageParser<GuildIdProto>(() => new GuildIdProto());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.MessageParser<GuildIdProto> Parser { get { return _parser; } }
    }
    /// <summary>
    /// Uses the same layout again. Its property names use Id casing, but the wire tags 8, 16 and 24
    /// match the other two three-field classes.
    /// </summary>
    public sealed class ChatGroupIDProto : ProtoMessage<ChatGroupIDProto>, Google.Protobuf.IMessage<ChatGroupIDProto>
    {

        /// <summary>Field number for the "PlatformId" field.</summary>
        public const int PlatformIdFieldNumber = 1;
        private int platformId_;
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int PlatformId
        {
            get { return platformId_; }
            set
            {
                platformId_ = value;
            }
        }

        /// <summary>Field number for the "ServerId" field.</summary>
        public const int ServerIdFieldNumber = 2;
        private int serverId_;
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ServerId
        {
            get { return serverId_; }
            set
            {
                serverId_ = value;
            }
        }

        /// <summary>Field number for the "ChatGroupId" field.</summary>
        public const int ChatGroupIdFieldNumber = 3;
        private int chatGroupId_;
        /// <summary>
        /// int32
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int ChatGroupId
        {
            get { return chatGroupId_; }
            set
            {
                chatGroupId_ = value;
            }
        }

        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void WriteTo(Google.Protobuf.CodedOutputStream output)
        {
            // Writing PlatformId 1, ServerId 2 and ChatGroupId 3 produces the six bytes 08 01 10
            // 02 18 03.
            if (PlatformId != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(PlatformId);
            }
            if (ServerId != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(ServerId);
            }
            if (ChatGroupId != 0)
            {
                output.WriteRawTag(24);
                output.WriteInt32(ChatGroupId);
            }
        }

        /// <summary>
        /// Counts the same fields under the same tests as WriteTo. The six-byte example above
        /// returns 6.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public int CalculateSize()
        {
            int size = 0;
            if (PlatformId != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(PlatformId);
            }
            if (ServerId != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(ServerId);
            }
            if (ChatGroupId != 0)
            {
                size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(ChatGroupId);
            }
            return size;
        }

        /// <summary>
        /// Reading those six bytes restores all three values. Reading an empty input leaves
        /// whatever this instance already held, because nothing is reset before the loop.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public void MergeFrom(Google.Protobuf.CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        {
                            PlatformId = input.ReadInt32();
                            break;
                        }
                    case 16:
                        {
                            ServerId = input.ReadInt32();
                            break;
                        }
                    case 24:
                        {
                            ChatGroupId = input.ReadInt32();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Each parse starts from a new ChatGroupIDProto, so all three values begin at 0.
        /// </summary>
        private static readonly Google.Protobuf.MessageParser<ChatGroupIDProto> _parser = new Google.Protobuf.MessageParser<ChatGroupIDProto>(() => new ChatGroupIDProto());
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
        public static Google.Protobuf.MessageParser<ChatGroupIDProto> Parser { get { return _parser; } }

    }
}
