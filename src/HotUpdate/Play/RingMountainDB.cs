/*
 * Holds one map record and fills it field by field from a ByteBuf in Read. Map code reads the
 * record through the MapBaseDB Base* overrides. The constructor sets only type and IsMapMontage,
 * so the other properties carry data only after Read has run. Most overrides return the loaded
 * property unchanged. A few return fixed values that ignore the data. BaseForbidRace converts
 * forbidRace once and caches the array. GetId turns a layer number into a record id by adding
 * 11000.
 */
using System.Diagnostics.CodeAnalysis;
namespace HotUpdate.Play
{
    public class RingMountainDB : MapBaseDB
    {

        public RingMountainDB() 
        {
            // Sets type to 17 for this subclass; the sibling map records in this namespace use 10,
            // 14 and 22, and all of them switch IsMapMontage off.
            type = 17;
            IsMapMontage = false;
        }

        /// <summary>
        /// Builds a record id by offset: layer 3 gives 11003. There is no range check, so a
        /// negative layer yields an id below 11000.
        /// </summary>
        public static int GetId(int layer) { return 11000 + layer; }

        public override int BaseID => id;

        public override string BaseName => name;

        public override string BaseMap => map;

        public override int BaseMinLevel => minLevel;

        public override int BaseRotation => rotation;

        public override string BaseMovie => movie;

        public override string BaseSound => sound;

        public override int BasePkMode => pkMode;

        /// <summary>
        /// The next three values are constants: BaseReviveWhereHeWasFree stays false, and
        /// BaseReplyMedicine and BasePowerfulDrug stay 0, no matter what Read loads.
        /// </summary>
        public override bool BaseReviveWhereHeWasFree => false;

        public override int BaseReplyMedicine => 0;

        public override int BasePowerfulDrug => 0;

        public override bool BaseMount => mount;

        public override int BaseDungeonType => dungeonType;

        public override string BaseStartPosePosition => startPosePosition;

        public override string BaseEndPosePosition => endPosePosition;

        /// <summary>
        /// Returns dungeonType, the same value as BaseDungeonType, because the record has no
        /// separate task-map field.
        /// </summary>
        public override int BaseTaskMapType => dungeonType;

        /// <summary>
        /// Fixed true for every record of this class, unlike the read-driven properties around it.
        /// </summary>
        public override bool IsSingleInstanceZones => true;

        public override int BasePickRange => pickRange;

        public override int BaseTaskID => taskID;

        public override int BaseLevel => level;

        public override int BaseUpgradeHeroLevel => upgradeHeroLevel;

        public override float BaseTimeLimit => timeLimit;

        public override int BaseUpgradePower => upgradePower;

        public override int BaseFree => free;

        public override string BaseCOST_item => COST_item;

        public override int BaseAddMax => addMax;

        public override int BaseChallengeMax => challengeMax;

        public override int BaseCostType =>costType;

        public override string BaseStrong => strong;

        public override int BaseSystemId => systemId;

        public override int BaseActorHurtPer => actorHurtPer;
        public override int BaseGodHurtPer => godHurtPer;

        public override string BaseActorDes => actorDes;

        public override string BaseGodDes => godDes;

        public override int BaseFightTeamId => fightTeamId;

        public override int BaseDayOfWeek => dayOfWeek;

        public override string BaseSeasonTimes => seasonTimes;

        public override string BaseCopyRes =>   CopyRes;

        public override int BaseMonsterID => monsterID;

        public override int BaseWuXing => wuxing;
        public override int BaseWuxingReduce => wuxingReduce;
        public override int BaseActorHurtReducePer => actorHurtReducePer;

        /// <summary>
        /// Cache for BaseForbidRace; it stays null until the getter first runs.
        /// </summary>
        private int[] mBaseForbidRace = null;

        public override int[] BaseForbidRace
        {
            get
            {
                // On first access the getter converts forbidRace with ToIntArr('=') and stores the
                // result. Later accesses return that stored array, so assigning forbidRace
                // afterwards does not change what the getter yields. If the conversion returns
                // null, it is attempted again on the next access.
                if (mBaseForbidRace == null)
                    return mBaseForbidRace = forbidRace.ToIntArr('=');
                else
                    return mBaseForbidRace;
            }
        }

        public override int BaseForbidWuxing => forbidWuxing;
        public override bool BaseForbidSpecialSpell => forbidSpecialSpell;

        public override int BaseForbidSpellType => forbidSpellType;
        public override int BaseActorChangeCd => actorChangeCd;
        public override bool BaseForbidPetSpell => forbidPetSpell;
        public override bool BaseForbidManualMove => forbidManualMove;

        public override bool BaseActorInCd => actorInCd;

        public int id { set; get; }
        public string name { set; get; }
        public string map { set; get; }
        public int dungeonType { set; get; }
        public int dayOfWeek { set; get; }
        public int taskID { set; get; }
        public int rotation { set; get; }
        public string movie { set; get; }
        public string sound { set; get; }
        public int minLevel { set; get; }
        public float timeLimit { set; get; }
        public int pkMode { set; get; }
        public int pickRange { set; get; }
        public string startPosePosition { set; get; }
        public string endPosePosition { set; get; }
        public bool mount { set; get; }
        public int level { set; get; }
        public int upgradeHeroLevel { set; get; }
        public int upgradePower { set; get; }
        public string COST_item { set; get; }
        public int monsterID { set; get; }
        public string CopyRes { set; get; }
        public int free { set; get; }
        public int addMax { set; get; }
        public int challengeMax { set; get; }
        public int costType { set; get; }
        public int systemId { set; get; }
        public string strong { set; get; }
        public string seasonTimes { set; get; }
        public int wuxing { set; get; }
        public int actorHurtPer { set; get; }
        public int godHurtPer { set; get; }
        public string actorDes { set; get; }
        public string godDes { set; get; }
        public int fightTeamId { set; get; }
        public int wuxingReduce { set; get; }
        public int actorHurtReducePer { set; get; }
        public string forbidRace { set; get; }
        public int forbidWuxing { set; get; }
        public bool forbidSpecialSpell { set; get; }
        public int forbidSpellType { set; get; }
        public int actorChangeCd { set; get; }
        public bool forbidPetSpell {  set; get; }
        public bool forbidManualMove {  set; get; }
        public bool actorInCd {  set; get; }

        /// <summary>
        /// Fills every property from buf in a fixed order that must match the binary layout
        /// exactly. Each call consumes the next bytes, so adding, dropping or reordering one read
        /// shifts every field after it. Strings come from ReadUTFString, timeLimit from ReadFloat,
        /// and each bool from one byte.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            map = buf.ReadUTFString();
            dungeonType = buf.ReadInt();
            // Only this record reads dayOfWeek, placed right after dungeonType; the other three
            // layouts here do not have this field.
            dayOfWeek = buf.ReadInt();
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
            // Bools are stored as one byte each: 0 reads as false and any other value, such as 1
            // or 255, reads as true.
            mount = buf.ReadByte() != 0;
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
            seasonTimes = buf.ReadUTFString();
            wuxing = buf.ReadInt();
                     
            actorHurtPer = buf.ReadInt();
            godHurtPer = buf.ReadInt();
            actorDes = buf.ReadUTFString();

            godDes = buf.ReadUTFString();
            fightTeamId = buf.ReadInt();
            
            wuxingReduce = buf.ReadInt();
            actorHurtReducePer = buf.ReadInt();
            // forbidRace is kept here as a raw string; BaseForbidRace converts it lazily when
            // first asked.
            forbidRace = buf.ReadUTFString();
            
            forbidWuxing = buf.ReadInt();
            forbidSpecialSpell = buf.ReadByte() != 0;
            forbidSpellType = buf.ReadInt();
            actorChangeCd = buf.ReadInt();
            forbidPetSpell = buf.ReadByte() != 0;
            forbidManualMove = buf.ReadByte() != 0;
            actorInCd = buf.ReadByte() != 0;
            // Returns the id taken from the first read, the same value that BaseID exposes.
            return id;
        }
    }
}
