/*
 * Holds one map record of type 10, loaded by Read from a ByteBuf in a fixed field order and
 * exposed through the MapBaseDB Base* overrides. The binary layout matches RuneMountainDB's field
 * for field. The one difference is that the counted int-pair block is stored as
 * PRIZE_CurrencyStruct1 and exposed through BasePRIZE_CurrencyStruct1. The revive and potion
 * values are constants and the record reports itself as single-instance. prizeParam and adCount
 * are read without any Base override.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
namespace HotUpdate.Play
{
    public class SilverMountainDB : MapBaseDB
    {
        public SilverMountainDB() 
        {
            // Sets type to 10; the other map classes here use 14, 17 and 22.
            type = 10;
            IsMapMontage = false;
        }     

        /// <summary>
        /// Most overrides are one-line pass-throughs to the properties declared below.
        /// </summary>
        public override int BaseID => id;
        public override string BaseName => name;
        public override string BaseMap => map;
        public override int BaseMinLevel => minLevel;
        public override int BaseRotation => rotation;
        public override string BaseMovie => movie;
        public override string BaseSound => sound;
        public override int BasePkMode => pkMode;
        /// <summary>
        /// These three return constants, whatever the data says.
        /// </summary>
        public override bool BaseReviveWhereHeWasFree => false;
        public override int BaseReplyMedicine => 0;
        public override int BasePowerfulDrug => 0;
        public override bool BaseMount => mount;
        public override int BaseDungeonType => dungeonType;
        public override string BaseStartPosePosition => startPosePosition;
        public override string BaseEndPosePosition => endPosePosition;
        /// <summary>
        /// Uses dungeonType, the same as BaseDungeonType.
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
        /// Null unless Read found a positive pair count.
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

        /// <summary>
        /// These public properties hold the raw loaded values; the Base* overrides above read from
        /// them.
        /// </summary>
        public int id { set; get; }
        public string name { set; get; }
        public string map { set; get; }
        public int dungeonType { set; get; }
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
        public Dictionary<int, int> PRIZE_CurrencyStruct1 { set; get; }
        public string COST_item { set; get; }
        public string monsterHead { set; get; }
        public int maxLevel { set; get; }
        public int free { set; get; }
        public int addMax { set; get; }
        public int challengeMax { set; get; }

        public int costType { set; get; }
        public string description { set; get; }
        public int systemId { set; get; }
        public string strong { set; get; }
        public string prizeParam { set; get; }
        public string monsterAttrParam_max_hp { set; get; }
        public int adId { set; get; }
        public int adCount { set; get; }
        public int forbidSpellType { set; get; }
        public bool forbidSpecialSpell { set; get; }
        public bool actorInCd { set; get; }


        /// <summary>
        /// Walks buf once in layout order. Every read advances the position, so the order below
        /// must match the data exactly or all later fields are misread. Returns the id read first.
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
            mount = buf.ReadByte() != 0;
            level = buf.ReadInt();
            upgradeHeroLevel = buf.ReadInt();
            upgradePower = buf.ReadInt();
            // The pair count is a short. A count of zero or below skips the loop and reads no pair
            // bytes, so PRIZE_CurrencyStruct1 keeps its previous value, which is null for a fresh
            // object.
            short _PRIZE_CurrencyStruct1_length = buf.ReadShort();
            if (_PRIZE_CurrencyStruct1_length > 0)
            {
                PRIZE_CurrencyStruct1 = new Dictionary<int, int>();
                for (int i = 0; i < _PRIZE_CurrencyStruct1_length; ++i)
                {
                    // The key is read before the value because C# evaluates arguments left to
                    // right; for example, ints 2 and 500 add the entry 2 -> 500. Dictionary.Add
                    // throws ArgumentException on a repeated key, which ends Read with the later
                    // fields unread.
                    PRIZE_CurrencyStruct1.Add(buf.ReadInt(), buf.ReadInt());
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
            // prizeParam and adCount are stored only as public properties; no Base override
            // returns them.
            prizeParam = buf.ReadUTFString();
            monsterAttrParam_max_hp = buf.ReadUTFString();
            adId = buf.ReadInt();
            adCount = buf.ReadInt();
            forbidSpellType = buf.ReadInt();
            // Each bool is one byte, and any nonzero value reads as true.
            forbidSpecialSpell = buf.ReadByte() != 0;
            actorInCd = buf.ReadByte() != 0;
            return id;
        }
    }
}
