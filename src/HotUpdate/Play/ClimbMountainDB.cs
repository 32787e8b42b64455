/*
 * Holds one layer record of a dungeon map table. It carries item and currency prize dictionaries,
 * challenge settings, and restriction fields such as forbidRace, forbidWuxing, spell and pet-spell
 * bans and actorChangeCd. Read fills every field from a ByteBuf in a fixed order, and the Base*
 * overrides expose part of them to code written against MapBaseDB. Unlike its siblings here, it
 * does not override BaseMovie, BasePkMode, BaseMount, BaseTaskID, BaseLevel or the pose positions,
 * so MapBaseDB's own versions of those apply. GetId turns a layer number into an id without
 * needing an instance.
 */
namespace HotUpdate.Play
{
public class ClimbMountainDB: MapBaseDB
{
    
    public int id { get; set; }
	public string name { get; set; }
	public int layer { get; set; }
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
	public int upgradeHeroLevel { get; set; }
	public int upgradePower { get; set; }
	public System.Collections.Generic.Dictionary<int, int> PRIZE_ItemStruct { get; set; }
	public System.Collections.Generic.Dictionary<int, int> PRIZE_CurrencyStruct1 { get; set; }
	public string COST_item { get; set; }
	public int free { get; set; }
	public int addMax { get; set; }
	public int challengeMax { get; set; }
	public int costType { get; set; }
	public string description { get; set; }
	public int isOpen { get; set; }
	public string strong { get; set; }
	public int prizeParam { get; set; }
	public int monsterAttrParam { get; set; }
	public int fightTeamId { get; set; }
	public string forbidRace { get; set; }
	public int forbidWuxing { get; set; }
	public bool forbidSpecialSpell { get; set; }
	public int forbidSpellType { get; set; }
	public int actorChangeCd { get; set; }
	public bool forbidPetSpell { get; set; }
	public bool actorInCd { get; set; }
	public bool isPreview { get; set; }
	public string power { get; set; }
	/// <summary>
	/// Reads in stored layout order, which here puts layer right after name. Any reordering shifts
	/// all later values into the wrong fields. Returns id.
	/// </summary>
	public override int Read(ByteBuf buf)
	{
		id = buf.ReadInt();
		name = buf.ReadUTFString();
		layer = buf.ReadInt();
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
		upgradeHeroLevel = buf.ReadInt();
		upgradePower = buf.ReadInt();
		{
                // Each prize dictionary is a 16-bit count followed by that many int key/value
                // pairs, and a count of zero or less leaves the dictionary null. Item prizes come
                // first, then currency prizes. Both counts are always read, so the second count is
                // found at the right place even when the first dictionary is empty.
                int n16 = buf.ReadShort();
                if (n16 > 0)
                {
                    PRIZE_ItemStruct = new System.Collections.Generic.Dictionary<int, int>();
                    for (var j = 0; j < n16; j++)
                    {
                        // Add throws on a repeated key, so a duplicate item id stops the load.
                        PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                    }
                }
            }
        {
                int n17 = buf.ReadShort();
                if (n17 > 0)
                {
                    PRIZE_CurrencyStruct1 = new System.Collections.Generic.Dictionary<int, int>();
                    for (var j = 0; j < n17; j++)
                    {
                        PRIZE_CurrencyStruct1.Add(buf.ReadInt(), buf.ReadInt());
                    }
                }
            }
        COST_item = buf.ReadUTFString();
		free = buf.ReadInt();
		addMax = buf.ReadInt();
		challengeMax = buf.ReadInt();
		costType = buf.ReadInt();
		description = buf.ReadUTFString();
		isOpen = buf.ReadInt();
		strong = buf.ReadUTFString();
		prizeParam = buf.ReadInt();
		monsterAttrParam = buf.ReadInt();
		fightTeamId = buf.ReadInt();
		forbidRace = buf.ReadUTFString();
		forbidWuxing = buf.ReadInt();
		forbidSpecialSpell = (buf.ReadByte() != 0);
		forbidSpellType = buf.ReadInt();
		actorChangeCd = buf.ReadInt();
		forbidPetSpell = (buf.ReadByte() != 0);
		actorInCd = (buf.ReadByte() != 0);
		isPreview = (buf.ReadByte() != 0);
		power = buf.ReadUTFString();
		return id;
	}
	
	public ClimbMountainDB()
	{
	    type = 15;
	    IsMapMontage = false;
	}
	public static int GetId(int layer)
	{
	    // Maps a layer to an id by a fixed offset: layer 1 gives 8001 and layer 12 gives 8012.
	    return 8000 + layer;
	}
	
	public override int BaseID => id;

	public override string BaseName => name;
	
	public override string BaseMap => map;

	public override int BaseDungeonType => dungeonType;

	public override int BaseMinLevel => minLevel;

	public override int BaseRotation => rotation;

	public override bool IsSingleInstanceZones => true;

	public override int BasePickRange => pickRange;

	public override string BaseSound => sound;
	/// <summary>
	/// Cache for BaseForbidRace, filled on first access.
	/// </summary>
	int[] mBaseForbidRace;
	/// <summary>
	/// On first access, parses forbidRace with ToIntArr using '=' as the separator, then reuses
	/// that array. Reassigning forbidRace afterwards does not change the result. Every caller gets
	/// the same cached array, so one that edits it changes what all later callers see.
	/// </summary>
	public override int[] BaseForbidRace => mBaseForbidRace??(mBaseForbidRace = forbidRace.ToIntArr('='));
	public override int BaseForbidWuxing => forbidWuxing;
	public override bool BaseForbidSpecialSpell => forbidSpecialSpell;
	public override int BaseForbidSpellType => forbidSpellType;
	public override int BaseActorChangeCd => actorChangeCd;
	public override bool BaseForbidPetSpell => forbidPetSpell;
	public override bool BaseActorInCd => actorInCd;
	public override int BaseFightTeamId => fightTeamId;
	public override float BaseTimeLimit => timeLimit;
	
}
}
