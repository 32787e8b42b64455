/*
 * Describes one dungeon row for MapBaseDB consumers. The constructor fixes the inherited type at
 * 13 and IsMapMontage at false, Read fills the properties from a ByteBuf in stored order, and the
 * Base overrides forward a subset, including cost, challenge limits, maxLevel and adId, to the
 * shared members. Many fields read here, such as wuxing, the hurt percentages, the descriptions
 * and the background images, have no override and are reached only through this type. GetId builds
 * a row id from a number.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class WuxingMountainDB : MapBaseDB
    {
        /// <summary>
        /// Runs before Read, which never assigns type or IsMapMontage, so every row reports 13 and
        /// false.
        /// </summary>
        public WuxingMountainDB() 
        {
            type = 13;//关联MapBaseDB
            IsMapMontage = false;
        }


        /// <summary>
        /// Adds a fixed offset: GetId(2) gives 9002 and GetId(0) gives 9000. No range check is
        /// done, so any int is accepted.
        /// </summary>
        public static int GetId(int type)
        {
            return 9000 + type;
        }

        /// <summary>
        /// Each forwarder reads its property at call time, so it reflects the last buffer read.
        /// MapBaseDB members not overridden here keep the base behavior.
        /// </summary>
        public override int BaseID => id;
        
        public override string BaseName => name;
        
        public override string BaseMap => map;
        
        public override int BaseDungeonType => dungeonType;
        
        public override int BaseMinLevel => minLevel;
        
        public override int BaseRotation => rotation;
        
        /// <summary>
        /// Hard-coded: every row reports as a single-instance zone regardless of data.
        /// </summary>
        public override bool IsSingleInstanceZones => true;
        
        public override int BasePickRange => pickRange;
        
        public override string BaseSound => sound;

        public override int BaseForbidSpellType => forbidSpellType;

        public override bool BaseActorInCd => actorInCd;
        
        /// <summary>
        /// maxLevel feeds BaseMaxLevel even though it is read late in the row, after wuxing.
        /// </summary>
        public override int BaseMaxLevel => maxLevel;
        
        public override int BaseFree => free;
        
        public override string BaseCOST_item => COST_item;
        
        public override int BaseAddMax => addMax;
        
        public override int BaseChallengeMax => challengeMax;
        
        /// <summary>
        /// costType is forwarded as stored; the class gives no meaning to its values.
        /// </summary>
        public override int BaseCostType => costType;
     
        public override string BaseStrong => strong;
        
        public override int BaseSystemId => systemId;
        
        public override int BaseAdId => adId;

        /// <summary>
        ///     地图编号
        /// </summary>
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
        /// 最小等级（小于等级的玩家无法进入副本） 
        /// </summary>
        public int minLevel { get; set; }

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
        /// 消耗的物品 
        /// </summary>
        public string COST_item { get; set; }

        /// <summary>
        /// 前free次挑战免费 
        /// </summary>
        public int free { get; set; }

        /// <summary>
        /// 看广告次数上线 
        /// </summary>
        public int addMax { get; set; }

        /// <summary>
        /// 每日挑战次数上线 
        /// </summary>
        public int challengeMax { get; set; }

        /// <summary>
        /// 消耗类型：0普通、1兄弟、2兄弟 
        /// </summary>
        public int costType { get; set; }


        /// <summary>
        /// 系统ID 
        /// </summary>
        public int systemId { get; set; }

        /// <summary>
        /// 强度提示说明 
        /// </summary>
        public string strong { get; set; }

        /// <summary>
        /// 掉落道具广告ID 
        /// </summary>
        public int adId { get; set; }

        /// <summary>
        /// 额外掉落道具数量 
        /// </summary>
        public int adCount { get; set; }

        /// <summary>
        /// 五行值 
        /// </summary>
        public int wuxing { get; set; }

        /// <summary>
        /// 通关等级 
        /// </summary>
        public int maxLevel { get; set; }

        /// <summary>
        /// 玩家攻击伤害加成 
        /// </summary>
        public int actorHurtPer { get; set; }

        /// <summary>
        /// 玩家受击伤害 
        /// </summary>
        public int godHurtPer { get; set; }

        /// <summary>
        /// 玩家详细加成描述 
        /// </summary>
        public string actorDes { get; set; }

        /// <summary>
        /// 神详细加成描述 
        /// </summary>
        public string godDes { get; set; }

        /// <summary>
        /// 属性平衡boss用的战力值 
        /// </summary>
        public int fightTeamId { get; set; }

        /// <summary>
        /// 地图背景 
        /// </summary>
        public string mapBg { get; set; }

        /// <summary>
        /// 备用 
        /// </summary>
        public string enterBtnIcon { get; set; }

        /// <summary>
        /// 备用 
        /// </summary>
        public string frameEnterIma { get; set; }

        /// <summary>
        /// 备用 
        /// </summary>
        public string frameEnterBg { get; set; }

        /// <summary>
        /// 备用 
        /// </summary>
        public string bigWuxingIcon { get; set; }

        /// <summary>
        /// 被攻击时禁止性技能类型(0为不禁止 1禁止回城类型 2禁止技能类型所有技能） 
        /// </summary>
        public int forbidSpellType { get; set; }

        /// <summary>
        /// 是否受cd限制三个技能按钮选项 
        /// </summary>
        public bool actorInCd { get; set; }

        /// <summary>
        /// The reads follow the binary layout exactly. This row has no count-prefixed collection,
        /// but moving, adding or removing any line still misaligns every later field.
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
            // timeLimit is read as a float and has no Base override in this class.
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
            // COST_item is kept as a raw string and forwarded through BaseCOST_item without
            // parsing.
            COST_item = buf.ReadUTFString();
            free = buf.ReadInt();
            addMax = buf.ReadInt();
            challengeMax = buf.ReadInt();
            costType = buf.ReadInt();
            systemId = buf.ReadInt();
            strong = buf.ReadUTFString();
            // adId backs BaseAdId, while adCount, read next, is only reachable through this type.
            adId = buf.ReadInt();
            adCount = buf.ReadInt();
            // wuxing, maxLevel and the two hurt percentages are plain ints; no percentage scaling
            // happens here.
            wuxing = buf.ReadInt();
            maxLevel = buf.ReadInt();
            actorHurtPer = buf.ReadInt();
            godHurtPer = buf.ReadInt();
            // Seven string reads follow, with fightTeamId the only int among them. A missing or
            // extra read here shifts all later fields.
            actorDes = buf.ReadUTFString();
            godDes = buf.ReadUTFString();
            fightTeamId = buf.ReadInt();
            mapBg = buf.ReadUTFString();
            enterBtnIcon = buf.ReadUTFString();
            frameEnterIma = buf.ReadUTFString();
            frameEnterBg = buf.ReadUTFString();
            bigWuxingIcon = buf.ReadUTFString();
            // forbidSpellType and actorInCd close the row, and both feed Base overrides.
            forbidSpellType = buf.ReadInt();
            actorInCd = buf.ReadByte() != 0;
            // Returns id, which BaseID also exposes, as the row key.
            return this.id;
        }
        
    }
}
