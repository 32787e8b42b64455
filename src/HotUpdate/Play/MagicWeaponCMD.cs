/*
 * Defines shared constants and small value types for the play code: network command codes grouped
 * by module, enums and int constant sets for game states, AI modes, rankings, quality tiers and
 * SDK calls, and one item struct. Each *CMD class pairs a MOD_ID with two independent code
 * sequences, C2S for client requests and S2C for server messages. The same integer, such as 0,
 * therefore appears in both directions, and only the direction plus the MOD_ID identify a message.
 * Nothing here holds state or runs logic. Every value is a const or an enum member, which C#
 * copies into each referencing assembly at compile time, so changing one means rebuilding
 * everything that reads it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// Members take the implicit values 0 to 3 in declared order, so Low is also default(Part) and
    /// numeric comparisons follow the listed order. The second namespace block below merges with
    /// this one, so Part lives in the same namespace as every other type here.
    /// </summary>
    public enum Part
    {
        Low,
        Middle,
        High,
        VeryHigh,
    }
}

namespace HotUpdate.Play
{

    /// <summary>
    /// C2S requests run from 0 to 7 and S2C messages from 0 to 14. Every request after GET_ALL has
    /// an _ERR/_OK pair, so request n maps to S2C 2n-1 and 2n. For example, ACTIVE (1) pairs with 1
    /// and 2, and FETTER_GET_REWARD (7) pairs with 13 and 14.
    /// </summary>
    public static class MagicWeaponCMD
    {
        /// <summary>
        /// This module number scopes every code below and differs from each other MOD_ID in this
        /// file, so a code value only has meaning together with it.
        /// </summary>
        public const int MOD_ID = 85;

        public const int C2S_MAGIC_WEAPON_GET_ALL = 0;
        /// <summary>
        /// GET_ALL has only an _OK reply, with no _ERR code, unlike every later request in this
        /// class.
        /// </summary>
        public const int S2C_MAGIC_WEAPON_GET_ALL_OK = 0;
        public const int C2S_MAGIC_WEAPON_ACTIVE = 1;
        public const int S2C_MAGIC_WEAPON_ACTIVE_ERR = 1;
        public const int S2C_MAGIC_WEAPON_ACTIVE_OK = 2;
        public const int C2S_MAGIC_WEAPON_STAR_UPGRADE = 2;
        public const int S2C_MAGIC_WEAPON_STAR_UPGRADE_ERR = 3;
        public const int S2C_MAGIC_WEAPON_STAR_UPGRADE_OK = 4;
        public const int C2S_MAGIC_WEAPON_RESONANCE_UPGRADE = 3;
        public const int S2C_MAGIC_WEAPON_RESONANCE_UPGRADE_ERR = 5;
        public const int S2C_MAGIC_WEAPON_RESONANCE_UPGRADE_OK = 6;
        public const int C2S_MAGIC_WEAPON_RESONANCE_COMPOSE = 4;
        public const int S2C_MAGIC_WEAPON_RESONANCE_COMPOSE_ERR = 7;
        public const int S2C_MAGIC_WEAPON_RESONANCE_COMPOSE_OK = 8;
        public const int C2S_MAGIC_WEAPON_SUBLIMATION_UPGRADE = 5;
        public const int S2C_MAGIC_WEAPON_SUBLIMATION_UPGRADE_ERR = 9;
        public const int S2C_MAGIC_WEAPON_SUBLIMATION_UPGRADE_OK = 10;
        public const int C2S_MAGIC_WEAPON_FRAGMENT_TRANSFORM = 6;
        public const int S2C_MAGIC_WEAPON_FRAGMENT_TRANSFORM_ERR = 11;
        public const int S2C_MAGIC_WEAPON_FRAGMENT_TRANSFORM_OK = 12;
        public const int C2S_MAGIC_WEAPON_FETTER_GET_REWARD = 7;
        public const int S2C_MAGIC_WEAPON_FETTER_GET_REWARD_ERR = 13;
        public const int S2C_MAGIC_WEAPON_FETTER_GET_REWARD_OK = 14;
    }

    /// <summary>
    /// Errors use one shared S2C_MAIL_ERR (0) rather than a per-request _ERR code, so the error
    /// code alone does not identify which of the four requests it belongs to. Each request n pairs
    /// with _OK n+2; for example, READ (1) pairs with 3.
    /// </summary>
    public static class MailCMD
    {
        public const int MOD_ID = 14;

        public const int S2C_MAIL_ERR = 0;
        /// <summary>
        /// S2C_MAIL_NEW has no C2S request of the same name in this table.
        /// </summary>
        public const int S2C_MAIL_NEW = 1;
        public const int C2S_MAIL_GET_ALL = 0;
        public const int S2C_MAIL_GET_ALL_OK = 2;
        public const int C2S_MAIL_READ = 1;
        public const int S2C_MAIL_READ_OK = 3;
        public const int C2S_MAIL_DELETE = 2;
        public const int S2C_MAIL_DELETE_OK = 4;
        public const int C2S_MAIL_GET_PRIZE = 3;
        public const int S2C_MAIL_GET_PRIZE_OK = 5;
    }

    /// <summary>
    /// 地图常量定义
    /// </summary>
    public static class MapDefine
    {
        /// <summary>
        /// 跑马灯最大的格子个数
        /// </summary>
        public const int MAP_CAROUSEL_MAX_GRID_COUNT = 6;

        /// <summary>
        /// 跑马灯格子的长度
        /// </summary>
        public const int MAP_CAROUSEL_GRID_LENGTH = 34;

        /// <summary>
        /// 移动的最大地图长度
        /// </summary>
        public const int MAP_LENGTH = 320;

        /// <summary>
        /// This is the width of one carousel cell, kept separate from MAP_CAROUSEL_GRID_LENGTH (44
        /// here versus 34 there).
        /// </summary>
        public const int MAP_CAROUSEL_GRID_WIDTH = 44;
        /// <summary>
        /// The left count of 2 plus the right count of 3 makes 5, one fewer than
        /// MAP_CAROUSEL_MAX_GRID_COUNT of 6. Changing either side shifts that total.
        /// </summary>
        public const int MAP_CAROUSEL_LEFT_GRID_COUNT = 2;
        public const int MAP_CAROUSEL_RIGHT_GRID_COUNT = 3;
        /// <summary>
        /// Any name built from this prefix starts with "grid_", so the string and every name that
        /// carries it must change together.
        /// </summary>
        public const string MAP_CAROUSEL_GRID_NAME_PREFIX = "grid_";
        public const string MAP_CAROUSEL_CONNECT_NAME = "connect";

        /// <summary>
        /// 迷雾特效资源名称字段
        /// </summary>
        public const string MAP_CAROUSEL_FOG_EFFECT_NAME = "fog_effect";

        /// <summary>
        /// 背景避免的遮罩
        /// </summary>
        public const string MAP_BACKGROUND_MASK_NAME = "BackgroundMask";

    }

    /// <summary>
    /// Area function codes start at 1, so 0 matches none of them. Because these are plain ints
    /// rather than an enum member set, the compiler accepts any int where one is expected.
    /// </summary>
    public static class MapFuncType
    {
        public const int PlotArea = 1;//剧情区
        public const int AmbientSound = 2;//环境音效
        public const int ForbiddenArea = 3;//禁区
        public const int ShenYuanArea = 4;//深渊
        public const int MapAreaObject = 5;//地图物件
        public const int GuildSecret = 6;//廊桥之间
    }

    /// <summary>
    /// None is 0 and is therefore default(MatchType), the value of any field of this type that is
    /// never assigned.
    /// </summary>
    public enum MatchType
    {
        None,
        Arena,
        Arena3V3,
        FastMatch
    }

    /// <summary>
    /// C2S codes run from 0 to 6 and S2C codes from 0 to 11. SHOOT_LAYOUT and SHOOT_SUB_ITEM have
    /// only _ERR codes, and TIME_UPDATE and SETTLE are S2C-only. The replies therefore cannot be
    /// derived from the request number; for example, END (6) pairs with _ERR 10.
    /// </summary>
    public static class MeditationCMD
    {
        public const int MOD_ID = 75;

        public const int C2S_MEDITATION_GET = 0;
        public const int S2C_MEDITATION_GET_OK = 0;
        public const int C2S_MEDITATION_START = 1;
        public const int S2C_MEDITATION_START_ERR = 1;
        public const int S2C_MEDITATION_START_OK = 2;
        public const int C2S_MEDITATION_PAUSE_TOGGLE = 2;
        public const int S2C_MEDITATION_PAUSE_TOGGLE_ERR = 3;
        public const int S2C_MEDITATION_PAUSE_TOGGLE_OK = 4;
        public const int C2S_MEDITATION_SHOOT_LAYOUT = 3;
        public const int S2C_MEDITATION_SHOOT_LAYOUT_ERR = 5;
        public const int C2S_MEDITATION_SHOOT_SUB_ITEM = 4;
        public const int S2C_MEDITATION_SHOOT_SUB_ITEM_ERR = 6;
        public const int C2S_MEDITATION_SHOOT = 5;
        public const int S2C_MEDITATION_SHOOT_ERR = 7;
        public const int S2C_MEDITATION_SHOOT_OK = 8;
        public const int S2C_MEDITATION_TIME_UPDATE = 9;
        public const int C2S_MEDITATION_END = 6;
        public const int S2C_MEDITATION_END_ERR = 10;
        public const int S2C_MEDITATION_SETTLE = 11;
    }

    /// <summary>
    /// Implicit values run from 0 to 5, with Wait as the default. Pause (3) sits after GameOver (2)
    /// and before Win (4). Numeric order therefore does not separate running states from finished
    /// ones, so checks that test equality avoid mixing them.
    /// </summary>
    public enum MeditationGameState
    {
        Wait,//等待状态
        Playing,//游戏进行中
        GameOver,//游戏结束
        Pause,//游戏暂停
        Win,//游戏胜利
        BlockedGame,//用来阻塞游戏的状态，等待对应的结算完成
    }

    /// <summary>
    /// There are three requests, C2S 0 to 2. INFO_GET has only _OK (0), while the two upgrades have
    /// the _ERR/_OK pairs 1/2 and 3/4.
    /// </summary>
    public static class MeridianCMD
    {
        public const int MOD_ID = 93;

        public const int C2S_MERIDIAN_INFO_GET = 0;
        public const int S2C_MERIDIAN_INFO_GET_OK = 0;
        public const int C2S_MERIDIAN_LEVEL_UPGRADE = 1;
        public const int S2C_MERIDIAN_LEVEL_UPGRADE_ERR = 1;
        public const int S2C_MERIDIAN_LEVEL_UPGRADE_OK = 2;
        public const int C2S_MERIDIAN_STAGE_UPGRADE = 2;
        public const int S2C_MERIDIAN_STAGE_UPGRADE_ERR = 3;
        public const int S2C_MERIDIAN_STAGE_UPGRADE_OK = 4;
    }

    /// <summary>
    /// C2S codes run from 0 to 9 and S2C codes from 0 to 28. Many S2C codes, such as the reset and
    /// changed messages, have no request, so S2C numbering runs well ahead of C2S. For example,
    /// RENAME is request 5, while its replies are 20 and 21.
    /// </summary>
    public static class MiscCMD
    {
        public const int MOD_ID = 2;

        /// <summary>
        /// S2C codes 0 to 2 and 5 to 9 have no request of the same name. Value 0 is also
        /// C2S_SAVE_CLIENT_DATA in the other direction.
        /// </summary>
        public const int S2C_BE_KICKED = 0;
        public const int S2C_VALUE_CHANGED = 1;
        public const int S2C_EXP_CHANGED = 2;
        public const int C2S_SAVE_CLIENT_DATA = 0;
        public const int S2C_SAVE_CLIENT_DATA_ERR = 3;
        public const int S2C_SAVE_CLIENT_DATA_OK = 4;
        public const int S2C_POWER_GET_OK = 5;
        public const int S2C_RESET_DAILY_HERO = 6;
        public const int S2C_RESET_WEEKLY_HERO = 7;
        public const int S2C_RESET_DAILY = 8;
        public const int S2C_RESET_WEEKLY = 9;
        public const int C2S_MISC_DATA_GET = 1;
        public const int S2C_MISC_DATA_GET_OK = 10;
        public const int C2S_MISC_STATUS_CHANGE = 2;
        public const int S2C_MISC_STATUS_CHANGED = 11;
        public const int C2S_GET_HERO_INFO = 3;
        public const int S2C_GET_HERO_INFO_ERR = 12;
        public const int S2C_GET_HERO_INFO_OK = 13;
        public const int C2S_GET_HERO_BRIEF_INFO = 4;
        public const int S2C_GET_HERO_BRIEF_INFO_ERR = 14;
        public const int S2C_GET_HERO_BRIEF_INFO_OK = 15;
        public const int S2C_GOLD_CHANGED = 16;
        public const int S2C_GM_BROADCAST = 17;
        public const int S2C_RELOAD_VERSION_UPDATE = 18;
        public const int S2C_CHARGED = 19;
        public const int C2S_RENAME = 5;
        public const int S2C_RENAME_ERR = 20;
        public const int S2C_RENAME_OK = 21;
        public const int C2S_TEAM_ATTRS_GET = 6;
        public const int S2C_TEAM_ATTRS_OK = 22;
        public const int C2S_OFFLINE_PRIZE_INFO_GET = 7;
        public const int S2C_OFFLINE_PRIZE_INFO_GET_OK = 23;
        public const int C2S_OFFLINE_PRIZE_GET = 8;
        public const int S2C_OFFLINE_PRIZE_GET_ERR = 24;
        public const int S2C_OFFLINE_PRIZE_GET_OK = 25;
        public const int S2C_VIP_EXP_CHANGED = 26;
        public const int C2S_VOUCHER_BUY = 9;
        public const int S2C_VOUCHER_BUY_ERR = 27;
        public const int S2C_VOUCHER_BUY_OK = 28;
    }

    /// <summary>
    /// CALL_MAIN_MODEL and GODDESS_BLESS_MODEL share 110001, so a lookup by that number alone
    /// cannot tell which of the two constants it came from.
    /// </summary>
    public static class ModelDefine
    {
        public const int CALL_MAIN_MODEL = 110001;
        public const int CALL_LUOPAN_MODEL = 600201;
        public const int CALL_LUOPAN_EFFECT_MODEL = 600202;
        public const int GODDESS_BLESS_MODEL = 110001;//守护女娲时巡礼波次选择祝福，女娲的形象
        public const int CARD_DUNGEON_BAO_XIANG_MODEL = 888886;//卡牌副本-碧池夜宴-宝箱的形象
        public const int TRAIN_VIEW_MODEL = 888887;//皇家竞速的形象
        public const int RANK_DUNGEON_REWARD = 888889;//奇遇召唤的排行榜奖励，给的假的英雄数据
    }

    /// <summary>
    /// These AI states are plain ints from 0 to 4, so any int compiles where one is expected and
    /// the compiler does not catch out-of-range values. NONE is 0, so an unset field reads as NONE.
    /// </summary>
    public static class MonsterAIStatus
    {
        public const int NONE = 0;          //无AI(不动) ........NONE
        public const int PATROL = 1;        //漫游
        public const int ATTACK = 2;        //有仇恨的怪物，攻击模式：朝向仇恨对象，一直逼近到攻击距离之内，发动攻击
        public const int ROTATE = 3;        //转角
        public const int WARNING = 4;        //警示，会向目标走过去
    }

    /// <summary>
    /// COMMON is 0, so an int field that is never set reads as COMMON.
    /// </summary>
    public static class MonsterType
    {
        public const int COMMON = 0;
        public const int ELITE = 1;
        public const int BOSS = 2;
        public const int MECHANISM = 3;     //机关
    }

    /// <summary>
    /// Values start at 1, so default(MonthCardPrivilegeType) is 0, which names no member.
    /// SweepPrivilege and MainDungeonPrivilege are 2 and 3 here but 3 and 4 in PrivilegeType, so
    /// casting the integer from one enum to the other lands on a different member.
    /// </summary>
    public enum MonthCardPrivilegeType
    {
        AdvPrivilege = 1,
        SweepPrivilege = 2,
        MainDungeonPrivilege = 3,
        FastKillPrivailege = 4,
    }

    /// <summary>
    /// Values start at 1, so the default value 0 matches none of Move, Swop or Stack.
    /// </summary>
    public enum MoveItemType
    {
        /// <summary>
        /// 移动
        /// </summary>
        Move = 1,

        /// <summary>
        /// 交换
        /// </summary>
        Swop = 2,

        /// <summary>
        /// 叠加
        /// </summary>
        Stack = 3,
    }

    /// <summary>
    /// S2C numbers equal the C2S numbers for CFG_GET and GET (0 and 1). After REFRESH adds an _ERR
    /// code they diverge: REFRESH (2) pairs with 2 and 3, and BUY (3) pairs with 4 and 5.
    /// </summary>
    public static class MysteriousShopCMD
    {
        public const int MOD_ID = 76;

        public const int C2S_MYSTERIOUS_SHOP_CFG_GET = 0;
        public const int S2C_MYSTERIOUS_SHOP_CFG_GET_OK = 0;
        public const int C2S_MYSTERIOUS_SHOP_GET = 1;
        public const int S2C_MYSTERIOUS_SHOP_GET_OK = 1;
        public const int C2S_MYSTERIOUS_SHOP_REFRESH = 2;
        public const int S2C_MYSTERIOUS_SHOP_REFRESH_ERR = 2;
        public const int S2C_MYSTERIOUS_SHOP_REFRESH_OK = 3;
        public const int C2S_MYSTERIOUS_SHOP_BUY = 3;
        public const int S2C_MYSTERIOUS_SHOP_BUY_ERR = 4;
        public const int S2C_MYSTERIOUS_SHOP_BUY_OK = 5;
    }

    /// <summary>
    /// Values jump from 1 to 12, so a loop from 0 to the highest value would pass through undefined
    /// numbers. Enum.GetValues returns only the three declared members.
    /// </summary>
    public enum MysteriousShopType
    {
        MysteriousShop = 0,      //皇家商店
        ArenaShop = 1,           //竞技商店
        HighArenaShop = 12       //高级竞技商店
    }

    /// <summary>
    /// This module has the same shape as PetDungeonCMD and RuneDungeonCMD: GET, ENTER and SWEEP
    /// requests plus an S2C-only END, all with identical numbers. C2S runs from 0 to 2 and S2C from
    /// 0 to 4, so only MOD_ID separates the three modules.
    /// </summary>
    public static class NecklaceDungeonCMD
    {
        public const int MOD_ID = 62;

        public const int C2S_NECKLACE_DUNGEON_GET = 0;
        public const int S2C_NECKLACE_DUNGEON_GET_OK = 0;
        public const int C2S_NECKLACE_DUNGEON_ENTER = 1;
        public const int S2C_NECKLACE_DUNGEON_ENTER_ERR = 1;
        public const int C2S_NECKLACE_DUNGEON_SWEEP = 2;
        public const int S2C_NECKLACE_DUNGEON_SWEEP_ERR = 2;
        public const int S2C_NECKLACE_DUNGEON_SWEEP_OK = 3;
        public const int S2C_NECKLACE_DUNGEON_END = 4;
    }

    /// <summary>
    /// Both requests have only _ERR replies, numbered the same as the requests themselves (0 and
    /// 1).
    /// </summary>
    public static class NpcCMD
    {
        public const int MOD_ID = 7;

        public const int C2S_NPC_DIALOG_CLICK = 0;
        public const int S2C_NPC_DIALOG_CLICK_ERR = 0;
        public const int C2S_NPC_SUBMIT_ITEM = 1;
        public const int S2C_NPC_SUBMIT_ITEM_ERR = 1;
    }

    /// <summary>
    /// PRIZE_GET (1) pairs with S2C 1 and 2, following the same 2n-1/2n pattern as MagicWeaponCMD.
    /// </summary>
    public static class OnlineGiftCMD
    {
        public const int MOD_ID = 81;

        public const int C2S_ONLINE_GIFT_INFO_GET = 0;
        public const int S2C_ONLINE_GIFT_INFO_GET_OK = 0;
        public const int C2S_ONLINE_GIFT_PRIZE_GET = 1;
        public const int S2C_ONLINE_GIFT_PRIZE_GET_ERR = 1;
        public const int S2C_ONLINE_GIFT_PRIZE_GET_OK = 2;
    }

    /// <summary>
    /// PK modes are ints from 0 to 6. WHOLE is 0, so a zero-initialised field reads as WHOLE rather
    /// than PEACE.
    /// </summary>
    public static class PKMode
    {
        public const int WHOLE = 0;
        public const int PEACE = 1;
        public const int TEAM = 2;
        public const int FACTION = 3;
        public const int CLAN = 4;
        public const int SERVER = 5;
        public const int FRIENDLY = 6;
    }

    /// <summary>
    /// As a struct, this is copied on assignment and when read from a List element, so setting
    /// count on such a copy leaves the stored entry unchanged. Its default is itemId 0 with count
    /// 0.
    /// </summary>
    public struct PanaceaInfo
    {
        public int itemId;
        public int count;
    }

    /// <summary>
    /// BUY_SUC (3) and LEVEL_TASK_PROGRESS_UPDATE (4) are S2C-only. The two requests use S2C 0 to
    /// 2.
    /// </summary>
    public static class PassCMD
    {
        public const int MOD_ID = 61;

        public const int C2S_PASS_INFO_GET = 0;
        public const int S2C_PASS_INFO_GET_OK = 0;
        public const int C2S_PASS_LEVEL_PRIZE_GET = 1;
        public const int S2C_PASS_LEVEL_PRIZE_GET_ERR = 1;
        public const int S2C_PASS_LEVEL_PRIZE_GET_OK = 2;
        public const int S2C_PASS_BUY_SUC = 3;
        public const int S2C_PASS_LEVEL_TASK_PROGRESS_UPDATE = 4;
    }

    /// <summary>
    /// None is -1, so default(PermitType) is 0, which is Hunt. A field left unset therefore reads
    /// as Hunt, not None.
    /// </summary>
    public enum PermitType
    {
        None = -1,
        Hunt = 0,       //猎魔任务
        Dungeon = 1,    //副本
        Level = 2,      //角色等级
        Call = 3,       //召唤
        Actor = 4,      //英雄
        Equip = 5,      //装备
        Pet = 6,        //宠物
        Card = 7,       //卡牌
    }

    /// <summary>
    /// IDLE is 0, so an int field that is never set reads as IDLE.
    /// </summary>
    public static class PetAIStatus
    {
        public const int IDLE = 0;
        public const int FOLLOW = 1;
        public const int ATTACK = 2;
        public const int THREATEN = 3;
    }

    /// <summary>
    /// C2S codes run from 0 to 5 and S2C codes from 0 to 11. The S2C-only ACTIVE_BROADCAST (5) sits
    /// between COMPOSE and UPGRADE_QUICK, which shifts every later reply by one. For example,
    /// UPGRADE_QUICK (3) pairs with 6 and 7 rather than 5 and 6.
    /// </summary>
    public static class PetCMD
    {
        public const int MOD_ID = 19;

        public const int C2S_PET_GET_ALL = 0;
        public const int S2C_PET_GET_ALL_OK = 0;
        public const int C2S_PET_UPGRADE = 1;
        public const int S2C_PET_UPGRADE_ERR = 1;
        public const int S2C_PET_UPGRADE_OK = 2;
        public const int C2S_PET_COMPOSE = 2;
        public const int S2C_PET_COMPOSE_ERR = 3;
        public const int S2C_PET_COMPOSE_OK = 4;
        public const int S2C_PET_ACTIVE_BROADCAST = 5;
        public const int C2S_PET_UPGRADE_QUICK = 3;
        public const int S2C_PET_UPGRADE_QUICK_ERR = 6;
        public const int S2C_PET_UPGRADE_QUICK_OK = 7;
        public const int C2S_PET_TEAM_ADD_MEMBER = 4;
        public const int S2C_PET_TEAM_ADD_MEMBER_ERR = 8;
        public const int S2C_PET_TEAM_ADD_MEMBER_OK = 9;
        public const int C2S_PET_TEAM_REMOVE_MEMBER = 5;
        public const int S2C_PET_TEAM_REMOVE_MEMBER_ERR = 10;
        public const int S2C_PET_TEAM_REMOVE_MEMBER_OK = 11;
    }

    public static class PetDungeonCMD
    {
        public const int MOD_ID = 77;

        public const int C2S_PET_DUNGEON_GET = 0;
        public const int S2C_PET_DUNGEON_GET_OK = 0;
        public const int C2S_PET_DUNGEON_ENTER = 1;
        public const int S2C_PET_DUNGEON_ENTER_ERR = 1;
        public const int C2S_PET_DUNGEON_SWEEP = 2;
        public const int S2C_PET_DUNGEON_SWEEP_ERR = 2;
        public const int S2C_PET_DUNGEON_SWEEP_OK = 3;
        /// <summary>
        /// This uses the same numbering as NecklaceDungeonCMD, so only MOD_ID 77 distinguishes
        /// these messages.
        /// </summary>
        public const int S2C_PET_DUNGEON_END = 4;
    }

    /// <summary>
    /// There is a single request, PICK (0), whose _ERR reply is also 0. START, END, INTERRUPTED and
    /// DEAD_MONSTERS (1 to 4) are S2C-only.
    /// </summary>
    public static class PickCMD
    {
        public const int MOD_ID = 11;

        public const int C2S_PICK = 0;
        public const int S2C_PICK_ERR = 0;
        public const int S2C_PICK_START = 1;
        public const int S2C_PICK_END = 2;
        public const int S2C_PICK_INTERRUPTED = 3;
        public const int S2C_PICK_DEAD_MONSTERS = 4;
    }

    /// <summary>
    /// UnSelect is 0, so it is the default value.
    /// </summary>
    public enum PitchOn
    {
        UnSelect,//未选中
        Select,//选中
    }

    public static class PlatformPrizeCMD
    {
        public const int MOD_ID = 36;

        public const int C2S_PLATFORM_PRIZE_INFO_GET = 0;
        /// <summary>
        /// 返回平台奖励信息
        /// </summary>
        public const int S2C_PLATFORM_PRIZE_INFO_GET_OK = 0;
        /// <summary>
        /// GET (1) pairs with S2C 1 and 2, while INFO_GET (0) has only the _OK reply 0.
        /// </summary>
        public const int C2S_PLATFORM_PRIZE_GET = 1;
        public const int S2C_PLATFORM_PRIZE_GET_ERR = 1;
        public const int S2C_PLATFORM_PRIZE_GET_OK = 2;
    }

    /// <summary>
    /// Each key string equals its constant's name. Because the strings themselves are the keys,
    /// changing one leaves any value stored under the old key unread, whereas renaming only the
    /// constant changes nothing at runtime.
    /// </summary>
    public static class PlayerPrefsDefine
    {
        /// <summary>
        /// 隐私协议是否勾选,-1是未勾选，1是勾选
        /// </summary>
        public const string PRIVACY_ACCEPT_STATUS = "PRIVACY_ACCEPT_STATUS";
        /// <summary>
        /// 充值界面打开的时间
        /// </summary>
        public const string CHARGE_FIRST_TIME = "CHARGE_FIRST_TIME";
        public const string CHARGE_FIRST_COUNT = "CHARGE_FIRST_COUNT";
        public const string CHAT_QUICK_LANG = "CHAT_QUICK_LANG";
    }

    /// <summary>
    /// Each request after INFO_GET has an _ERR/_OK pair, so request n (1 to 4) maps to replies 2n-1
    /// and 2n. For example, LOCK (4) pairs with 7 and 8.
    /// </summary>
    public static class PokerCMD
    {
        public const int MOD_ID = 66;

        public const int C2S_POKER_INFO_GET = 0;
        public const int S2C_POKER_INFO_GET_OK = 0;
        public const int C2S_POKER_STRENGTHEN = 1;
        public const int S2C_POKER_STRENGTHEN_ERR = 1;
        public const int S2C_POKER_STRENGTHEN_OK = 2;
        public const int C2S_POKER_PUT_ON = 2;
        public const int S2C_POKER_PUT_ON_ERR = 3;
        public const int S2C_POKER_PUT_ON_OK = 4;
        public const int C2S_POKER_TAKE_OFF = 3;
        public const int S2C_POKER_TAKE_OFF_ERR = 5;
        public const int S2C_POKER_TAKE_OFF_OK = 6;
        public const int C2S_POKER_LOCK = 4;
        public const int S2C_POKER_LOCK_ERR = 7;
        public const int S2C_POKER_LOCK_OK = 8;
    }

    /// <summary>
    /// ENTER has only an _ERR reply (1) while SWEEP has both (2 and 3), so the 2n-1 pattern does
    /// not hold here. REFRESH_BLESS (3) pairs with 4 and 5, and CHOOSE_BLESS (4) pairs with 6 and
    /// 7.
    /// </summary>
    public static class PokerDungeonCMD
    {
        public const int MOD_ID = 65;

        public const int C2S_POKER_DUNGEON_GET = 0;
        public const int S2C_POKER_DUNGEON_GET_OK = 0;
        public const int C2S_POKER_DUNGEON_ENTER = 1;
        public const int S2C_POKER_DUNGEON_ENTER_ERR = 1;
        public const int C2S_POKER_DUNGEON_SWEEP = 2;
        public const int S2C_POKER_DUNGEON_SWEEP_ERR = 2;
        public const int S2C_POKER_DUNGEON_SWEEP_OK = 3;
        public const int C2S_POKER_DUNGEON_REFRESH_BLESS = 3;
        public const int S2C_POKER_DUNGEON_REFRESH_BLESS_ERR = 4;
        public const int S2C_POKER_DUNGEON_REFRESH_BLESS_OK = 5;
        public const int C2S_POKER_DUNGEON_CHOOSE_BLESS = 4;
        public const int S2C_POKER_DUNGEON_CHOOSE_BLESS_ERR = 6;
        public const int S2C_POKER_DUNGEON_CHOOSE_BLESS_OK = 7;
    }

    /// <summary>
    /// Values start at 1, so the default value 0 matches neither Task nor FuBen.
    /// </summary>
    public enum PopChargeFirstEnum
    {
        Task = 1,
        FuBen = 2,
    }

    /// <summary>
    /// Simple is 0 and is therefore the value when no type is set.
    /// </summary>
    public enum PopType
    {
        Simple = 0,//简单弹窗
        Double = 1,//带立即前往按钮
    }

    /// <summary>
    /// Two same-named members differ in value from MonthCardPrivilegeType, and NvShenPrivilege at 2
    /// exists only here, so the two enums cannot be converted by casting the integer.
    /// </summary>
    public enum PrivilegeType
    {
        AdvPrivilege = 1,//云游特权
        NvShenPrivilege = 2,//女娲特权
        SweepPrivilege = 3,//扫荡特权
        MainDungeonPrivilege = 4,//主线特权
    }

    /// <summary>
    /// None is -1 and C is 0, so default(QualitType) is C, not None. Values then rise by one
    /// through GR at 9, so numeric order matches declared order across all eleven members.
    /// </summary>
    public enum QualitType
    {
        None = -1,      //没有品质
        C = 0,          //C
        B = 1,          //B
        A = 2,          //A
        S = 3,          //S
        SS = 4,         //SS
        SSS = 5,        //SSS
        SP = 6,         //SP
        SSP = 7,        //SSP
        SSSP = 8,       //SSSP
        GR = 9,         //GR
    }

    public static class RaceCMD
    {
        public const int MOD_ID = 98;

        public const int C2S_RACE_INFO_GET = 0;
        public const int S2C_RACE_INFO_GET_OK = 0;
        /// <summary>
        /// MEDICINE_EAT (1) pairs with S2C 1 and 2, while INFO_GET (0) has only its _OK reply.
        /// </summary>
        public const int C2S_RACE_MEDICINE_EAT = 1;
        public const int S2C_RACE_MEDICINE_EAT_ERR = 1;
        public const int S2C_RACE_MEDICINE_EAT_OK = 2;
    }

    /// <summary>
    /// None is 0 and is the default; Cike through Huo take 1 to 5.
    /// </summary>
    public enum RaceIconTpye
    {
        None = 0,
        Cike = 1,
        Mu = 2,
        Tu = 3,
        Shui = 4,
        Huo = 5,
    }

    /// <summary>
    /// Begin and End alias WuLian (1) and FaXiang (6), bounding the six races after Common, so a
    /// loop from Begin to End inclusive visits six values. Because two names share each of those
    /// values, Enum.ToString and Enum.GetName on 1 or 6 may return either name.
    /// </summary>
    public enum RaceType
    {
        Common = 0,
        Begin = 1,
        WuLian = 1,
        YingLuo = 2,
        ChangQiang = 3,
        LingWu = 4,
        TianYan = 5,
        FaXiang = 6,
        End = 6,
    }

    /// <summary>
    /// Request n (0 to 2) pairs with S2C 2n and 2n+1. For example, RANK (0) pairs with 0 and 1, and
    /// RANK_LOVE (2) pairs with 4 and 5. LOVE_BROADCAST (6) is S2C-only.
    /// </summary>
    public static class RankCMD
    {
        public const int MOD_ID = 34;

        public const int C2S_RANK = 0;
        public const int S2C_RANK_ERR = 0;
        public const int S2C_RANK_OK = 1;
        public const int C2S_LAST_RANK = 1;
        public const int S2C_LAST_RANK_ERR = 2;
        public const int S2C_LAST_RANK_OK = 3;
        public const int C2S_RANK_LOVE = 2;
        public const int S2C_RANK_LOVE_ERR = 4;
        public const int S2C_RANK_LOVE_OK = 5;
        public const int S2C_RANK_LOVE_BROADCAST = 6;
    }

    /// <summary>
    /// Values run from 0 to 25 with no gaps, 26 members in all, so each value lies in the range 0
    /// to 25.
    /// </summary>
    public enum RankingType
    {
        Dungeon = 0,                    // 通关层数
        Actor = 1,                      // 卡牌战力
        Pet = 2,                        // 宠物战力
        Guild = 3,                      // 氏族
        Ring = 4,                       // 玄月塔层数
        ArenaDay = 5,                   // 竞技场(日排行)
        ArenaSeason = 6,                // 竞技场(赛季排行)
        Meditation = 7,                 // 寒玉幻境
        GuildPractice = 8,              // 氏族团队副本修为累计
        TopRankProp = 9,                // 天榜道具
        TopRankGodCallHistory = 10,     // 天榜女娲十连累计
        TopRankEquipCallHistory = 11,   // 天榜装备十连累计
        TopRankPetCallHistory = 12,     // 天榜宠物十连累计
        TopRankCardCallHistory = 13,     // 天榜卡牌十连積累
        TopRankGodCall = 14,     //天榜女娲最大单次召唤
        TopRankEquipCall = 15,     //天榜装备最大单次召唤
        TopRankPetCall = 16,     //天榜宠物最大单次召唤
        TopRankCardCall = 17,     //天榜卡牌最大单次召唤
        TopRankNeckCallHistory = 18,     //天榜饰品累计
        TopRankNeckCall = 19,     //天榜饰品最大单次召唤
        TopRankRingCallHistory = 20,     //天榜戒指累计
        TopRankRingCall = 21,     //天榜戒指最大单次召唤
        TopRankAwakenLevel = 22,     //卡牌觉醒层榜
        TopRankPowerHistory = 23,     //战力累计榜
        StrongholdGuild = 24,                      // 九州争鸣氏族
        StrongholdPerson = 25,                      // 九州争鸣玩家
    }

    public static class RemindCMD
    {
        public const int MOD_ID = 82;

        /// <summary>
        /// The single request's replies, _ERR 0 and _OK 1, start at the same number as the request.
        /// </summary>
        public const int C2S_REMIND_SET = 0;
        public const int S2C_REMIND_SET_ERR = 0;
        public const int S2C_REMIND_SET_OK = 1;
    }

    /// <summary>
    /// NONE is -1 and the main codes run from 0 to 7 without gaps, but TICK_BACK is 100. A range
    /// test of 0 to 7 therefore excludes TICK_BACK, and an array indexed by these values would need
    /// 101 slots.
    /// </summary>
    public static class RepelType
    {
        /// <summary>
        /// 不做任何击飞动画
        /// </summary>
        public const int NONE = -1;
        /// <summary>
        /// 击退
        /// </summary>
        public const int BEAT_BACK = 0;
        /// <summary>
        /// 击飞
        /// </summary>
        public const int BLOW_UP = 1;
        /// <summary>
        /// 倒地撞击
        /// </summary>
        public const int BLOW_DOWNED = 2;
        /// <summary>
        /// 怪物坦动画
        /// </summary>
        public const int TICK_BACK = 100;
        /// <summary>
        /// 牵引 (拉向施法者)
        /// </summary>
        public const int PULLING = 3;
        /// <summary>
        /// 击飞后落回原处
        /// </summary>
        public const int FORWARD_RETURN = 4;
        /// <summary>
        /// 不带状态的前冲
        /// </summary>
        public const int STATELESS_FORWARD = 5;
        /// <summary>
        /// 瞬移到落点
        /// </summary>
        public const int TELEPORT = 6;
        /// <summary>
        /// 急停 (不击飞)
        /// </summary>
        public const int BRAKE = 7;
    }

    /// <summary>
    /// YOU_WERE_KILLED (0), HERO_BECOME_GHOST (3) and REVIVE_BYTEAMROLE (5) have no request of the
    /// same name. HERO_REVIVE (0) pairs with 1 and 2, and REVIVE_TEAMROLE (1) pairs with 4. From
    /// request 2 onward, each request n maps to 2n+2 and 2n+3; for example, REVIVE_MONSTER_FREE (4)
    /// pairs with 10 and 11.
    /// </summary>
    public static class ReviveCMD
    {
        public const int MOD_ID = 13;

        public const int S2C_YOU_WERE_KILLED = 0;
        public const int C2S_HERO_REVIVE = 0;
        public const int S2C_HERO_REVIVE_ERR = 1;
        public const int S2C_HERO_REVIVED = 2;
        public const int S2C_HERO_BECOME_GHOST = 3;
        public const int C2S_REVIVE_TEAMROLE = 1;
        public const int S2C_REVIVE_TEAMROLE = 4;
        public const int S2C_REVIVE_BYTEAMROLE = 5;
        public const int C2S_REVIVE_YUAN_DI_REVIVED_TIMES = 2;
        public const int S2C_REVIVE_YUAN_DI_REVIVED_TIMES_ERR = 6;
        public const int S2C_REVIVE_YUAN_DI_REVIVED_TIMES_OK = 7;
        public const int C2S_REVIVE_MONSTER = 3;
        public const int S2C_REVIVE_MONSTER_ERR = 8;
        public const int S2C_REVIVE_MONSTER_OK = 9;
        public const int C2S_REVIVE_MONSTER_FREE = 4;
        public const int S2C_REVIVE_MONSTER_FREE_ERR = 10;
        public const int S2C_REVIVE_MONSTER_FREE_OK = 11;
    }

    /// <summary>
    /// There is no SWEEP code, unlike NecklaceDungeonCMD, so END sits at 2 rather than 4.
    /// </summary>
    public static class RingDungeonCMD
    {

        public const int MOD_ID = 64;

        public const int C2S_RING_DUNGEON_GET = 0;
        public const int S2C_RING_DUNGEON_GET_OK = 0;
        public const int C2S_RING_DUNGEON_ENTER = 1;
        public const int S2C_RING_DUNGEON_ENTER_ERR = 1;
        public const int S2C_RING_DUNGEON_END = 2;
    }

    /// <summary>
    /// Values run from 1 to 16 without gaps, so the default value 0 names no system.
    /// </summary>
    public enum RoleBaseSysType
    {
        MainTask = 1, //        1	任务
        Dianmond = 2, //        2	钻石
        Silver = 3, //        3	银币
        Spell = 4, //        4	体力
        DungeonJin = 5, //        5	金
        DungeonMu = 6, //        6	木
        DungeonShui = 7, //        7	水
        DungeonHuo = 8, //        8	火
        DungeonTu = 9, //        9	土
        DungeonClimb = 10, //        10	爬塔
        DungeonRune = 11, //        11	符文
        DungeonMiGong = 12,     //        12	寻妖
        DungeonRing = 13,   //        13  玄月塔
        DungeonAwaken = 14,      //        14   觉醒副本
        Pet = 15, // 15	宠物
        DungeonGodProtect = 16, //        16  女娲副本
    }

    /// <summary>
    /// 神元属性信息类型
    /// </summary>
    public enum RoleTipsType
    {
        /// <summary>
        /// 升阶提示
        /// </summary>
        Star,

        /// <summary>
        /// Intensify takes the implicit value 1, after Star at 0, which is also the default.
        /// </summary>
        Intensify //强化提示 
    }

    public static class Rule
    {
        public const int TILI_LIMIT = 200;      //体力上限

        /// <summary>
        /// This is declared as a float even though the value is whole, so arithmetic with it stays
        /// in floating point. For example, 150 / UI_SCALE_RATE yields 2f, and 100 / UI_SCALE_RATE
        /// yields about 1.33f rather than an integer 1.
        /// </summary>
        public const float UI_SCALE_RATE = 75;

        public const int FASHION_SUIT_COUNT = 8;

        public const int EQUIP_COUNT = 10;

        public const float CS_SPEED_CONVERSION = 50;    //5米/20豪秒

        /// <summary>
        /// At 50 centimetres per unit, a distance of 4 units covers 200 centimetres, which is 2
        /// metres.
        /// </summary>
        public const float C2S_METERING = 50;          //c2s 计量单位 50厘米

        public const int COMMON_SKILL_TYPE = 1;         //使用普通攻击技能类型

        public const int RACE_COMMON_TYPE = 0;          //道具种族属性为 通用类型

        public const float POSITION_ERROR_RANGE = 1f;   //位置偏移离正确位置大约1米时进行强制同步
    }

    /// <summary>
    /// Request n (1 to 3) maps to replies 2n-1 and 2n. For example, QUALITY_UPGRADE (3) pairs with
    /// 5 and 6, while GET_ALL (0) has only _OK 0.
    /// </summary>
    public static class RuneCMD
    {
        public const int MOD_ID = 59;

        public const int C2S_RUNE_GET_ALL = 0;
        public const int S2C_RUNE_GET_ALL_OK = 0;
        public const int C2S_RUNE_UPGRADE = 1;
        public const int S2C_RUNE_UPGRADE_ERR = 1;
        public const int S2C_RUNE_UPGRADE_OK = 2;
        public const int C2S_RUNE_ALL_UPGRADE = 2;
        public const int S2C_RUNE_ALL_UPGRADE_ERR = 3;
        public const int S2C_RUNE_ALL_UPGRADE_OK = 4;
        public const int C2S_RUNE_QUALITY_UPGRADE = 3;
        public const int S2C_RUNE_QUALITY_UPGRADE_ERR = 5;
        public const int S2C_RUNE_QUALITY_UPGRADE_OK = 6;
    }

    public static class RuneDungeonCMD
    {
        public const int MOD_ID = 60;

        public const int C2S_RUNE_DUNGEON_GET = 0;
        public const int S2C_RUNE_DUNGEON_GET_OK = 0;
        public const int C2S_RUNE_DUNGEON_ENTER = 1;
        public const int S2C_RUNE_DUNGEON_ENTER_ERR = 1;
        public const int C2S_RUNE_DUNGEON_SWEEP = 2;
        public const int S2C_RUNE_DUNGEON_SWEEP_ERR = 2;
        public const int S2C_RUNE_DUNGEON_SWEEP_OK = 3;
        /// <summary>
        /// This uses the same numbering as NecklaceDungeonCMD and PetDungeonCMD, so only MOD_ID 60
        /// separates these messages.
        /// </summary>
        public const int S2C_RUNE_DUNGEON_END = 4;
    }

    public static class RushRankCMD
    {
        public const int MOD_ID = 86;

        /// <summary>
        /// The single request has only an _OK reply, and both are 0.
        /// </summary>
        public const int C2S_RUSH_RANK_GET = 0;
        public const int S2C_RUSH_RANK_GET_OK = 0;
    }


    /// <summary>
    /// The four rush modes are ints from 0 to 3. FRONT is 0, so an unset int field reads as FRONT.
    /// </summary>
    public static class RushType
    {
        /// <summary>
        /// 前冲
        /// </summary>
        public const int FRONT = 0;

        /// <summary>
        /// 直冲
        /// </summary>
        public const int APPONT = 1;

        /// <summary>
        /// 后退
        /// </summary>
        public const int BACK_OFF = 2;

        /// <summary>
        /// 横冲
        /// </summary>
        public const int CROSS = 3;
    }


    /// <summary>
    /// Each value is its constant's name in PascalCase. Only the string is compiled into callers,
    /// so renaming the constant is harmless, but editing the string changes what every caller
    /// passes.
    /// </summary>
    public static class SDKMethodName
    {
        public const string LOGIN = "Login";        //登陆
        public const string LOGOUT = "Logout";      //登出
        public const string SWITCH_ACCOUNT = "SwitchAccount";      //切换账号
        public const string PAY = "Pay";            //充值
        public const string REPORT = "Report";      //SDK信息上传

        public const string PLAY_AD = "PlayAd";//视频广告
    }

    /// <summary>
    /// Report kinds are ints from 0 to 7. LOGIN is 0, so an unset int field reads as LOGIN.
    /// </summary>
    public static class SDKReportType
    {
        public const int LOGIN = 0;             //登陆
        public const int LEVEL = 1;             //更新等级
        public const int CREATE_ROLE = 2;       //创建角色
        public const int ENTER_GAME = 3;        //进入游戏
        public const int PASS_LEVEL = 4;        //过关斩将
        public const int PURCHASE = 5;          //购买物品
        public const int SWITCH_ACCOUNT = 6;    //切换账号
        public const int EXIT_GAME = 7;         //退出游戏
    }

    /// <summary>
    /// Values start at 1 and run to 9, so 0 matches no constant here.
    /// </summary>
    public static class SDKType
    {
        public const int SDK_YOUYI_H5 = 1;
        public const int SDK_YOUYI_WX = 2;
        public const int SDK_QUICK = 3;                 //Quick客户端
        public const int SDK_RUIRUI = 4;                //包括QQ、微信、渠道的SDK
        public const int SDK_QUICK_WX = 5;              //微信客户端
        public const int SDK_HUAWEI = 6;                //华为客户端
        public const int SDK_NEW_RUIRUI = 7;            //新版SDK
        public const int SDK_FSGL = 8;
        public const int SDK_WELRETOR = 9;
    }

    /// <summary>
    /// Sale is 0 and is the default; Lottery is 1.
    /// </summary>
    public enum SakeDataType
    {
        /// <summary>
        /// 限时特惠/折扣礼包
        /// </summary>
        Sale = 0,

        /// <summary>
        /// 抽奖活动
        /// </summary>
        Lottery = 1,
    }

    public static class SaleCMD
    {
        /// <summary>
        /// 限时特惠/折扣礼包
        /// </summary>
        public const int MOD_ID = 40;

        public const int C2S_SALE_INFO_GET = 0;
        public const int S2C_SALE_INFO_GET_OK = 0;
        public const int C2S_SALE_FREE_PRIZE_GET = 1;
        public const int S2C_SALE_FREE_PRIZE_GET_ERR = 1;
        public const int S2C_SALE_FREE_PRIZE_GET_OK = 2;
        /// <summary>
        /// SALE_BUY (3) is S2C-only. FREE_PRIZE_GET (1) uses S2C 1 and 2, and INFO_GET (0) uses _OK
        /// 0.
        /// </summary>
        public const int S2C_SALE_BUY = 3;
    }

    /// <summary>
    /// C2S codes run from 0 to 8 and S2C codes from 0 to 16. ENTER and DIE_TO_POST_TELEPORT have
    /// only _ERR codes, and TASK_PROGRESS, CHEST_ADD and MONSTER_DEAD are S2C-only, so replies
    /// cannot be derived from the request number. For example, CHEST_OPEN (7) pairs with 13 and 14.
    /// </summary>
    public static class SavageLandCMD
    {
        public const int MOD_ID = 87;

        public const int C2S_SAVAGE_LAND_GET = 0;
        public const int S2C_SAVAGE_LAND_GET_OK = 0;
        public const int C2S_SAVAGE_LAND_OPEN_CAMPFIRE = 1;
        public const int S2C_SAVAGE_LAND_OPEN_CAMPFIRE_ERR = 1;
        public const int S2C_SAVAGE_LAND_OPEN_CAMPFIRE_OK = 2;
        public const int C2S_SAVAGE_LAND_OPEN_POST = 2;
        public const int S2C_SAVAGE_LAND_OPEN_POST_ERR = 3;
        public const int S2C_SAVAGE_LAND_OPEN_POST_OK = 4;
        public const int C2S_SAVAGE_LAND_POST_PRIZE_GET = 3;
        public const int S2C_SAVAGE_LAND_POST_PRIZE_GET_ERR = 5;
        public const int S2C_SAVAGE_LAND_POST_PRIZE_GET_OK = 6;
        public const int C2S_SAVAGE_LAND_ENTER = 4;
        public const int S2C_SAVAGE_LAND_ENTER_ERR = 7;
        public const int C2S_SAVAGE_LAND_DIE_TO_POST_TELEPORT = 5;
        public const int S2C_SAVAGE_LAND_DIE_TO_POST_TELEPORT_ERR = 8;
        public const int C2S_SAVAGE_LAND_TASK_SUBMIT = 6;
        public const int S2C_SAVAGE_LAND_TASK_SUBMIT_ERR = 9;
        public const int S2C_SAVAGE_LAND_TASK_SUBMIT_OK = 10;
        public const int S2C_SAVAGE_LAND_TASK_PROGRESS = 11;
        public const int S2C_SAVAGE_LAND_CHEST_ADD = 12;
        public const int C2S_SAVAGE_LAND_CHEST_OPEN = 7;
        public const int S2C_SAVAGE_LAND_CHEST_OPEN_ERR = 13;
        public const int S2C_SAVAGE_LAND_CHEST_OPEN_OK = 14;
        public const int S2C_SAVAGE_LAND_MONSTER_DEAD = 15;
        public const int C2S_SAVAGE_LAND_CHEST_FIGHT_STATUS_CHECK = 8;
        /// <summary>
        /// CHEST_FIGHT_STATUS_CHECK (8) has only this _OK reply, with no _ERR code.
        /// </summary>
        public const int S2C_SAVAGE_LAND_CHEST_FIGHT_STATUS_CHECK_OK = 16;
    }
}
