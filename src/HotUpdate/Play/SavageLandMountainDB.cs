/*
 * Holds one map record of type 22, filled by Read from a ByteBuf in a fixed field order and
 * exposed through the MapBaseDB Base* overrides. Unlike the other map records in this namespace,
 * it reports itself as not single-instance. It also returns a fixed true for BaseMapCull and
 * BaseAutoPickDrops. fogs, bossMonster and mapCull are read into public properties, but no
 * override here exposes them.
 */
using System.Diagnostics.CodeAnalysis;
namespace HotUpdate.Play
{
    public class SavageLandMountainDB : MapBaseDB
    {
        public SavageLandMountainDB()
        {
            // Sets type to 22, which distinguishes this record from the 10, 14 and 17 set by the
            // other map classes here.
            type = 22;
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
        /// Constant true; the mapCull byte read in Read does not feed this property.
        /// </summary>
        public override bool BaseMapCull => true;

        /// <summary>
        /// The revive, medicine and drug values are fixed and ignore the data.
        /// </summary>
        public override bool BaseReviveWhereHeWasFree => false;

        public override int BaseReplyMedicine => 0;

        public override int BasePowerfulDrug => 0;

        public override bool BaseMount => mount;

        public override int BaseDungeonType => dungeonType;

        public override string BaseStartPosePosition => startPosePosition;

        public override string BaseEndPosePosition => endPosePosition;

        /// <summary>
        /// Mirrors BaseDungeonType.
        /// </summary>
        public override int BaseTaskMapType => dungeonType;

        public override int BasePickRange => pickRange;

        public override int BaseTaskID => taskID;

        public override int BaseLevel => level;

        public override int BaseUpgradeHeroLevel => upgradeHeroLevel;

        public override float BaseTimeLimit => timeLimit;

        public override int BaseUpgradePower => upgradePower;

        public override string BaseDescription => description;

        public override string BaseStrong => strong;

        public override int BaseSystemId => systemId;

        public override bool BaseForbidManualMove => forbidManualMove;

        public override int BaseForbidSpellType => forbidSpellType;

        public override bool BaseForbidSpecialSpell => forbidSpecialSpell;

        /// <summary>
        /// Returns false here, while the other map records in this namespace return true.
        /// </summary>
        public override bool IsSingleInstanceZones { get => false; }

        /// <summary>
        /// Constant true for every record of this class.
        /// </summary>
        public override bool BaseAutoPickDrops => true;

        public int id { set; get; }
        public string name { set; get; }
        public string map { set; get; }
        public int dungeonType { set; get; }
        public bool mapCull { set; get; }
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
        public string description { set; get; }
        public int systemId { set; get; }
        public string strong { set; get; }
        public bool forbidManualMove { set; get; }
        public int forbidSpellType { set; get; }
        public bool forbidSpecialSpell { set; get; }

        public string fogs { set; get; }
        public string bossMonster { set; get; }

        /// <summary>
        /// Consumes buf in the exact binary field order and returns the id read first. A mismatch
        /// in order or count misaligns every later field.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            name = buf.ReadUTFString();
            map = buf.ReadUTFString();
            dungeonType = buf.ReadInt();
            // mapCull is a one-byte bool placed right after dungeonType, a position none of the
            // other layouts here has.
            mapCull = buf.ReadByte() != 0;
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
            mount = buf.ReadByte() != 0;
            level = buf.ReadInt();
            upgradeHeroLevel = buf.ReadInt();
            upgradePower = buf.ReadInt();
            description = buf.ReadUTFString();
            systemId = buf.ReadInt();
            strong = buf.ReadUTFString();
            // Bools take one byte each, and any nonzero value means true.
            forbidManualMove = buf.ReadByte() != 0;
            forbidSpellType = buf.ReadInt();
            forbidSpecialSpell = buf.ReadByte() != 0;

            // fogs and bossMonster close the layout and are kept as raw strings, with no further
            // parsing.
            fogs = buf.ReadUTFString();
            bossMonster = buf.ReadUTFString();
            return id;
        }
    }
} 
