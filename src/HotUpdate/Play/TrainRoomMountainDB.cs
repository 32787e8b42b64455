/*
 * Describes one map entry of the TrainRoomMountain kind through the MapBaseDB members. The
 * constructor sets the map type and turns IsMapMontage off, Read fills the local properties from a
 * ByteBuf, and the Base overrides expose some of those properties to code that works with
 * MapBaseDB. Several overrides return the base class value instead of a local property, so those
 * local values are read but not passed on through the Base members.
 */
namespace HotUpdate.Play
{
    public class TrainRoomMountainDB : MapBaseDB
    {
        /// <summary>
        /// Runs before any Read, so type and IsMapMontage are set from construction no matter what
        /// the data holds.
        /// </summary>
        public TrainRoomMountainDB()
        {
            type = MapType.TrainRoomMountain;
            IsMapMontage = false;
        }
        /// <summary>
        /// Returns a fixed id that does not come from the data. Because it is static it can be
        /// called without loading a row, and it need not equal the id that Read sets.
        /// </summary>
        public static int GetId()
        {
            return 110111;
        }

        /// <summary>
        /// Each of these Base members forwards to the matching local property, so its value comes
        /// from the last Read. Before any Read it gives the default 0, null or false.
        /// </summary>
        public override int BaseID => id;
        public override string BaseName => name;
        public override string BaseMap => map;
        public override int BaseDungeonType => dungeonType;
        public override int BaseMinLevel => minLevel;
        public override int BaseRotation => rotation;

        /// <summary>
        /// Fixed to true for this type rather than read from the data.
        /// </summary>
        public override bool IsSingleInstanceZones => true;
        public override int BasePickRange => pickRange;
        public override string BaseSound => sound;
        /// <summary>
        /// Returns the base class value, not timeLimit, so the timeLimit read below does not reach
        /// BaseTimeLimit.
        /// </summary>
        public override float BaseTimeLimit => base.BaseTimeLimit;
        public override int BaseForbidSpellType => forbidSpellType;
        public override bool BaseActorInCd => actorInCd;
        public override int BaseFree => free;
        public override string BaseCOST_item => COST_item;
        public override int BaseAddMax => addMax;
        public override int BaseChallengeMax => challengeMax;
        public override int BaseCostType => costType;
        public override string BaseStrong => strong;
        public override int BaseSystemId => systemId;
        /// <summary>
        /// These overrides also return the base class values. The level, upgradeHeroLevel,
        /// upgradePower, monsterID, CopyRes, wuxing, actorHurtPer, actorDes and fightTeamId read
        /// here are therefore not what they return.
        /// </summary>
        public override int BaseLevel => base.BaseLevel;
        public override int BaseUpgradeHeroLevel => base.BaseUpgradeHeroLevel;
        public override int BaseUpgradePower => base.BaseUpgradePower;
        public override int BaseMonsterID => base.BaseMonsterID;
        public override string BasemMonsterHead => base.BasemMonsterHead;
        public override string BaseCopyRes => base.BaseCopyRes;
        public override int BaseWuXing => base.BaseWuXing;
        public override int BaseActorHurtPer => base.BaseActorHurtPer;
        public override string BaseActorDes => base.BaseActorDes;
        public override int BaseFightTeamId => base.BaseFightTeamId;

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
        public string COST_item { get; set; }
        public int monsterID { get; set; }
        public string CopyRes { get; set; }
        public int free { get; set; }
        public int addMax { get; set; }
        public int challengeMax { get; set; }
        public int costType { get; set; }
        public int systemId { get; set; }
        public string strong { get; set; }
        public int wuxing { get; set; }
        public int actorHurtPer { get; set; }
        public string actorDes { get; set; }
        public int fightTeamId { get; set; }
        public int adId { get; set; }
        public int adCount { get; set; }
        public int useTimes { get; set; }
        public bool forbidSpecialSpell { get; set; }
        public int forbidSpellType { get; set; }
        public int actorChangeCd { get; set; }
        public bool forbidPetSpell { get; set; }
        public bool forbidManualMove { get; set; }
        public bool actorInCd { get; set; }

        /// <summary>
        /// Reads the local properties in the same order they are declared, and that order is the
        /// byte layout. Returns id.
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
            // Each flag is one byte: 0 gives false and any other value gives true. Every flag sits
            // at a fixed place between the ints and strings around it.
            mount = buf.ReadByte() == 0 ? false : true;
            level = buf.ReadInt();
            upgradeHeroLevel = buf.ReadInt();
            upgradePower = buf.ReadInt();
            COST_item = buf.ReadUTFString();
            monsterID = buf.ReadInt();
            CopyRes = buf.ReadUTFString();
            free = buf.ReadInt();
            addMax = buf.ReadInt();
            challengeMax = buf.ReadInt();
            costType = buf.ReadInt();
            systemId = buf.ReadInt();
            strong = buf.ReadUTFString();
            wuxing = buf.ReadInt();
            actorHurtPer = buf.ReadInt();
            actorDes = buf.ReadUTFString();
            fightTeamId = buf.ReadInt();
            adId = buf.ReadInt();
            adCount = buf.ReadInt();
            useTimes = buf.ReadInt();
            forbidSpecialSpell = buf.ReadByte() == 0 ? false : true;
            forbidSpellType = buf.ReadInt();
            actorChangeCd = buf.ReadInt();
            forbidPetSpell = buf.ReadByte() == 0 ? false : true;
            forbidManualMove = buf.ReadByte() == 0 ? false : true;
            actorInCd = buf.ReadByte() == 0 ? false : true;
            return id;
        }
    }
}
