/*
 * Describes one record of a single-instance dungeon map table. The record is filled field by field
 * from a ByteBuf, and map code then reads it through the MapBaseDB Base* overrides. Read must run
 * before any Base* value means anything, because the constructor only sets type and IsMapMontage.
 * Every other field keeps its default until Read fills it. Most overrides return a field
 * unchanged, while a few return fixed values whatever the data says.
 */
namespace HotUpdate.Play
{
public class AwakenMountainDB: MapBaseDB ,IDB
{ 
    
public int id { get; set; }
	public string name { get; set; }
	public string map { get; set; }
	public int dungeonType { get; set; }
	public int taskID { get; set; }
	public string title_icon { get; set; }
	public int rotation { get; set; }
	public string movie { get; set; }
	public string sound { get; set; }
	public int minLevel { get; set; }
	public string openLayer { get; set; }
	public int targettype { get; set; }
	public int targetID { get; set; }
	public int targetCount { get; set; }
	public int extraArg { get; set; }
	public string des { get; set; }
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
	public string monsterHead { get; set; }
	public string description { get; set; }
	public int systemId { get; set; }
	public string strong { get; set; }
	public int forbidSpellType { get; set; }
	public bool forbidSpecialSpell { get; set; }
	public bool actorInCd { get; set; }
/// <summary>
/// Reads fields in the exact order the serialized record lays them out, so moving, adding or
/// dropping any line shifts every later read and garbles the rest of the record. Strings use
/// ReadUTFString and timeLimit is read as a float. Each of the three bools takes one byte, and any
/// nonzero byte counts as true. Returns id so the caller can key the record by it.
/// </summary>
public int Read(ByteBuf buf)
{
    id = buf.ReadInt();
    name = buf.ReadUTFString();
    map = buf.ReadUTFString();
    dungeonType = buf.ReadInt();
    taskID = buf.ReadInt();
    title_icon = buf.ReadUTFString();
    rotation = buf.ReadInt();
    movie = buf.ReadUTFString();
    sound = buf.ReadUTFString();
    minLevel = buf.ReadInt();
    openLayer = buf.ReadUTFString();
    targettype = buf.ReadInt();
    targetID = buf.ReadInt();
    targetCount = buf.ReadInt();
    extraArg = buf.ReadInt();
    des = buf.ReadUTFString();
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
    monsterHead = buf.ReadUTFString();
    description = buf.ReadUTFString();
    systemId = buf.ReadInt();
    strong = buf.ReadUTFString();
    forbidSpellType = buf.ReadInt();
    forbidSpecialSpell = (buf.ReadByte() != 0);
    actorInCd = (buf.ReadByte() != 0);
    return id;
}


	public AwakenMountainDB()
	{
	    // Each sibling map class sets a different value here: 18, 15 and 11 in the other classes,
	    // 19 in this one.
	    type = 19;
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
	/// These three ignore the loaded data and always report false, 0 and 0.
	/// </summary>
	public override bool BaseReviveWhereHeWasFree => false;
	public override int BaseReplyMedicine => 0;
	public override int BasePowerfulDrug => 0;
	public override bool BaseMount => mount;

	public override int BaseDungeonType => dungeonType;

	public override string BaseStartPosePosition => startPosePosition;
	public override string BaseEndPosePosition => endPosePosition;
	
	/// <summary>
	/// Returns the same dungeonType as BaseDungeonType, since no separate field backs it.
	/// </summary>
	public override int BaseTaskMapType => dungeonType;

	public override bool IsSingleInstanceZones => true;

	public override int BasePickRange => pickRange;

	public override int BaseTaskID => taskID;
	public override int BaseLevel => level;
	
	public override int BaseUpgradeHeroLevel => upgradeHeroLevel;
	public override float BaseTimeLimit => timeLimit;
	public override int BaseUpgradePower => upgradePower;
	public override string BaseDescription => description;
	public override string BaseStrong => strong;
	public override int BaseSystemId => systemId;
	public override string BasemMonsterHead => monsterHead;
	
	public override int BaseForbidSpellType => forbidSpellType;
	public override bool BaseForbidSpecialSpell => forbidSpecialSpell;
	public override bool BaseActorInCd => actorInCd;
	
}
}
