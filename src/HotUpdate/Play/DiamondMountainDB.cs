/*
 * Holds one record of a dungeon map table. It combines the common map settings with a silver
 * prize, a currency prize dictionary, cost and challenge-count limits, and ad settings. Read fills
 * the fields from a ByteBuf in a fixed order. After that, the Base* overrides let code written
 * against MapBaseDB read them the same way as the sibling map classes. The constructor sets only
 * type and IsMapMontage, so all other values stay at their defaults until Read has run.
 */
using System.Collections.Generic;
namespace HotUpdate.Play
{
public class DiamondMountainDB: MapBaseDB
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
	public int PRIZE_silver { get; set; }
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
	public int adId { get; set; }
	public int adCount { get; set; }
	public int forbidSpellType { get; set; }
	public bool forbidSpecialSpell { get; set; }
	public bool actorInCd { get; set; }
/// <summary>
/// Consumes the record field by field in layout order and returns id for keying. PRIZE_silver sits
/// between upgradePower and the prize dictionary, where this layout differs from CardMountainDB's.
/// Copying the read sequence between the two classes would therefore misalign every field after
/// that point.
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
    PRIZE_silver = buf.ReadInt();
    {
            // A 16-bit entry count comes before the dictionary pairs; for example, a count of 1
            // followed by 2 and 500 yields {2:500}. With a count of zero or less, nothing more is
            // read for the dictionary and it stays null.
            int n4 = buf.ReadShort();
            if (n4 > 0)
            {
                PRIZE_CurrencyStruct1 = new System.Collections.Generic.Dictionary<int, int>();
                for (var j = 0; j < n4; j++)
                {
                    // Left-to-right argument evaluation reads the key before the value. A repeated
                    // key makes Add throw and stops the load.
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
    adId = buf.ReadInt();
    adCount = buf.ReadInt();
    forbidSpellType = buf.ReadInt();
    // Each bool is a single byte, and any nonzero value reads as true.
    forbidSpecialSpell = (buf.ReadByte() != 0);
    actorInCd = (buf.ReadByte() != 0);
    return id;
}
    public DiamondMountainDB()
	{
	    // Sets type 11, which differs from the sibling map classes' 19, 18 and 15.
	    type = 11;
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
    /// These return constant results that ignore the loaded data.
    /// </summary>
    public override bool BaseReviveWhereHeWasFree => false;
    public override int BaseReplyMedicine => 0;
    public override int BasePowerfulDrug => 0;
    public override bool BaseMount => mount;

    public override int BaseDungeonType => dungeonType;

    public override string BaseStartPosePosition => startPosePosition;
    public override string BaseEndPosePosition => endPosePosition;
	
    /// <summary>
    /// Reuses dungeonType, so it always equals BaseDungeonType.
    /// </summary>
    public override int BaseTaskMapType => dungeonType;

    public override bool IsSingleInstanceZones => true;

    public override int BasePickRange => pickRange;

    public override int BaseTaskID => taskID;
    public override int BaseLevel => level;
	
    public override int BaseUpgradeHeroLevel => upgradeHeroLevel;
    public override float BaseTimeLimit => timeLimit;
    public override int BaseUpgradePower => upgradePower;
    /// <summary>
    /// Returns the stored dictionary reference, which is null when the record had no currency
    /// prizes.
    /// </summary>
    public override Dictionary<int, int> BasePRIZE_CurrencyStruct1 => PRIZE_CurrencyStruct1;
    public override int BaseMaxLevel => maxLevel;
    public override int BaseFree => free;
    public override string BaseCOST_item => COST_item;
    public override int BaseAddMax => addMax;
    public override int BaseChallengeMax => challengeMax;
    public override int BaseCostType => costType;
    public override string BaseDescription => description;
    public override string BaseStrong => strong;
    public override int BaseSystemId => systemId;

    public override string BasemMonsterHead => monsterHead;
    public override int BaseForbidSpellType => forbidSpellType;
    public override bool BaseForbidSpecialSpell => forbidSpecialSpell;
    public override bool BaseActorInCd => actorInCd;

    public override string BaseMonsterAttrParam_max_hp => monsterAttrParam_max_hp;
    public override int BaseAdId => adId;

    public override int BasePrizeParam => prizeParam;
}
}
