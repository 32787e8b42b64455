/*
 * Holds one arena map row: Read pulls every column from a ByteBuf in a fixed order into the
 * auto-properties, and the constructor stamps the inherited type and IsMapMontage values. The
 * Base* overrides then hand those columns to callers holding a MapBaseDB reference, who need not
 * know the concrete class. A few overrides return constants instead of columns, and some columns
 * are read but have no Base* counterpart in this class. Until Read runs, the getters return
 * defaults such as 0, false or null.
 */
namespace HotUpdate.Play
{
    public partial class ArenaMountainDB:MapBaseDB
    {

        public int id    {
            get;
            set;
        }
        public string name    {
            get;
            set;
        }
        public string map    {
            get;
            set;
        }
        public int dungeonType    {
            get;
            set;
        }
        public int taskID    {
            get;
            set;
        }
        public int rotation    {
            get;
            set;
        }
        public string movie    {
            get;
            set;
        }
        public string sound    {
            get;
            set;
        }
        public int minLevel    {
            get;
            set;
        }
        /// <summary>
        /// The only floating-point column; Read takes it with ReadFloat and BaseTimeLimit returns
        /// it unchanged.
        /// </summary>
        public float timeLimit    {
            get;
            set;
        }
        public int pkMode    {
            get;
            set;
        }
        public int pickRange    {
            get;
            set;
        }
        public string startPosePosition    {
            get;
            set;
        }
        public string endPosePosition    {
            get;
            set;
        }
        /// <summary>
        /// This bool column, like every bool column here, is stored as a single byte where any
        /// nonzero value means true.
        /// </summary>
        public bool mount    {
            get;
            set;
        }
        public int level    {
            get;
            set;
        }
        public int upgradeHeroLevel    {
            get;
            set;
        }
        public int upgradePower    {
            get;
            set;
        }
        public int PRIZE_gold_bound    {
            get;
            set;
        }
        public string COST_item    {
            get;
            set;
        }
        public string monsterHead    {
            get;
            set;
        }
        public int free    {
            get;
            set;
        }
        public int addMax    {
            get;
            set;
        }
        public int challengeMax    {
            get;
            set;
        }
        public string description    {
            get;
            set;
        }
        public int systemId    {
            get;
            set;
        }
        public string strong    {
            get;
            set;
        }
        public bool forbidManualMove    {
            get;
            set;
        }
        public int forbidSpellType    {
            get;
            set;
        }
        public bool forbidSpecialSpell    {
            get;
            set;
        }
        /// <summary>
        /// Not assigned by Read, so BaseActorInCd reports false on a freshly constructed row unless
        /// this property is set directly.
        /// </summary>
        public bool actorInCd    {
            get;
            set;
        }
        public string fightPoint    {
            get;
            set;
        }
        public string bornPointA    {
            get;
            set;
        }
        public string bornPointB    {
            get;
            set;
        }
        public string addGodAttackPer    {
            get;
            set;
        }
        public int fightTeamId    {
            get;
            set;
        }
        public int fightDelay    {
            get;
            set;
        }


        /// <summary>
        /// Consumes the columns strictly in this order, mixing int, float, string and byte reads.
        /// Inserting, dropping or swapping a call shifts every later column and corrupts the rest
        /// of the row. Returns id, the same value BaseID exposes.
        /// </summary>
        public override int Read(ByteBuf buf)
        {          
            id  = buf.ReadInt();
            name  = buf.ReadUTFString();
            map  = buf.ReadUTFString();
            dungeonType  = buf.ReadInt();
            taskID  = buf.ReadInt();
            rotation  = buf.ReadInt();
            movie  = buf.ReadUTFString();
            sound  = buf.ReadUTFString();
            minLevel  = buf.ReadInt();
            timeLimit  = buf.ReadFloat();
            pkMode  = buf.ReadInt();
            pickRange  = buf.ReadInt();
            startPosePosition  = buf.ReadUTFString();
            endPosePosition  = buf.ReadUTFString();
            // Byte to bool: 0 gives false, and 1 or any other nonzero byte gives true.
            mount  = buf.ReadByte() == 0 ? false : true;
            level  = buf.ReadInt();
            upgradeHeroLevel  = buf.ReadInt();
            upgradePower  = buf.ReadInt();
            PRIZE_gold_bound  = buf.ReadInt();
            // Kept as the raw string; nothing in this class splits or parses it, and BaseCOST_item
            // hands it out as is.
            COST_item  = buf.ReadUTFString();
            monsterHead  = buf.ReadUTFString();
            free  = buf.ReadInt();
            addMax  = buf.ReadInt();
            challengeMax  = buf.ReadInt();
            description  = buf.ReadUTFString();
            systemId  = buf.ReadInt();
            strong  = buf.ReadUTFString();
            // A byte flag, then forbidSpellType as an int, then another byte flag; each read's
            // width must match the data layout.
            forbidManualMove  = buf.ReadByte() == 0 ? false : true;
            forbidSpellType  = buf.ReadInt();
            forbidSpecialSpell  = buf.ReadByte() == 0 ? false : true;
            // The last six columns, fightPoint through fightDelay, have no Base* override here and
            // are reached through the ArenaMountainDB properties.
            fightPoint  = buf.ReadUTFString();
            bornPointA  = buf.ReadUTFString();
            bornPointB  = buf.ReadUTFString();
            addGodAttackPer  = buf.ReadUTFString();
            fightTeamId  = buf.ReadInt();
            fightDelay  = buf.ReadInt();
            return id;
        }
        #region  BaseData

        /// <summary>
        /// Sets the inherited type to 2, where ConquerMountainDB uses 998, and clears IsMapMontage.
        /// Both come from the constructor, not from Read, so each ArenaMountainDB starts with them
        /// before any data is read.
        /// </summary>
        public ArenaMountainDB()
        {
            type = 2;
            IsMapMontage = false;
        }

        public override int BaseID
        {
            get
            {
                return id;
            }
        }
        public override string BaseName
        {
            get
            {
                return name;
            }
        }
        public override string BaseMap
        {
            get
            {
                return map;
            }
        }
        public override int BaseMinLevel
        {
            get
            {
                return minLevel;
            }
        }
        public override int BaseRotation
        {
            get
            {
                return rotation;
            }
        }
        public override string BaseMovie
        {
            get
            {
                return movie;
            }
        }
        public override string BaseSound
        {
            get
            {
                return sound;
            }
        }
        public override int BasePkMode
        {
            get
            {
                return pkMode;
            }
        }
        /// <summary>
        /// Revive-in-place, BaseReplyMedicine and BasePowerfulDrug return fixed values (false, 0
        /// and 0) with no column behind them, so the data cannot change them for this class.
        /// </summary>
        public override bool BaseReviveWhereHeWasFree
        {
            get
            {
                return false;
            }
        }
        public override int BaseReplyMedicine
        {
            get
            {
                return 0;
            }
        }
        public override int BasePowerfulDrug
        {
            get
            {
                return 0;
            }
        }
        public override bool BaseMount
        {
            get
            {
                return mount;
            }
        }
        public override int BaseDungeonType
        {
            get
            {
                return dungeonType;
            }
        }
        public override string BaseStartPosePosition
        {
            get
            {
                return startPosePosition;
            }
        }
        public override string BaseEndPosePosition
        {
            get
            {
                return endPosePosition;
            }
        }
        /// <summary>
        /// Returns dungeonType, the same column BaseDungeonType returns, so the two getters agree
        /// for this class.
        /// </summary>
        public override int BaseTaskMapType
        {
            get
            {
                return dungeonType;
            }
        }
        /// <summary>
        /// Constant true for every arena row; no column controls it.
        /// </summary>
        public override bool IsSingleInstanceZones
        {
            get
            {
                return true;
            }
        }
        public override int BasePickRange
        {
            get
            {
                return pickRange;
            }
        }
        public override int BaseTaskID
        {
            get
            {
                return taskID;
            }
        }
        public override int BaseLevel
        {
            get
            {
                return level;
            }
        }
        public override int BaseUpgradeHeroLevel
        {
            get
            {
                return upgradeHeroLevel;
            }
        }
        public override float BaseTimeLimit
        {
            get { return timeLimit; }
        }
        public override int BaseUpgradePower
        {
            get
            {
                return upgradePower;
            }
        }

        /// <summary>
        /// BaseFree, BaseCOST_item, BaseAddMax and BaseChallengeMax return the free, COST_item,
        /// addMax and challengeMax columns unchanged. No clamping or defaulting happens here, so a
        /// zero in the data reaches callers as zero.
        /// </summary>
        public override int BaseFree
        {
            get
            {
                return free;
            }
        }
        public override string BaseCOST_item
        {
            get
            {
                return COST_item;
            }
        }
        public override int BaseAddMax
        {
            get
            {
                return addMax;
            }
        }

        public override int BaseChallengeMax
        {
            get
            {
                return challengeMax;
            }
        }
        public override string BaseDescription
        {
            get
            {
                return description;
            }
        }
        public override string BaseStrong
        {
            get
            {
                return strong;
            }
        }

        public override int BaseSystemId
        {
            get
            {
                return systemId;
            }
        }
        public override string BasemMonsterHead
        {
            get
            {
                return monsterHead;
            }
        }
        /// <summary>
        /// The three forbid getters return Read's values directly: two from byte-encoded flags and
        /// one from the int forbidSpellType.
        /// </summary>
        public override bool BaseForbidSpecialSpell
        {
            get { return forbidSpecialSpell; }
        }
        public override int BaseForbidSpellType
        {
            get { return forbidSpellType; }
        }
        public override bool BaseForbidManualMove
        {
            get { return forbidManualMove; }
        }
        /// <summary>
        /// Reflects actorInCd, which Read leaves untouched.
        /// </summary>
        public override bool BaseActorInCd
        {
            get { return actorInCd; }
        }

        #endregion
    }
}
