/*
 * Holds one conquer map row and follows the same decode-then-expose pattern as ArenaMountainDB.
 * Read fills the auto-properties from a ByteBuf column by column, the constructor sets the
 * inherited type to 998 and clears IsMapMontage, and the Base* overrides serve those columns
 * through MapBaseDB. The layout shares its first nineteen columns with the arena row, then
 * diverges: an energy cost string takes the place of the item cost, and actorInCd is read as the
 * final byte.
 */
namespace HotUpdate.Play
{
    public partial class ConquerMountainDB:MapBaseDB
    {

        /// <summary>
        /// Key of the row: Read returns it and BaseID exposes it.
        /// </summary>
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
        /// Float column read with ReadFloat; BaseTimeLimit returns it unchanged.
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
        /// <summary>
        /// Stored as the raw string from the data; no override in this class exposes it, so callers
        /// read it through this property.
        /// </summary>
        public string COST_conquer_energy    {
            get;
            set;
        }
        public string monsterHead    {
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
        public string bornPointA    {
            get;
            set;
        }
        public string bornPointB    {
            get;
            set;
        }
        public int fightDelay    {
            get;
            set;
        }
        /// <summary>
        /// Unlike in the arena row, this flag is part of the data: Read takes it as the last byte,
        /// so BaseActorInCd reflects the table.
        /// </summary>
        public bool actorInCd    {
            get;
            set;
        }


        /// <summary>
        /// Reads 31 columns in this exact sequence and returns id. The sequence is the data layout,
        /// so any change to the order, count or read width shifts every column after it.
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
            // Bool columns are one byte each: 0 is false and any other value is true.
            mount  = buf.ReadByte() == 0 ? false : true;
            level  = buf.ReadInt();
            upgradeHeroLevel  = buf.ReadInt();
            upgradePower  = buf.ReadInt();
            PRIZE_gold_bound  = buf.ReadInt();
            // Column 20 differs from the arena layout: here it is an energy cost string, where the
            // arena row has COST_item.
            COST_conquer_energy  = buf.ReadUTFString();
            monsterHead  = buf.ReadUTFString();
            // description follows monsterHead directly; this layout has no free, addMax or
            // challengeMax columns between them.
            description  = buf.ReadUTFString();
            systemId  = buf.ReadInt();
            strong  = buf.ReadUTFString();
            forbidManualMove  = buf.ReadByte() == 0 ? false : true;
            forbidSpellType  = buf.ReadInt();
            forbidSpecialSpell  = buf.ReadByte() == 0 ? false : true;
            // bornPointA and bornPointB are kept as raw strings; nothing here parses them into
            // positions.
            bornPointA  = buf.ReadUTFString();
            bornPointB  = buf.ReadUTFString();
            // fightDelay has no Base* override here and is reached through this property.
            fightDelay  = buf.ReadInt();
            actorInCd  = buf.ReadByte() == 0 ? false : true;
            return id;
        }
        #region  BaseData
        /// <summary>
        /// Sets the inherited type to 998, where ArenaMountainDB uses 2, and clears IsMapMontage
        /// before any Read.
        /// </summary>
        public ConquerMountainDB()
        {
            type = 998;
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
        /// Three getters return fixed values (false, 0 and 0) rather than columns, matching the
        /// arena row.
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
        /// Mirrors BaseDungeonType by returning dungeonType.
        /// </summary>
        public override int  BaseTaskMapType
        {
            get
            {
                return dungeonType;
            }
        }
        /// <summary>
        /// True for this class regardless of any column.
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
            get{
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
		/// <summary>
		/// The remaining getters pass columns through unchanged; before Read runs they return 0,
		/// false or null.
		/// </summary>
		public override int BaseUpgradeHeroLevel
		{
			get {
				return upgradeHeroLevel;
			}
		}
		public override float BaseTimeLimit {
			get { return timeLimit; }
		}
		public override int BaseUpgradePower
		{
			get {
				return upgradePower;
			}
		}
		public override string BaseDescription
		{
			get {
				return description;
			}
		}
		public override string BaseStrong
		{
			get {
				return strong;
			}
		}

		public override int BaseSystemId
		{
			get {
				return systemId;
			}
		}
		public override string BasemMonsterHead
		{
			get {
				return monsterHead;
			}
		}
		/// <summary>
		/// Two forbid flags come from byte columns and forbidSpellType from an int column, all as
		/// Read stored them.
		/// </summary>
		public override bool BaseForbidSpecialSpell
		{
			get {return forbidSpecialSpell;}
		}
		public override int BaseForbidSpellType
		{
			get {return forbidSpellType;}
		}
		public override bool BaseForbidManualMove
		{
			get {return forbidManualMove;}
		}
        public override bool BaseActorInCd
        {
            get { return actorInCd; }
        } 
        #endregion
    }
}
