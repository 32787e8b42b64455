/*
 * Describes one dungeon row that plugs into the shared MapBaseDB members. The constructor stamps
 * the inherited type and montage flag, Read fills the properties from a ByteBuf in the fixed
 * stored order, and the Base overrides expose a subset of those properties to code working with
 * MapBaseDB. Fields such as taskID, movie, timeLimit and the prize values are read but reachable
 * only through this concrete type. GetId turns a one-based number into a row id.
 */
using UnityEngine;

namespace HotUpdate.Play
{
    public class JiuLiMountainDB : MapBaseDB
    {
        /// <summary>
        /// These values are set before any Read, and Read never touches them, so every instance
        /// carries type 30 and IsMapMontage false regardless of the buffer.
        /// </summary>
        public JiuLiMountainDB() 
        {
            type = 30;//关联MapBaseDB
            IsMapMontage = false;
        }
        
        /// <summary>
        /// Offsets a one-based number into this id range: GetId(1) gives 100100 and GetId(3) gives
        /// 100102, while GetId(0) would give 100099.
        /// </summary>
        public static int GetId(int id)
        {
            return 100100 + id - 1;
        }

        /// <summary>
        /// Each Base override simply forwards to a property filled by Read, so it reflects the last
        /// buffer read. MapBaseDB members not overridden here keep the base behavior.
        /// </summary>
        public override int BaseID => id;
        
        public override string BaseName => name;
        
        public override string BaseMap => map;
        
        public override int BaseDungeonType => dungeonType;

        public override int BaseMonsterID => monsterID;

        public override int BaseMinLevel => minLevel;
        
        public override int BaseRotation => rotation;
        
        /// <summary>
        /// Fixed rather than read from data: every row of this table reports as a single-instance
        /// zone.
        /// </summary>
        public override bool IsSingleInstanceZones => true;
        
        public override int BasePickRange => pickRange;
        
        public override string BaseSound => sound;

        public override int BaseForbidSpellType => forbidSpellType;

        public override bool BaseActorInCd => actorInCd;
        
        public override string BaseStrong => strong;
        
        public override int BaseSystemId => systemId;
        
        public override string BaseMonsterAttrParam_max_hp => monsterAttrParam_max_hp;

        /// <summary>
        /// 副本编号 
        /// </summary>
        public int id { get; set; }

        /// <summary>
        /// 副本名称 
        /// </summary>
        public string name { get; set; }

        /// <summary>
        /// 副本化身地图 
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
        /// 怪物ID，选中该怪物自动设置目标采集灵石 
        /// </summary>
        public int monsterID { get; set; }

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
        /// 奖励道具ID 
        /// </summary>
        public int prizeId { get; set; }

        /// <summary>
        /// 收集灵石个数（奖励加成为百分比） 
        /// </summary>
        public int prizeCount { get; set; }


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
        /// 第几个灵石的怪物进行属性修改，key是下标 
        /// </summary>
        public string monsterAttrParam_max_hp { get; set; }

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
        /// 是否受cd限制三个技能按钮选项 
        /// </summary>
        public bool actorInCd { get; set; }

        /// <summary>
        /// The read order below is the binary layout. Inserting, removing or reordering a line
        /// shifts every following field and corrupts the rest of the row.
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
            monsterID = buf.ReadInt();
            // timeLimit is the one field read as a float, so this read differs in width from the
            // surrounding int reads.
            timeLimit = buf.ReadFloat();
            pkMode = buf.ReadInt();
            pickRange = buf.ReadInt();
            startPosePosition = buf.ReadUTFString();
            endPosePosition = buf.ReadUTFString();
            // Booleans are stored as one byte each, and any nonzero byte gives true.
            mount = buf.ReadByte() != 0;
            level = buf.ReadInt();
            upgradeHeroLevel = buf.ReadInt();
            upgradePower = buf.ReadInt();
            prizeId = buf.ReadInt();
            prizeCount = buf.ReadInt();
            description = buf.ReadUTFString();
            systemId = buf.ReadInt();
            strong = buf.ReadUTFString();
            // monsterAttrParam_max_hp is kept as the raw string; no parsing happens here.
            monsterAttrParam_max_hp = buf.ReadUTFString();
            forbidManualMove = buf.ReadByte() != 0;
            forbidSpellType = buf.ReadInt();
            forbidSpecialSpell = buf.ReadByte() != 0;
            actorInCd = buf.ReadByte() != 0;
            // Returns id, the same value BaseID exposes, as the row key.
            return this.id;
        }
    }
}
