/*
 * Attribute keys as an enum. Values run without gaps from 0 to 154, then jump to 1001 through
 * 1004. An array indexed by value would need room up to 1004, and counting members does not give
 * the highest value. Most entries come in fixed groups: HP, attack and defense in groups of three
 * per range, element or race, and groups of six, one for each pet prefix (CL, HY, HH, XJ, YF, TQ),
 * for each pet stat. Members are ordered by value within each group, so the value of an entry can
 * be worked out from its group start.
 */
namespace HotUpdate.Play
{
    public enum AttrType
    {
        /// <summary>
        /// The first eight entries alternate a flat stat with its PER_ALL bonus. For example,
        /// MAX_HP is 2 and MAX_HP_PER_ALL is 3.
        /// </summary>
        MOVE_SPEED = 0, // 移动速度
        MOVE_SPEED_PER_ALL = 1, // 全局移动速度加成;
        MAX_HP = 2, // 最大生命值
        MAX_HP_PER_ALL = 3, // 全局最大生命值加成
        ATTACK = 4, // 攻击
        ATTACK_PER_ALL = 5, // 全局攻击加成
        DEFENSE = 6, // 防御
        DEFENSE_PER_ALL = 7, // 全局防御加成
        /// <summary>
        /// Range groups start at 8, 11 and 14, each in the order HP, attack, defense. For example,
        /// MID_ATTACK_PER is 11 + 1 = 12.
        /// </summary>
        SHORT_HP_PER = 8, // 近战生命值加成
        SHORT_ATTACK_PER = 9, // 近战攻击加成
        SHORT_DEFENSE_PER = 10, // 近战防御加成
        MID_HP_PER = 11, // 中程生命值加成
        MID_ATTACK_PER = 12, // 中程攻击加成
        MID_DEFENSE_PER = 13, // 中程防御加成
        FAR_HP_PER = 14, // 远程生命值加成
        FAR_ATTACK_PER = 15, // 远程攻击加成
        FAR_DEFENSE_PER = 16, // 远程防御加成
        /// <summary>
        /// Element groups start at 17 and step by 3 (gold, wood, soil, water, fire). Fire defense
        /// is 17 + 4×3 + 2 = 31.
        /// </summary>
        GOLD_HP_PER = 17, // 金系生命值加成
        GOLD_ATTACK_PER = 18, // 金系攻击加成
        GOLD_DEFENSE_PER = 19, // 金系防御加成
        WOOD_HP_PER = 20, // 木系生命值加成
        WOOD_ATTACK_PER = 21, // 木系攻击加成
        WOOD_DEFENSE_PER = 22, // 木系防御加成
        SOIL_HP_PER = 23, // 土系生命值加成
        SOIL_ATTACK_PER = 24, // 土系攻击加成
        SOIL_DEFENSE_PER = 25, // 土系防御加成
        WATER_HP_PER = 26, // 水系生命值加成
        WATER_ATTACK_PER = 27, // 水系攻击加成
        WATER_DEFENSE_PER = 28, // 水系防御加成
        FIRE_HP_PER = 29, // 火系生命值加成
        FIRE_ATTACK_PER = 30, // 火系攻击加成
        FIRE_DEFENSE_PER = 31, // 火系防御加成
        /// <summary>
        /// Race groups RACE1 to RACE6 start at 32 and step by 3, so RACE4_ATTACK_PER is 32 + 3×3 +
        /// 1 = 42.
        /// </summary>
        RACE1_HP_PER = 32, // 一族人族生命加成
        RACE1_ATTACK_PER = 33, // 一族人族攻击加成
        RACE1_DEFENSE_PER = 34, // 一族人族防御加成
        RACE2_HP_PER = 35, // 一族魔族生命加成
        RACE2_ATTACK_PER = 36, // 一族魔族攻击加成
        RACE2_DEFENSE_PER = 37, // 一族魔族防御加成
        RACE3_HP_PER = 38, // 一族古族生命加成
        RACE3_ATTACK_PER = 39, // 一族古族攻击加成
        RACE3_DEFENSE_PER = 40, // 一族古族防御加成
        RACE4_HP_PER = 41, // 一族新族生命加成
        RACE4_ATTACK_PER = 42, // 一族新族攻击加成
        RACE4_DEFENSE_PER = 43, // 一族新族防御加成
        RACE5_HP_PER = 44, // 一族族生命加成
        RACE5_ATTACK_PER = 45, // 一族族攻击加成
        RACE5_DEFENSE_PER = 46, // 一族族防御加成
        RACE6_HP_PER = 47, // 一族族生命加成
        RACE6_ATTACK_PER = 48, // 一族族攻击加成
        RACE6_DEFENSE_PER = 49, // 一族族防御加成
        PET_SAME_HP_PER = 50, // 宠物共鸣生命加成
        PET_SAME_ATTACK_PER = 51, // 宠物共鸣攻击加成
        PET_SAME_DEFENSE_PER = 52, // 宠物共鸣防御加成
        /// <summary>
        /// From here to 71, each entry stands alone rather than in a group. The crit tiers
        /// alternate rate and hurt, starting at 66.
        /// </summary>
        LIAN_JI = 53, // 连击
        MISS_RATE = 54, // 闪避抗性
        HUI_XIN = 55, // 回心
        HUI_XIN_HURT = 56, // 回心伤害
        SPELL_HURT = 57, // 法术伤害
        SPELL_COMMON_HURT = 58, // 普通技能伤害
        DEBUFF_HURT = 59, // 逆战debuff伤害倍率
        CALLER_HURT = 60, // 逆战召唤物伤害倍率
        STATE_HIT = 61, // 状态命中 百分比
        STATE_ANTI = 62, // 状态抗性
        ATTACK_SPEED = 63, // 攻速提升 固定值
        DAMAGE_JIA_PER = 64, // 伤害加成 比如减伤
        DAMAGE_JIAN_PER = 65, // 伤害减免 比如穿甲
        CRIT_BASIC = 66, // 基础暴击
        CRIT_BASIC_HURT = 67, // 基础暴击伤害
        CRIT_HIGH = 68, // 高级暴击
        CRIT_HIGH_HURT = 69, // 高级暴击伤害
        CRIT_HIGHEST = 70, // 超级暴击
        CRIT_HIGHEST_HURT = 71, // 超级暴击伤害

        GOD_SPELL_HURT_PER= 72,
        ACTOR_BIG_SPELL_HURT_PER =73,
        ACTOR_SPELL_HURT_PER =74,
        BOSS_HURT_PER= 75,
        MONSTER_HURT_PER=76,
        PET_SPELL_HURT_PER=77,

        /// <summary>
        /// Race boss hurt runs from 78 to 83, race monster hurt from 84 to 89, and race damage from
        /// 90 to 95, each in order from RACE1 to RACE6.
        /// </summary>
        RACE1_BOSS_HURT_PER=78,
        RACE2_BOSS_HURT_PER=79,
        RACE3_BOSS_HURT_PER=80,
        RACE4_BOSS_HURT_PER=81,
        RACE5_BOSS_HURT_PER=82,
        RACE6_BOSS_HURT_PER=83,

        RACE1_MONSTER_HURT_PER=84,
        RACE2_MONSTER_HURT_PER=85,
        RACE3_MONSTER_HURT_PER=86,
        RACE4_MONSTER_HURT_PER=87,
        RACE5_MONSTER_HURT_PER=88,
        RACE6_MONSTER_HURT_PER=89,

        RACE1_DAMAGE_JIA_PER=90,
        RACE2_DAMAGE_JIA_PER=91,
        RACE3_DAMAGE_JIA_PER=92,
        RACE4_DAMAGE_JIA_PER=93,
        RACE5_DAMAGE_JIA_PER=94,
        RACE6_DAMAGE_JIA_PER=95,

        /// <summary>
        /// Pet blocks of six start at 96 and step by 6 per stat: HP, attack, defence, crit, boss
        /// hurt, god spell hurt, and big spell hurt. PET_XJ_CRIT_PER is 96 + 3×6 + 3 = 117.
        /// </summary>
        PET_CL_HP_PER = 96,
        PET_HY_HP_PER = 97,
        PET_HH_HP_PER = 98,
        PET_XJ_HP_PER = 99,
        PET_YF_HP_PER = 100,
        PET_TQ_HP_PER = 101,

        PET_CL_ATTACK_PER = 102,
        PET_HY_ATTACK_PER = 103,
        PET_HH_ATTACK_PER = 104,
        PET_XJ_ATTACK_PER = 105,
        PET_YF_ATTACK_PER = 106,
        PET_TQ_ATTACK_PER = 107,

        /// <summary>
        /// This block is spelled DEFENCE, unlike DEFENSE elsewhere in the enum, so a search for one
        /// spelling misses the other.
        /// </summary>
        PET_CL_DEFENCE_PER = 108,
        PET_HY_DEFENCE_PER = 109,
        PET_HH_DEFENCE_PER = 110,
        PET_XJ_DEFENCE_PER = 111,
        PET_YF_DEFENCE_PER = 112,
        PET_TQ_DEFENCE_PER = 113,

        PET_CL_CRIT_PER = 114,
        PET_HY_CRIT_PER = 115,
        PET_HH_CRIT_PER = 116,
        PET_XJ_CRIT_PER = 117,
        PET_YF_CRIT_PER = 118,
        PET_TQ_CRIT_PER = 119,

        PET_CL_BOSS_HURT_PER = 120,
        PET_HY_BOSS_HURT_PER = 121,
        PET_HH_BOSS_HURT_PER = 122,
        PET_XJ_BOSS_HURT_PER = 123,
        PET_YF_BOSS_HURT_PER = 124,
        PET_TQ_BOSS_HURT_PER = 125,

        PET_CL_GOD_SPELL_HURT_PER = 126,
        PET_HY_GOD_SPELL_HURT_PER = 127,
        PET_HH_GOD_SPELL_HURT_PER = 128,
        PET_XJ_GOD_SPELL_HURT_PER = 129,
        PET_YF_GOD_SPELL_HURT_PER = 130,
        PET_TQ_GOD_SPELL_HURT_PER = 131,


        PET_CL_ACTOR_BIG_SPELL_HURT_PER = 132,
        PET_HY_ACTOR_BIG_SPELL_HURT_PER = 133,
        PET_HH_ACTOR_BIG_SPELL_HURT_PER = 134,
        PET_XJ_ACTOR_BIG_SPELL_HURT_PER = 135,
        PET_YF_ACTOR_BIG_SPELL_HURT_PER = 136,
        PET_TQ_ACTOR_BIG_SPELL_HURT_PER = 137,
        
        /// <summary>
        /// Entries 138 to 148 are single keys. Element order here matches the element groups above:
        /// gold, wood, soil, water, fire.
        /// </summary>
        LEVEL_ATTACK_PER = 138,// 人物等级攻击加成
        ACTOR_GOLD_PET_SPELL_HURT_PER=139,//金系人物技能在宠物强化后的伤害加成万分比
        ACTOR_WOLD_PET_SPELL_HURT_PER =140,//木系人物技能在宠物强化后的伤害加成万分比
        ACTOR_SOIL_PET_SPELL_HURT_PER=141,//土系人物技能在宠物强化后的伤害加成万分比
        ACTOR_WATER_PET_SPELL_HURT_PER =142,//水系人物技能在宠物强化后的伤害加成万分比
        ACTOR_FIRE_PET_SPELL_HURT_PER=143,//火系人物技能在宠物强化后的伤害加成万分比
        EQUIP_PET_SPELL_HURT_PER=144,//装备强化随机伤害
        //装备品质攻击力加成 品质对应索引即key
        EQUIP_QUALITY_ATTACK_PER=145,
        //装备范围属性加成 近战
        EQUIP_RANGE_SHORT_ATTACK_PER=146,
        //装备范围属性加成 中程
        EQUIP_RANGE_MID_ATTACK_PER=147,
        //装备范围属性加成 远程
        EQUIP_RANGE_FAR_ATTACK_PER=148,

        /// <summary>
        /// Shield tiers alternate rate and hurt from 149 to 154, mirroring the crit tiers at 66 to
        /// 71.
        /// </summary>
        SHIELD_BASIC  = 149 , //基础格挽
        SHIELD_BASIC_HURT = 150, //基础格挽伤害
        SHIELD_HIGH = 151 , //高级格挽
        SHIELD_HIGH_HURT = 152 , //高级格挽伤害
        SHIELD_HIGHEST = 153 , //超级格挽
        SHIELD_HIGHEST_HURT = 154 , //超级格挽伤害

        
        
        /// <summary>
        /// These four keys start at 1001 and are not next to the block above them, so loops that
        /// walk values from 0 upward in steps of one stop before reaching them.
        /// </summary>
        ORDINARY_HP_REDUCE_PER = 1001, //普通怪物减伤比
        BOSS_HP_REDUCE_PER = 1002, //BOSS怪物减伤比
        PET_DAMAGE_ADD_PER = 1003, //宠物同伴伤害提升比
        ADD_SILVE_PER =1004,   // 增加银两获取

    }

}
