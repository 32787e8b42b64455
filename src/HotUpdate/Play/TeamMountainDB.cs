/*
 * Describes one team dungeon row for MapBaseDB consumers. The constructor fixes the inherited type
 * at 23, Read fills the properties from a ByteBuf in stored order, and the Base overrides forward
 * most fields to the shared members. Unlike SpellMountainDB, JiuLiMountainDB and WuxingMountainDB,
 * this row reports IsSingleInstanceZones false and IsMultipleInstanceZones true. It also carries
 * stage, layer, meridian gates, bornPointA, a currency prize map and personBuff, which are reached
 * only through this type.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class TeamMountainDB : MapBaseDB
    {
        /// <summary>
        /// Set once before any Read. Read never assigns type or IsMapMontage, so every row carries
        /// 23 and false.
        /// </summary>
        public TeamMountainDB() 
        {
            type = 23;//关联MapBaseDB
            IsMapMontage = false;
        }

        /// <summary>
        /// Each forwarder reads its property at call time, so it reflects the last Read.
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
        /// Constants, not data: every row reports false for BaseReviveWhereHeWasFree and 0 for
        /// BaseReplyMedicine and BasePowerfulDrug.
        /// </summary>
        public override bool BaseReviveWhereHeWasFree => false;

        public override int BaseReplyMedicine => 0;

        public override int BasePowerfulDrug => 0;

        public override bool BaseMount => mount;

        public override int BaseDungeonType => dungeonType;

        public override string BaseStartPosePosition => startPosePosition;

        public override string BaseEndPosePosition => endPosePosition;

        /// <summary>
        /// Mirrors dungeonType, so BaseTaskMapType and BaseDungeonType always agree here.
        /// </summary>
        public override int BaseTaskMapType => dungeonType;

        /// <summary>
        /// Both instance flags are hard-coded for every row, independent of the buffer.
        /// </summary>
        public override bool IsSingleInstanceZones => false;
        
        public override bool IsMultipleInstanceZones => true;

        public override int BasePickRange => pickRange;

        public override int BaseTaskID => taskID;

        public override int BaseLevel => level;

        public override int BaseUpgradeHeroLevel => upgradeHeroLevel;

        public override float BaseTimeLimit => timeLimit;

        public override int BaseUpgradePower => upgradePower;

     
        /// <summary>
        /// description, systemId and strong are forwarded as stored, and strong is kept as raw
        /// text.
        /// </summary>
        public override string BaseDescription => description;
        
        public override int BaseSystemId => systemId;
  
        public override string BaseStrong => strong;

        public override bool BaseForbidSpecialSpell => forbidSpecialSpell;

        public override int BaseForbidSpellType => forbidSpellType;

        public override bool BaseForbidManualMove => forbidManualMove;

        
        /// <summary>
        /// 副本编号 
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 副本名称（界面显示）
        /// </summary>
        public string StageName { get; set; }

        /// <summary>
        /// 副本名称（挑战界面显示名称）
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 所属大关 
        /// </summary>
        public int stage { get; set; }

        /// <summary>
        /// 所属小关 
        /// </summary>
        public int layer { get; set; }

        /// <summary>
        /// 副本化身地图 
        /// </summary>
        public string map { get; set; }

        /// <summary>
        /// 挑战小怪图标 
        /// </summary>
        public string icon { get; set; }

        /// <summary>
        /// 下拉按钮话身图标 
        /// </summary>
        public string tinyIcon { get; set; }

        /// <summary>
        /// bossicon 
        /// </summary>
        public string layerIcon { get; set; }

        /// <summary>
        /// 副本类型 
        /// </summary>
        public int dungeonType { get; set; }

        /// <summary>
        /// 任务id 
        /// </summary>
        public int taskID { get; set; }

        /// <summary>
        /// 副本地图角度 
        /// </summary>
        public int rotation { get; set; }

        /// <summary>
        /// 副本过场动画死名字 
        /// </summary>
        public string movie { get; set; }
        
        /// <summary>
        /// 背景音乐 
        /// </summary>
        public string sound { get; set; }

        /// <summary>
        /// 最小等级（小于等级的玩家无法进入副本） 
        /// </summary>
        public int minLevel { get; set; }

        /// <summary>
        /// 小于这个经络阶不可挑战 
        /// </summary>
        public int minMeridianStage { get; set; }

        /// <summary>
        /// 副本达到该条件之后才能进行扫荡各线镇魂，该字段表示必须通过的经络阶数 
        /// </summary>
        public int sweepMeridianStage { get; set; }

        /// <summary>
        /// 时间限制(0代表不受时间限制） 
        /// </summary>
        public float timeLimit { get; set; }

        /// <summary>
        /// 副本模式(副本和普通地图一样，有不同的pk模式。 
        /// </summary>
        public int pkMode { get; set; }

        /// <summary>
        /// 收集神器副本地图拾取判定 
        /// </summary>
        public int pickRange { get; set; }

        /// <summary>
        /// 玩家走向副本的站位 
        /// </summary>
        public string startPosePosition { get; set; }

        /// <summary>
        /// 玩家走离副本的退场站位 
        /// </summary>
        public string endPosePosition { get; set; }

        /// <summary>
        /// 是否在副本中允许上马(1：允许，2：不允许） 
        /// </summary>
        public bool mount { get; set; }

        /// <summary>
        /// 等级要求 
        /// </summary>
        public int level { get; set; }

        /// <summary>
        /// 提升到某等级执行 
        /// </summary>
        public int upgradeHeroLevel { get; set; }

        /// <summary>
        /// 提升战力到达什么值执行 
        /// </summary>
        public int upgradePower { get; set; }


        /// <summary>
        /// 玩法详情汉字描述 
        /// </summary>
        public string description { get; set; }
        
        /// <summary>
        /// 系统ID 
        /// </summary>
        public int systemId { get; set; }
        
        /// <summary>
        /// 系统等级说明 
        /// </summary>
        public string strong { get; set; }

        /// <summary>
        /// 禁止手动移动 
        /// </summary>
        public bool forbidManualMove { get; set; }

        /// <summary>
        /// 被攻击时禁止性技能类型(0为不禁止 1禁止回城类型 2禁止技能类型所有技能） 
        /// </summary>
        public int forbidSpellType { get; set; }

        /// <summary>
        /// 禁止特殊技能 
        /// </summary>
        public bool forbidSpecialSpell { get; set; }

        /// <summary>
        /// 禁止宠物技能 
        /// </summary>
        public bool forbidPetSpell { get; set; }

        /// <summary>
        /// 组队的时候，进副本传送的坐标 X Z 
        /// </summary>
        public string bornPointA { get; set; }

        /// <summary>
        /// 奖励货币 
        /// </summary>
        public Dictionary<int, BigInt> PRIZE_CurrencyStruct { get; set; }
        
        /// <summary>
        /// personBuff is the last field in the stored row and is kept as an unparsed string.
        /// </summary>
        public string personBuff { get; set; }
        /// <summary>
        /// The reads follow the binary layout exactly. StageName sits between id and name, so
        /// swapping those reads would swap the two strings, and shifting any line misaligns the
        /// rest.
        /// </summary>
        public override int Read(ByteBuf buf)
        {
            id = buf.ReadInt();
            StageName = buf.ReadUTFString();
            name = buf.ReadUTFString();
            // stage and layer are stored as plain ints and are not exposed through MapBaseDB.
            stage = buf.ReadInt();
            layer = buf.ReadInt();
            map = buf.ReadUTFString();
            icon = buf.ReadUTFString();
            tinyIcon = buf.ReadUTFString();
            layerIcon = buf.ReadUTFString();
            dungeonType = buf.ReadInt();
            taskID = buf.ReadInt();
            rotation = buf.ReadInt();
            movie = buf.ReadUTFString();
            sound = buf.ReadUTFString();
            // minMeridianStage and sweepMeridianStage come right after minLevel; neither is
            // exposed through a Base override.
            minLevel = buf.ReadInt();
            minMeridianStage = buf.ReadInt();
            sweepMeridianStage = buf.ReadInt();
            // timeLimit is read as a float and forwarded through BaseTimeLimit unchanged.
            timeLimit = buf.ReadFloat();
            pkMode = buf.ReadInt();
            pickRange = buf.ReadInt();
            startPosePosition = buf.ReadUTFString();
            endPosePosition = buf.ReadUTFString();
            // One byte per flag: 0 gives false, and any nonzero value gives true.
            mount = buf.ReadByte() != 0;
            level = buf.ReadInt();
            upgradeHeroLevel = buf.ReadInt();
            upgradePower = buf.ReadInt();
            description = buf.ReadUTFString();
            systemId = buf.ReadInt();
            strong = buf.ReadUTFString();
            forbidManualMove = buf.ReadByte() != 0;
            forbidSpellType = buf.ReadInt();
            forbidSpecialSpell = buf.ReadByte() != 0;
            // forbidPetSpell is read here but has no Base override, so MapBaseDB callers cannot
            // see it.
            forbidPetSpell = buf.ReadByte() != 0;
            // bornPointA stays a raw string; no coordinates are parsed here.
            bornPointA = buf.ReadUTFString();
            // Currency prizes are a 16-bit count followed by int id and BigInt pairs, with each
            // BigInt built from a long then an int. With a count of zero or less
            // PRIZE_CurrencyStruct stays null, and a repeated id makes Dictionary.Add throw.
            var PRIZE_CurrencyStructCount = buf.ReadShort();
            if(PRIZE_CurrencyStructCount > 0)
            {
                PRIZE_CurrencyStruct = new Dictionary<int, BigInt>();
                for(int i0 = 0;i0 < PRIZE_CurrencyStructCount; ++i0)
                {
                    PRIZE_CurrencyStruct.Add(buf.ReadInt(), new BigInt(buf.ReadLong(), buf.ReadInt()));
                }
            }
            // personBuff follows the currency block, so its position depends on the count read
            // above.
            personBuff = buf.ReadUTFString();
            // Returns id, which BaseID also exposes, as the row key.
            return this.id;
        }
    }
}
