/*
 * Holds one record of a dungeon map table. Besides the common map settings, it carries a currency
 * prize dictionary, cost and challenge-count settings, and monster attribute strings. Read fills
 * the fields from a ByteBuf in a fixed order, and the Base* overrides expose part of them to code
 * written against MapBaseDB. The constructor sets only type and IsMapMontage, so every other
 * property stays at its default until Read has run.
 */
using System.Collections.Generic;
namespace HotUpdate.Play
{
public class CardMountainDB: MapBaseDB
{
    public int id { get; set; }
	public string name { get; set; }
	public string map { get; set; }
	public int dungeonType { get; set; }
	public int taskID { get; set; }
	public int rotation { get; set; }
	public string movie { get; set; }
	public string sound { get; set; }
	public int minLevel { get; set; }
	public float timeLimit { get; set; }
	public int pkMode { get; set; }
	public int pickRange { get; set; }
	public string startPosePosition { get; set; }
	public string endPosePosition { get; set; }
	public bool mount { get; set; }
	public int level { get; set; }
	public int upgradeHeroLevel { get; set; }
	public int upgradePower { get; set; }
	public System.Collections.Generic.Dictionary<int, int> PRIZE_CurrencyStruct1 { get; set; }
	public string COST_item { get; set; }
	public string monsterHead { get; set; }
	public int maxLevel { get; set; }
	public int free { get; set; }
	public int addMax { get; set; }
	public int challengeMax { get; set; }
	public int costType { get; set; }
	public string description { get; set; }
	public int systemId { get; set; }
	public string strong { get; set; }
	public int prizeParam { get; set; }
	public string monsterAttrParam_max_hp { get; set; }
	public string monsterAttrParam_attack { get; set; }
	public string monsterAttrParam_defense { get; set; }
	public string monsterAttrParam_batimax { get; set; }
	public string monsterAttrParam_batitick { get; set; }
	public float autoTime { get; set; }
	public int refreshCountValueType { get; set; }
	public string refreshCostCount { get; set; }
	public string pool_2 { get; set; }
	public string pool_3 { get; set; }
	public string pool_5 { get; set; }
	public int forbidSpellType { get; set; }
	public bool actorInCd { get; set; }
/// <summary>
/// Consumes the record in its exact layout order. Read order is the only thing tying each value to
/// its field, so any reordering shifts every later value into the wrong property. Returns id for
/// the caller to key the record by.
/// </summary>
public override int Read(ByteBuf buf)
{
    id = buf.ReadInt();
    name = buf.ReadUTFString();
    map = buf.ReadUTFString();
    dungeonType = buf.ReadInt();
    taskID = buf.ReadInt();
    rotation = buf.ReadInt();
    movie = buf.ReadUTFString();
    sound = buf.ReadUTFString();
    minLevel = buf.ReadInt();
    timeLimit = buf.ReadFloat();
    pkMode = buf.ReadInt();
    pickRange = buf.ReadInt();
    startPosePosition = buf.ReadUTFString();
    endPosePosition = buf.ReadUTFString();
    mount = (buf.ReadByte() != 0);
    level = buf.ReadInt();
    upgradeHeroLevel = buf.ReadInt();
    upgradePower = buf.ReadInt();
    {
            // The prize dictionary starts with a 16-bit entry count, followed by that many int
            // key/value pairs, key first. For example, a count of 2 followed by 1, 100, 3, 50
            // yields {1:100, 3:50}.
            int n3 = buf.ReadShort();
            // With a count of zero or less, no dictionary is created and no pairs are read.
            // PRIZE_CurrencyStruct1 then stays null on a fresh instance, so users of
            // BasePRIZE_CurrencyStruct1 must handle null.
            if (n3 > 0)
            {
                PRIZE_CurrencyStruct1 = new System.Collections.Generic.Dictionary<int, int>();
                for (var j = 0; j < n3; j++)
                {
                    // Dictionary.Add throws ArgumentException on a repeated key, so a record with
                    // a duplicate currency id fails to load instead of keeping one value. The key
                    // is read before the value because C# evaluates arguments left to right.
                    PRIZE_CurrencyStruct1.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
        }
    COST_item = buf.ReadUTFString();
    monsterHead = buf.ReadUTFString();
    maxLevel = buf.ReadInt();
    free = buf.ReadInt();
    addMax = buf.ReadInt();
    challengeMax = buf.ReadInt();
    costType = buf.ReadInt();
    description = buf.ReadUTFString();
    systemId = buf.ReadInt();
    strong = buf.ReadUTFString();
    prizeParam = buf.ReadInt();
    monsterAttrParam_max_hp = buf.ReadUTFString();
    monsterAttrParam_attack = buf.ReadUTFString();
    monsterAttrParam_defense = buf.ReadUTFString();
    monsterAttrParam_batimax = buf.ReadUTFString();
    monsterAttrParam_batitick = buf.ReadUTFString();
    autoTime = buf.ReadFloat();
    refreshCountValueType = buf.ReadInt();
    refreshCostCount = buf.ReadUTFString();
    pool_2 = buf.ReadUTFString();
    pool_3 = buf.ReadUTFString();
    pool_5 = buf.ReadUTFString();
    forbidSpellType = buf.ReadInt();
    actorInCd = (buf.ReadByte() != 0);
    return id;
}

public CardMountainDB()
	{
	    // Sets type to 18, a value none of the sibling map classes uses (they use 19, 15 and 11).
	    type = 18;
	    IsMapMontage = false;
	}
public override int BaseID => id;

public override string BaseName => name;
	
public override string BaseMap => map;

public override int BaseMinLevel => minLevel;

public override int BaseRotation => rotation;

public override string BaseMovie => movie;

public override string BaseSound => sound;

public override int BasePkMode => pkMode;
/// <summary>
/// These return fixed results independent of the loaded data: false, 0 and 0.
/// </summary>
public override bool BaseReviveWhereHeWasFree => false;
public override int BaseReplyMedicine => 0;
public override int BasePowerfulDrug => 0;
public override bool BaseMount => mount;

public override int BaseDungeonType => dungeonType;

public override string BaseStartPosePosition => startPosePosition;
public override string BaseEndPosePosition => endPosePosition;
	
/// <summary>
/// Returns the same value as BaseDungeonType.
/// </summary>
public override int BaseTaskMapType => dungeonType;

public override bool IsSingleInstanceZones => true;

public override int BasePickRange => pickRange;

public override int BaseTaskID => taskID;
public override int BaseLevel => level;
	
public override int BaseUpgradeHeroLevel => upgradeHeroLevel;
public override float BaseTimeLimit => timeLimit;
public override int BaseUpgradePower => upgradePower;

public override int BaseMaxLevel => maxLevel;
public override int BaseFree => free;
public override string BaseCOST_item => COST_item;
public override int BaseAddMax => addMax;
public override int BaseChallengeMax => challengeMax;
public override int BaseCostType => costType;
/// <summary>
/// Returns the stored dictionary itself rather than a copy, so a caller that edits it changes this
/// record. The value is null when the record had no prize entries.
/// </summary>
public override Dictionary<int, int> BasePRIZE_CurrencyStruct1 => PRIZE_CurrencyStruct1;
public override string BaseDescription => description;
public override string BaseStrong => strong;
public override int BasePrizeParam => prizeParam;
public override string BaseMonsterAttrParam_max_hp => monsterAttrParam_max_hp;
public override int BaseSystemId => systemId;

public override string BasemMonsterHead => monsterHead;
public override int BaseForbidSpellType => forbidSpellType;
public override bool BaseActorInCd => actorInCd;
}
}
