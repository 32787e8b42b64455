/*
 * Defines protobuf messages for guild data: the guild record itself, its pets, and its
 * training-room damage records. Each class keeps its values in private fields behind properties
 * and writes them with WriteTo. CalculateSize gives the byte count WriteTo will produce. MergeFrom
 * reads tagged fields back from a CodedInputStream, and the static Parser builds new instances for
 * it to fill. GuildProto nests the other two types: GuildPetProto through its Pet list and
 * GuildTrainRoomRecordProto through its TrainRoomHurtRecord list, each read and written through a
 * static FieldCodec.
 */
namespace Proto {
/// <summary>
/// Guild message with scalar, byte-string, nested-message and repeated fields; zero numbers, empty
/// byte strings and null sub-messages all count as unset and are left out of the encoding.
/// </summary>
public sealed class GuildProto : ProtoMessage<GuildProto>, Google.Protobuf.IMessage<GuildProto> {
/// <summary>
/// Each FieldNumber constant is the number shifted left by three in the wire tags below, with the
/// wire type in the low bits; for example, field 1 as length-delimited gives 1&lt;&lt;3|2 = 10.
/// </summary>
public const int IdFieldNumber = 1;
/// <summary>
/// A null reference marks the Id sub-message as absent, so WriteTo skips it and MergeFrom allocates
/// it on first use.
/// </summary>
private GuildIdProto id_;
public const int NameFieldNumber = 2;
public const int LevelFieldNumber = 3;
private int level_;
public const int TotemFieldNumber = 4;
private int totem_;
public const int DeclarationFieldNumber = 5;
public const int AnnouncementFieldNumber = 6;
public const int JoinModeFieldNumber = 7;
private int joinMode_;
public const int JoinMainDungeonLayerFieldNumber = 8;
private int joinMainDungeonLayer_;
public const int MemberFieldNumber = 10;
public const int MoneyFieldNumber = 11;
private long money_;
public const int WeekMoneyFieldNumber = 12;
private long weekMoney_;
public const int ResourceCountFieldNumber = 13;
private int resourceCount_;
public const int ShopLevelFieldNumber = 15;
private int shopLevel_;
public const int HealthFieldNumber = 18;
private int health_;
public const int ImpeachTimeFieldNumber = 19;
private long impeachTime_;
public const int ImpeachIDFieldNumber = 20;
private HeroIDProto impeachID_;
public const int ImpeachNameFieldNumber = 21;
public const int DungeonFieldNumber = 22;
private GuildDungeonProto dungeon_;
public const int HumanGiveTimeFieldNumber = 23;
private long humanGiveTime_;
public const int CreateTimeFieldNumber = 24;
private long createTime_;
public const int LastPoolMoneyFieldNumber = 25;
private long lastPoolMoney_;
public const int PoolMoneyFieldNumber = 26;
private long poolMoney_;
public const int PetFieldNumber = 27;
public const int TrainRoomHurtFieldNumber = 28;
private BigIntProto trainRoomHurt_;
public const int TrainRoomHurtRecordFieldNumber = 29;
public const int MsgFieldNumber = 30;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public static Google.Protobuf.MessageParser<GuildProto> Parser {
get { return _parser; }
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public GuildIdProto Id {
get { return id_; }
set {
// Accepts null, which returns the field to the absent state rather than throwing.
id_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public Google.Protobuf.ByteString Name {
get { return name_; }
set {
// Null is rejected by CheckNotNull, so name_ always holds a ByteString and WriteTo can read Length
// without a null check; use ByteString.Empty to clear it.
name_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int Level {
get { return level_; }
set {
level_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int Totem {
get { return totem_; }
set {
totem_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public Google.Protobuf.ByteString Declaration {
get { return declaration_; }
set {
declaration_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public Google.Protobuf.ByteString Announcement {
get { return announcement_; }
set {
announcement_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int JoinMode {
get { return joinMode_; }
set {
joinMode_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int JoinMainDungeonLayer {
get { return joinMainDungeonLayer_; }
set {
joinMainDungeonLayer_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public Google.Protobuf.Collections.RepeatedField<GuildMemberProto> Member {
// No setter: the list instance is fixed, and callers change its contents in place.
get { return member_; }
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public long Money {
get { return money_; }
set {
money_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public long WeekMoney {
get { return weekMoney_; }
set {
weekMoney_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int ResourceCount {
get { return resourceCount_; }
set {
resourceCount_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int ShopLevel {
get { return shopLevel_; }
set {
shopLevel_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int Health {
get { return health_; }
set {
health_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public long ImpeachTime {
get { return impeachTime_; }
set {
impeachTime_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public HeroIDProto ImpeachID {
get { return impeachID_; }
set {
impeachID_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public Google.Protobuf.ByteString ImpeachName {
get { return impeachName_; }
set {
impeachName_ = Google.Protobuf.ProtoPreconditions.CheckNotNull(value, "value");
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public GuildDungeonProto Dungeon {
get { return dungeon_; }
set {
dungeon_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public long HumanGiveTime {
get { return humanGiveTime_; }
set {
humanGiveTime_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public long CreateTime {
get { return createTime_; }
set {
createTime_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public long LastPoolMoney {
get { return lastPoolMoney_; }
set {
lastPoolMoney_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public long PoolMoney {
get { return poolMoney_; }
set {
poolMoney_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public Google.Protobuf.Collections.RepeatedField<GuildPetProto> Pet {
get { return pet_; }
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public BigIntProto TrainRoomHurt {
get { return trainRoomHurt_; }
set {
trainRoomHurt_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public Google.Protobuf.Collections.RepeatedField<GuildTrainRoomRecordProto> TrainRoomHurtRecord {
get { return trainRoomHurtRecord_; }
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public Google.Protobuf.Collections.RepeatedField<ChatInfoRecordProto> Msg {
get { return msg_; }
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public void WriteTo(Google.Protobuf.CodedOutputStream output) {
if (id_ != null) {
// Tag 10 means field 1 with wire type 2; WriteMessage writes a length prefix and then the
// sub-message bytes.
output.WriteRawTag(10);
output.WriteMessage(Id);
}
// An empty byte string is the default and is omitted, so a reader sees it as unset.
if (Name.Length != 0) {
output.WriteRawTag(18);
output.WriteBytes(Name);
}
if (Level != 0) {
// Tag 24 means field 3 with wire type 0 (varint); a negative Level is written as a 10-byte varint
// by WriteInt32.
output.WriteRawTag(24);
output.WriteInt32(Level);
}
if (Totem != 0) {
output.WriteRawTag(32);
output.WriteInt32(Totem);
}
if (Declaration.Length != 0) {
output.WriteRawTag(42);
output.WriteBytes(Declaration);
}
if (Announcement.Length != 0) {
output.WriteRawTag(50);
output.WriteBytes(Announcement);
}
if (JoinMode != 0) {
output.WriteRawTag(56);
output.WriteInt32(JoinMode);
}
if (JoinMainDungeonLayer != 0) {
output.WriteRawTag(64);
output.WriteInt32(JoinMainDungeonLayer);
}
// Writes each member with the codec's tag 82, one entry after another; an empty list writes
// nothing.
member_.WriteTo(output, _repeated_member_codec);
if (Money != 0L) {
output.WriteRawTag(88);
output.WriteInt64(Money);
}
if (WeekMoney != 0L) {
output.WriteRawTag(96);
output.WriteInt64(WeekMoney);
}
if (ResourceCount != 0) {
output.WriteRawTag(104);
output.WriteInt32(ResourceCount);
}
if (ShopLevel != 0) {
output.WriteRawTag(120);
output.WriteInt32(ShopLevel);
}
if (Health != 0) {
// Field 18 as a varint gives tag 144, which needs two varint bytes: 144 (the low seven bits 0x10
// plus the continuation bit) followed by 1.
output.WriteRawTag(144, 1);
output.WriteInt32(Health);
}
if (ImpeachTime != 0L) {
output.WriteRawTag(152, 1);
output.WriteInt64(ImpeachTime);
}
if (impeachID_ != null) {
output.WriteRawTag(162, 1);
output.WriteMessage(ImpeachID);
}
if (ImpeachName.Length != 0) {
output.WriteRawTag(170, 1);
output.WriteBytes(ImpeachName);
}
if (dungeon_ != null) {
output.WriteRawTag(178, 1);
output.WriteMessage(Dungeon);
}
if (HumanGiveTime != 0L) {
output.WriteRawTag(184, 1);
output.WriteInt64(HumanGiveTime);
}
if (CreateTime != 0L) {
output.WriteRawTag(192, 1);
output.WriteInt64(CreateTime);
}
if (LastPoolMoney != 0L) {
output.WriteRawTag(200, 1);
output.WriteInt64(LastPoolMoney);
}
if (PoolMoney != 0L) {
output.WriteRawTag(208, 1);
output.WriteInt64(PoolMoney);
}
// Pets are written here, between field 26 and field 28, which keeps the output in field-number
// order.
pet_.WriteTo(output, _repeated_pet_codec);
if (trainRoomHurt_ != null) {
output.WriteRawTag(226, 1);
output.WriteMessage(TrainRoomHurt);
}
trainRoomHurtRecord_.WriteTo(output, _repeated_trainRoomHurtRecord_codec);
msg_.WriteTo(output, _repeated_msg_codec);
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int CalculateSize() {
int size = 0;
if (id_ != null) {
// Tag 10 fits in one byte because field numbers 1 to 15 encode their tag in a single varint byte.
size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Id);
}
if (Name.Length != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeBytesSize(Name);
}
if (Level != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Level);
}
if (Totem != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Totem);
}
if (Declaration.Length != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeBytesSize(Declaration);
}
if (Announcement.Length != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeBytesSize(Announcement);
}
if (JoinMode != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(JoinMode);
}
if (JoinMainDungeonLayer != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(JoinMainDungeonLayer);
}
// The repeated-field helper counts the tag and length of every entry, so no tag bytes are added
// here.
size += member_.CalculateSize(_repeated_member_codec);
if (Money != 0L) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt64Size(Money);
}
if (WeekMoney != 0L) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt64Size(WeekMoney);
}
if (ResourceCount != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(ResourceCount);
}
if (ShopLevel != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(ShopLevel);
}
if (Health != 0) {
// From field 16 up the tag takes two bytes, which is why this term and the later ones add 2
// instead of 1.
size += 2 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Health);
}
if (ImpeachTime != 0L) {
size += 2 + Google.Protobuf.CodedOutputStream.ComputeInt64Size(ImpeachTime);
}
if (impeachID_ != null) {
size += 2 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(ImpeachID);
}
if (ImpeachName.Length != 0) {
size += 2 + Google.Protobuf.CodedOutputStream.ComputeBytesSize(ImpeachName);
}
if (dungeon_ != null) {
size += 2 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Dungeon);
}
if (HumanGiveTime != 0L) {
size += 2 + Google.Protobuf.CodedOutputStream.ComputeInt64Size(HumanGiveTime);
}
if (CreateTime != 0L) {
size += 2 + Google.Protobuf.CodedOutputStream.ComputeInt64Size(CreateTime);
}
if (LastPoolMoney != 0L) {
size += 2 + Google.Protobuf.CodedOutputStream.ComputeInt64Size(LastPoolMoney);
}
if (PoolMoney != 0L) {
size += 2 + Google.Protobuf.CodedOutputStream.ComputeInt64Size(PoolMoney);
}
size += pet_.CalculateSize(_repeated_pet_codec);
if (trainRoomHurt_ != null) {
size += 2 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(TrainRoomHurt);
}
size += trainRoomHurtRecord_.CalculateSize(_repeated_trainRoomHurtRecord_codec);
size += msg_.CalculateSize(_repeated_msg_codec);
return size;
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public void MergeFrom(Google.Protobuf.CodedInputStream input) {
uint tag;
// ReadTag returns 0 at the end of the input or of the current length-limited sub-message, which
// ends the loop.
while ((tag = input.ReadTag()) != 0) {
switch(tag) {
default:
// Tags with no case here, whether from unknown field numbers or unexpected wire types, are skipped
// and their data is dropped.
input.SkipLastField();
break;
case 10: {
// The sub-message is created only if it is absent, so a second occurrence of field 1 merges into
// the first one instead of replacing it.
if (id_ == null) {
Id = new GuildIdProto();
}
input.ReadMessage(Id);
break;
}
case 18: {
// A later occurrence of field 2 overwrites the earlier one, so the last value in the stream wins.
Name = input.ReadBytes();
break;
}
case 24: {
Level = input.ReadInt32();
break;
}
case 32: {
Totem = input.ReadInt32();
break;
}
case 42: {
Declaration = input.ReadBytes();
break;
}
case 50: {
Announcement = input.ReadBytes();
break;
}
case 56: {
JoinMode = input.ReadInt32();
break;
}
case 64: {
JoinMainDungeonLayer = input.ReadInt32();
break;
}
case 82: {
// Appends the parsed members; calling MergeFrom on a populated message adds to the existing list
// rather than clearing it.
member_.AddEntriesFrom(input, _repeated_member_codec);
break;
}
case 88: {
Money = input.ReadInt64();
break;
}
case 96: {
WeekMoney = input.ReadInt64();
break;
}
case 104: {
ResourceCount = input.ReadInt32();
break;
}
case 120: {
ShopLevel = input.ReadInt32();
break;
}
// The switch matches the whole decoded tag value, so the two-byte tag for field 18 appears here as
// 144.
case 144: {
Health = input.ReadInt32();
break;
}
case 152: {
ImpeachTime = input.ReadInt64();
break;
}
case 162: {
if (impeachID_ == null) {
ImpeachID = new HeroIDProto();
}
input.ReadMessage(ImpeachID);
break;
}
case 170: {
ImpeachName = input.ReadBytes();
break;
}
case 178: {
if (dungeon_ == null) {
Dungeon = new GuildDungeonProto();
}
input.ReadMessage(Dungeon);
break;
}
case 184: {
HumanGiveTime = input.ReadInt64();
break;
}
case 192: {
CreateTime = input.ReadInt64();
break;
}
case 200: {
LastPoolMoney = input.ReadInt64();
break;
}
case 208: {
PoolMoney = input.ReadInt64();
break;
}
case 218: {
pet_.AddEntriesFrom(input, _repeated_pet_codec);
break;
}
case 226: {
if (trainRoomHurt_ == null) {
TrainRoomHurt = new BigIntProto();
}
input.ReadMessage(TrainRoomHurt);
break;
}
case 234: {
trainRoomHurtRecord_.AddEntriesFrom(input, _repeated_trainRoomHurtRecord_codec);
break;
}
case 242: {
msg_.AddEntriesFrom(input, _repeated_msg_codec);
break;
}
}
}
}
/// <summary>
/// The factory lambda is what Parser uses to construct each instance before MergeFrom fills it.
/// </summary>
private static readonly Google.Protobuf.MessageParser<GuildProto> _parser = new Google.Protobuf.MessageParser<GuildProto>(() => new GuildProto());
/// <summary>
/// Starting at ByteString.Empty means a new message reports zero Length and writes no bytes for
/// these fields.
/// </summary>
private Google.Protobuf.ByteString name_ = Google.Protobuf.ByteString.Empty;
private Google.Protobuf.ByteString declaration_ = Google.Protobuf.ByteString.Empty;
private Google.Protobuf.ByteString announcement_ = Google.Protobuf.ByteString.Empty;
/// <summary>
/// Readonly together with the getter-only property means this list instance lasts as long as the
/// message.
/// </summary>
private readonly Google.Protobuf.Collections.RepeatedField<GuildMemberProto> member_ = new Google.Protobuf.Collections.RepeatedField<GuildMemberProto>();
private Google.Protobuf.ByteString impeachName_ = Google.Protobuf.ByteString.Empty;
private readonly Google.Protobuf.Collections.RepeatedField<GuildPetProto> pet_ = new Google.Protobuf.Collections.RepeatedField<GuildPetProto>();
private readonly Google.Protobuf.Collections.RepeatedField<GuildTrainRoomRecordProto> trainRoomHurtRecord_ = new Google.Protobuf.Collections.RepeatedField<GuildTrainRoomRecordProto>();
private readonly Google.Protobuf.Collections.RepeatedField<ChatInfoRecordProto> msg_ = new Google.Protobuf.Collections.RepeatedField<ChatInfoRecordProto>();
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public GuildProto() {
}
/// <summary>
/// The codec carries tag 82 (field 10, length-delimited), and both WriteTo and AddEntriesFrom use
/// it for each member element.
/// </summary>
private static readonly Google.Protobuf.FieldCodec<GuildMemberProto> _repeated_member_codec
= Google.Protobuf.FieldCodec.ForMessage(82, GuildMemberProto.Parser);
/// <summary>
/// Tag 218 is field 27 with wire type 2; it needs two varint bytes, and the codec accounts for this
/// in its size.
/// </summary>
private static readonly Google.Protobuf.FieldCodec<GuildPetProto> _repeated_pet_codec
= Google.Protobuf.FieldCodec.ForMessage(218, GuildPetProto.Parser);
private static readonly Google.Protobuf.FieldCodec<GuildTrainRoomRecordProto> _repeated_trainRoomHurtRecord_codec
= Google.Protobuf.FieldCodec.ForMessage(234, GuildTrainRoomRecordProto.Parser);
/// <summary>
/// Tag 242 is field 30 with wire type 2; chat records are parsed through
/// ChatInfoRecordProto.Parser.
/// </summary>
private static readonly Google.Protobuf.FieldCodec<ChatInfoRecordProto> _repeated_msg_codec
= Google.Protobuf.FieldCodec.ForMessage(242, ChatInfoRecordProto.Parser);
}
/// <summary>
/// Guild pet entry holding three varint integers; a pet with all three values at zero encodes to
/// zero bytes.
/// </summary>
public sealed class GuildPetProto : ProtoMessage<GuildPetProto>, Google.Protobuf.IMessage<GuildPetProto> {
public const int TypeFieldNumber = 1;
private int type_;
public const int LevelFieldNumber = 2;
private int level_;
public const int ExpFieldNumber = 3;
private int exp_;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public static Google.Protobuf.MessageParser<GuildPetProto> Parser {
get { return _parser; }
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int Type {
get { return type_; }
set {
type_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int Level {
get { return level_; }
set {
level_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int Exp {
get { return exp_; }
set {
exp_ = value;
}
}
/// <summary>
/// Each set field costs a one-byte tag (8, 16, 24) plus its varint; for example, Level 5 writes 16
/// and then 5.
/// </summary>
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public void WriteTo(Google.Protobuf.CodedOutputStream output) {
if (Type != 0) {
output.WriteRawTag(8);
output.WriteInt32(Type);
}
if (Level != 0) {
output.WriteRawTag(16);
output.WriteInt32(Level);
}
if (Exp != 0) {
output.WriteRawTag(24);
output.WriteInt32(Exp);
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int CalculateSize() {
// For example, Type 3 and Exp 200 give 1+1 plus 1+2, so the total is 5 bytes.
int size = 0;
if (Type != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Type);
}
if (Level != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Level);
}
if (Exp != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Exp);
}
return size;
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public void MergeFrom(Google.Protobuf.CodedInputStream input) {
uint tag;
// In a nested pet entry, the input is limited to that entry's length, so ReadTag returns 0 at the
// end of the entry.
while ((tag = input.ReadTag()) != 0) {
switch(tag) {
default:
// Unknown fields are skipped, so a pet encoded with extra fields still parses into these three
// values.
input.SkipLastField();
break;
case 8: {
Type = input.ReadInt32();
break;
}
case 16: {
Level = input.ReadInt32();
break;
}
case 24: {
Exp = input.ReadInt32();
break;
}
}
}
}
private static readonly Google.Protobuf.MessageParser<GuildPetProto> _parser = new Google.Protobuf.MessageParser<GuildPetProto>(() => new GuildPetProto());
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public GuildPetProto() {
}
}
/// <summary>
/// One damage record for the guild training room: a day number, a level, a hero profile sub-message
/// and a damage value held as a BigIntProto sub-message.
/// </summary>
public sealed class GuildTrainRoomRecordProto : ProtoMessage<GuildTrainRoomRecordProto>, Google.Protobuf.IMessage<GuildTrainRoomRecordProto> {
public const int DayFieldNumber = 1;
private int day_;
public const int HeroProfileFieldNumber = 2;
private HeroProfileProto heroProfile_;
public const int LevelFieldNumber = 3;
private int level_;
public const int HurtFieldNumber = 4;
private BigIntProto hurt_;
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public static Google.Protobuf.MessageParser<GuildTrainRoomRecordProto> Parser {
get { return _parser; }
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int Day {
get { return day_; }
set {
day_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public HeroProfileProto HeroProfile {
get { return heroProfile_; }
set {
heroProfile_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int Level {
get { return level_; }
set {
level_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public BigIntProto Hurt {
get { return hurt_; }
set {
hurt_ = value;
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public void WriteTo(Google.Protobuf.CodedOutputStream output) {
// Day 0 is treated as unset and not written, so a record for day 0 cannot be told apart from one
// with no day.
if (Day != 0) {
output.WriteRawTag(8);
output.WriteInt32(Day);
}
// The hero profile is written only when it is non-null, with tag 18 (field 2, length-delimited).
if (heroProfile_ != null) {
output.WriteRawTag(18);
output.WriteMessage(HeroProfile);
}
if (Level != 0) {
output.WriteRawTag(24);
output.WriteInt32(Level);
}
if (hurt_ != null) {
output.WriteRawTag(34);
output.WriteMessage(Hurt);
}
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public int CalculateSize() {
int size = 0;
if (Day != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Day);
}
if (heroProfile_ != null) {
// ComputeMessageSize includes the length prefix that WriteMessage puts before the nested bytes.
size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(HeroProfile);
}
if (Level != 0) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeInt32Size(Level);
}
if (hurt_ != null) {
size += 1 + Google.Protobuf.CodedOutputStream.ComputeMessageSize(Hurt);
}
return size;
}
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public void MergeFrom(Google.Protobuf.CodedInputStream input) {
uint tag;
while ((tag = input.ReadTag()) != 0) {
switch(tag) {
default:
input.SkipLastField();
break;
case 8: {
Day = input.ReadInt32();
break;
}
case 18: {
// If HeroProfile already exists, it is reused so that repeated occurrences merge into one object.
if (heroProfile_ == null) {
HeroProfile = new HeroProfileProto();
}
input.ReadMessage(HeroProfile);
break;
}
case 24: {
Level = input.ReadInt32();
break;
}
case 34: {
// Hurt is allocated the first time it is seen; later occurrences of tag 34 merge into the same
// BigIntProto.
if (hurt_ == null) {
Hurt = new BigIntProto();
}
input.ReadMessage(Hurt);
break;
}
}
}
}
/// <summary>
/// Parser used by the _repeated_trainRoomHurtRecord_codec field in GuildProto to create each
/// record.
/// </summary>
private static readonly Google.Protobuf.MessageParser<GuildTrainRoomRecordProto> _parser = new Google.Protobuf.MessageParser<GuildTrainRoomRecordProto>(() => new GuildTrainRoomRecordProto());
[global::System.Diagnostics.DebuggerNonUserCodeAttribute]
public GuildTrainRoomRecordProto() {
}
}
}
