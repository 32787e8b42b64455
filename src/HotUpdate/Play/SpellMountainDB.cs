/*
 * Describes one dungeon row for MapBaseDB consumers. The constructor fixes the inherited type at
 * 12 and IsMapMontage at false, and Read fills every property from a ByteBuf in stored order. The
 * long run of Base overrides forwards most of those properties, including the prize map, cost,
 * challenge limits and ad id, to the shared MapBaseDB members. A few overrides return constants
 * instead of data, and adCount is read but not exposed through any override.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.Play
{
    public class SpellMountainDB : MapBaseDB
    {
        /// <summary>
        /// Runs before any Read. Since Read never assigns type or IsMapMontage, these constructor
        /// values are what every loaded row reports.
        /// </summary>
        public SpellMountainDB() 
        {
            type = 12;//关联MapBaseDB
            IsMapMontage = false;
        }
        
        /// <summary>
        /// Each forwarding override reads its property at call time, so it reflects whatever the
        /// last Read stored.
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
        /// These three overrides ignore the data entirely: every row reports false for
        /// BaseReviveWhereHeWasFree and 0 for BaseReplyMedicine and BasePowerfulDrug.
        /// </summary>
        public override bool BaseReviveWhereHeWasFree => false;
        
        public override int BaseReplyMedicine => 0;
        
        public override int BasePowerfulDrug => 0;
        
        public override bool BaseMount => mount;
        
        public override int BaseDungeonType => dungeonType;
        
        public override string BaseStartPosePosition => startPosePosition;
        
        public override string BaseEndPosePosition => endPosePosition;
        
        /// <summary>
        /// BaseTaskMapType reuses dungeonType, so it always equals BaseDungeonType for this table.
        /// </summary>
        public override int BaseTaskMapType => dungeonType;
        
        /// <summary>
        /// Hard-coded: every row reports as a single-instance zone.
        /// </summary>
        public override bool IsSingleInstanceZones => true;
        
        public override int BasePickRange => pickRange;
        
        public override int BaseTaskID => taskID;
        
        public override int BaseLevel => level;
        
        public override int BaseUpgradeHeroLevel => upgradeHeroLevel;
        
        public override float BaseTimeLimit => timeLimit;
        
        public override int BaseUpgradePower => upgradePower;

        
        /// <summary>
        /// Returns the same dictionary instance Read built, so changes made through the base member
        /// show up on PRIZE_ItemStruct. It is null when the stored count was zero or less.
        /// </summary>
        public override Dictionary<int, int> BasePRIZE_ItemStruct => PRIZE_ItemStruct;
        
        public override int BaseMaxLevel => maxLevel;
        
        public override int BaseFree => free;
        
        /// <summary>
        /// COST_item is passed through as the raw string; nothing here parses it.
        /// </summary>
        public override string BaseCOST_item => COST_item;
        
        public override int BaseAddMax => addMax;
        
        public override int BaseChallengeMax => challengeMax;
        
        public override int BaseCostType => costType;
        
        public override string BaseDescription => description;

     
        public override int BaseSystemId => systemId;
        
        public override string BaseStrong => strong;

        
        /// <summary>
        /// prizeParam is forwarded as a plain int, with no scaling applied here.
        /// </summary>
        public override int BasePrizeParam => prizeParam;
        
        public override string BaseMonsterAttrParam_max_hp => monsterAttrParam_max_hp;
        
        public override bool BaseForbidManualMove => forbidManualMove;
        
        public override int BaseForbidSpellType => forbidSpellType;
        
        public override bool BaseForbidSpecialSpell => forbidSpecialSpell;
        
        public override bool BaseActorInCd => actorInCd;
        
        public override int BaseAdId => adId;
        
        ///     <summary>
        ///     地图编号
        ///     </summary>
        public int id { get; set; }

        /// <summary>
        /// 界面显示名 
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 地图名 
        /// </summary>
        public string map { get; set; }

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
        /// 最小等级（小于等级的玩家无法进入副本 
        /// </summary>
        public int minLevel { get; set; }

        /// <summary>
        /// 时间限制(0代表不受时间限制 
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
        /// 是否在副本中允许上马(1：允许，2：不允许) 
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
        /// 奖励道具 
        /// </summary>
        public Dictionary<int, int> PRIZE_ItemStruct { get; set; }
        
        /// <summary>
        /// 消耗的物品 
        /// </summary>
        public string COST_item { get; set; }

        /// <summary>
        /// 漩涡最高等级 
        /// </summary>
        public int maxLevel { get; set; }

        /// <summary>
        /// 前free次挑战免费 
        /// </summary>
        public int free { get; set; }

        /// <summary>
        /// 看广告次数上限 
        /// </summary>
        public int addMax { get; set; }

        /// <summary>
        /// 每日挑战次数上限 
        /// </summary>
        public int challengeMax { get; set; }

        /// <summary>
        /// 消耗类型：0普通、1兄弟、2兄弟 
        /// </summary>
        public int costType { get; set; }


        /// <summary>
        /// 玩法详情汉字描述 
        /// </summary>
        public string description { get; set; }
 

        /// <summary>
        /// 系统ID 
        /// </summary>
        public int systemId { get; set; }

        /// <summary>
        /// 强度说明 
        /// </summary>
        public string strong { get; set; }

        /// <summary>
        /// 经验随根骨百分比*（1+副本奖励) 
        /// </summary>
        public int prizeParam { get; set; }

        /// <summary>
        /// 怪物属性 
        /// </summary>
        public string monsterAttrParam_max_hp { get; set; }

        /// <summary>
        /// 掉落道具广告ID 
        /// </summary>
        public int adId { get; set; }

        /// <summary>
        /// 额外掉落道具数量 
        /// </summary>
        public int adCount { get; set; }

        /// <summary>
        /// 禁止手动移动 
        /// </summary>
        public bool forbidManualMove { get; set; }

        /// <summary>
        /// 被攻击时禁止性技能类型(0为不禁止 1禁止回城类型 2禁止技能类型所有技能) 
        /// </summary>
        public int forbidSpellType { get; set; }

        /// <summary>
        /// 禁止特殊技能 
        /// </summary>
        public bool forbidSpecialSpell { get; set; }

        /// <summary>
        /// 是否受cd限制三个技能按钮选项 
        /// </summary>
        public bool actorInCd { get; set; }

        /// <summary>
        /// Every line below consumes bytes in the stored order. Moving, adding or dropping one read
        /// misaligns all the fields after it.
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
            // timeLimit is read as a float. The width must match the data, or the following pkMode
            // read starts mid-value.
            timeLimit = buf.ReadFloat();
            pkMode = buf.ReadInt();
            pickRange = buf.ReadInt();
            startPosePosition = buf.ReadUTFString();
            endPosePosition = buf.ReadUTFString();
            // Stored as a single byte: 0 gives false, and any other value gives true.
            mount = buf.ReadByte() != 0;
            level = buf.ReadInt();
            upgradeHeroLevel = buf.ReadInt();
            upgradePower = buf.ReadInt();
            // Prize entries are a 16-bit count followed by int item id and int amount pairs. With
            // a count of zero or less PRIZE_ItemStruct stays null, and a repeated item id makes
            // Dictionary.Add throw.
            var PRIZE_ItemStructCount = buf.ReadShort();
            if(PRIZE_ItemStructCount > 0)
            {
                PRIZE_ItemStruct = new Dictionary<int, int>();
                for(int i0 = 0;i0 < PRIZE_ItemStructCount; ++i0)
                {
                    PRIZE_ItemStruct.Add(buf.ReadInt(), buf.ReadInt());
                }
            }
            // Reading resumes after the last prize pair. The count decides how many pairs the
            // block consumed, so every field from here on depends on it.
            COST_item = buf.ReadUTFString();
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
            // adId feeds BaseAdId, while adCount, read next, is only available through this type.
            adId = buf.ReadInt();
            adCount = buf.ReadInt();
            // The remaining flags and forbidSpellType mix byte and int reads; keep that mix when
            // editing.
            forbidManualMove = buf.ReadByte() != 0;
            forbidSpellType = buf.ReadInt();
            forbidSpecialSpell = buf.ReadByte() != 0;
            actorInCd = buf.ReadByte() != 0;
            // Returns id, the same value BaseID exposes, as the row key.
            return this.id;
        }
        
    }
}
