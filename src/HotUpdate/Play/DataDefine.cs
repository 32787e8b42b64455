/*
 * Shared gameplay constants and small lookup rules: sound file names, animation clip names with
 * two helpers that sort clips into groups, game-wide counts, numeric codes for shop pop-ups,
 * purchase limits and rule-description ids, and the five WuXing element codes. WuXing defines the
 * codes 1 to 5 and WuXingRule switches on them. WuXingRule's lookups agree with GetAllelopathy:
 * for every element, GetReinforce returns the partner that GetAllelopathy marks REINFORCE,
 * GetBeWeaken the partner it marks WEAKEN, and GetWeaken the element whose WEAKEN partner is the
 * input. Most members are compile-time constants, but SoundDefine's fields and GameDefine.wxSubIds
 * are mutable statics shared by every caller.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
    /// <summary>
    /// These fields are static rather than const, so any code can reassign a file name at run time
    /// and later readers see the new value; each value includes its file extension.
    /// </summary>
    public static class SoundDefine
    {
        public static string LevelUp = "levelUp.mp3";
        public static string TrainUp = "trainUp.mp3";
        public static string WearEquip = "wearEquip.mp3";
        public static string UpgradeEquip = "upgrade.mp3"; 
    }
    /// <summary>
    /// Clip names are compared as plain strings, and several constants share a value: IDLE_CARRY
    /// equals STAND, RUN_CARRY equals WALK, and JIDAO_UP equals JIFEI_UP. Nothing that checks a
    /// clip name can tell those pairs apart.
    /// </summary>
    public static class ClipName
    {
        public const string UI_SHOW = "uishow";
        public const string IDLE = "idle";
        public const string STAND = "stand";
        public const string STAND_TO_IDLE = "stand-idle";
        public const string IDLE_SHOW = "idle_show";
        public const string IDLE_SAY = "idle_say";
        public const string DEAD = "die";
        public const string HIT = "hit";
        public const string COLLECT = "caiji";
        public const string DEATH_COLLECTION = "die_idle";
        public const string PROVOKE = "tiaoxin";

        //副本
        public const string FUBEN_POSE_BEGIN = "fuben_begin";
        public const string FUBEN_POSE_OVER = "fuben_over";

        //新手村
        public const string APPEAR = "begin";
        public const string EXEUNT = "over";
        //宝箱

        public const string CHOUJIANGIDLE = "choujiang_idle";
        public const string CHOUJIANG01 = "choujiang_01";

        //携带 
        public const string IDLE_CARRY = "stand";
        public const string RUN_CARRY = "walk";

        public const string RUN = "run";
        public const string WALK = "walk";
        public const string WALK_RIGHT = "walkright";
        public const string WALK_LEFT = "walkleft";
        public const string WALK_BACK = "walkback";

        public const string RUN_TO_IDLE = "run_idle";

        public const string QICHENG_IDLE = "qicheng_idle"; // 骑乘待机动作
        public const string QICHENG_RUN = "qicheng_run";

        /// <summary>
        /// All jump names share the "jump_" prefix, which IsCommonClip matches instead of listing
        /// each one, so any new clip with that prefix becomes common automatically. The numeric
        /// suffixes do not follow the order of the constant names; for example, JUMP_UP_2 is
        /// "jump_06".
        /// </summary>
        public const string JUMP_START = "jump_01";
        public const string JUMP_UP_1 = "jump_02";
        public const string JUMP_UP_2 = "jump_06";
        public const string JUMPING_1 = "jump_03";
        public const string JUMPING_2 = "jump_07";
        public const string JUMP_DOWN_1 = "jump_04";
        public const string JUMP_DOWN_2 = "jump_08";
        public const string JUMP_TOUCH_GROUND = "jump_05";
        public const string JUMP_COMPLETE = "jump_09";


        public const string JIDAO = "jidao_down"; // 击倒
        public const string JIDAO_FLOOR = "jidao_floor";
        public const string JIDAO_IDLE = "jidao_idle";
        public const string JIDAO_UP = "ground_up"; // 起身
        public const string JIDAO_HIT = "jidao_hit";

        public const string JIFEI = "jifei";
        public const string JIFEI_FLOAT = "jifei_fukong";
        public const string JIFEI_DOWN = "jifei_down";
        public const string JIFEI_FLOOR = "jifei_floor";
        public const string JIFEI_UP = "ground_up";
        public const string JIFEI_HIT = "jifei_hit";

        public const string ATTACK = "attack";
        public const string HERO_ATTACK = "attack01";
        public const string ATTACK_OVER = "attack_over";
        public const string HERO_ATTACK_OVER = "attack01_over";

        /// <summary>
        /// True for null or empty names, move clips, hit, idle, stand, the collect clip, idle_show
        /// and any name starting with "jump_". The null-or-empty check runs first, so StartsWith is
        /// never called on null. Everything else is not common: "run_idle" is false because it
        /// matches no listed name and lacks the prefix, while "jump_09" is true through the prefix
        /// alone.
        /// </summary>
        public static bool IsCommonClip(string clip)
        {
            return string.IsNullOrEmpty(clip) || IsMoveClip(clip) || clip == HIT || clip == IDLE || clip == STAND || clip == COLLECT || clip == IDLE_SHOW || clip.StartsWith("jump_");
        }
        /// <summary>
        /// Exact match against the five ground movement names only. run_idle, the qicheng clips and
        /// the jump clips return false, and null returns false because string equality with null is
        /// false.
        /// </summary>
        public static bool IsMoveClip(string clip)
        {
            return clip == RUN || clip == WALK || clip == WALK_BACK || clip == WALK_LEFT || clip == WALK_RIGHT;
        }
    }
    public static class GameDefine
    {
        /// <summary>
        /// MAIN_DUNGEON_HALF_LEVEL is a separate literal, not derived from this value, so changing
        /// one leaves the other unchanged.
        /// </summary>
        public const int MAIN_DUNGEON_LEVEL = 10; // 10个关卡一个挂机点
        public const int MAIN_DUNGEON_HALF_LEVEL = 5; // 一个挂机点中中途保存点

        public const int TREASURE_GROUP_COUNT = 6; // 宝藏组的个数

        public const int QUALITY_COUNT = 6; // 品质种类数量

        public const int ACTOR_TEAM_MAX_CELL = 3; // 团队里面的位置个数

        /// <summary>
        /// Starts empty and nothing here adds to it; because it is a mutable static field, the
        /// dictionary and its contents are shared by every caller.
        /// </summary>
        public static Dictionary<string, string> wxSubIds = new Dictionary<string, string>();
    }
    public class ActorTeamDefine
    {

        public const int BEGIN = 0;
        public const int END = 12;

    }
    /// <summary>
    /// 祝福品质
    /// </summary>
    public class BlessQuality
    {
        /// <summary>
        /// 低
        /// </summary>
        public const int Low = 0;
        /// <summary>
        /// 中
        /// </summary>
        public const int Middle = 1;
        /// <summary>
        /// 高
        /// </summary>
        public const int High = 2;
    }
    /// <summary>
    /// Codes are int constants rather than an enum, so any int can be passed where a pop-up type is
    /// expected, and nothing here checks that it lies in 1 to 8.
    /// </summary>
    public class ShopPopType//商城弹窗类型
    {
        public const int GoldBound = 1;//元宝商城
        public const int Awaken = 2;//唤醒
        public const int Newbie = 3;//王者基金
        public const int Actor = 4;//英雄
        public const int Vip = 5;//VIP
        public const int Level = 6;//等级礼包
        public const int Silver = 7;//金币不足
        public const int Common = 8;//普通
        // 调用处使用的其他写法
        public const int GoldBoundPop = GoldBound;
        /// <summary>
        /// Each alias is the same compile-time value as its base, so a switch cannot list both a
        /// base and its alias as case labels. GoldBoundPop and BoundPop are both 1, the same as
        /// GoldBound, and StepPop maps to Common, which is 8.
        /// </summary>
        public const int BoundPop = GoldBound;
        public const int AwakenPop = Awaken;
        public const int NewbiePop = Newbie;
        public const int ActorPop = Actor;
        public const int VipPop = Vip;
        public const int LevelPop = Level;
        public const int SilverPop = Silver;
        public const int StepPop = Common;
    }
    /// <summary>
    /// Values start at 1; 0 is not a defined limit type.
    /// </summary>
    public class ShopLimitType//商城限购类型
    {
        public const int DailyDay = 1;//天免费限购
        public const int DailyWeek = 2;//周限购
        public const int Role = 3;//角色终生免费限购
    }

    /// <summary>
    /// 规则说明ID
    /// </summary>
    public class RuleDescribeId
    {
        /// <summary>
        /// 技能升级（技能）
        /// </summary>
        public const int SKILL_GROW = 1;
        /// <summary>
        /// 技能精通（技能）
        /// </summary>
        public const int SKILL_MASTER = 2;
        /// <summary>
        /// 英雄图鉴（英雄）
        /// </summary>
        public const int ILLUSTATION = 3;
        /// <summary>
        /// 天赋（英雄）
        /// </summary>
        public const int TALENT = 4;
        /// <summary>
        /// 任务（任务）
        /// </summary>
        public const int TASK = 5;
        /// <summary>
        /// 装备（装备）
        /// </summary>
        public const int EQUIP = 6;
        /// <summary>
        /// 宠物（宠物）
        /// </summary>
        public const int PET = 7;
        /// <summary>
        /// 宝藏（宝藏）
        /// </summary>
        public const int TREASURE = 8;
        /// <summary>
        /// 过去修行(修行)
        /// </summary>
        public const int TRAIN = 9;
        /// <summary>
        /// 邮件（邮件）
        /// </summary>
        public const int MAIL = 10;
        /// <summary>
        /// 神佑（神佑）
        /// </summary>
        public const int RUNE = 11;
        /// <summary>
        /// 神兵（神兵）
        /// </summary>
        public const int CARD = 12;
        /// <summary>
        /// 王者助力（王者助力）
        /// </summary>
        public const int PASS = 13;
        /// <summary>
        /// 赛季排位（赛季排位）
        /// </summary>
        public const int SEASON_PASS = 14;
        /// <summary>
        /// 狩猎令（王者特权）
        /// </summary>
        public const int SEASON_BUY = 15;
        /// <summary>
        /// 狩猎令（冒险特权I）
        /// </summary>
        public const int SEASON_BUY2 = 16;
        /// <summary>
        /// 狩猎令（冒险通行证）
        /// </summary>
        public const int HUNT_PASS = 17;
        /// <summary>
        /// 公会（公会推荐）
        /// </summary>
        public const int GUILD_RECOMMEND = 18;
        /// <summary>
        /// 公会（公会创建）
        /// </summary>
        public const int GUILD_CREADE = 19;
        /// <summary>
        /// 公会（公会信息）
        /// </summary>
        public const int GUILD_INFO = 20;
        /// <summary>
        /// 公会（公会排行）
        /// </summary>
        public const int GUILD_RANK = 21;
        /// <summary>
        /// 公会（公会排行奖励）
        /// </summary>
        public const int GUILD_RANK_PRIZE = 22;
        /// <summary>
        /// 公会（公会签到）
        /// </summary>
        public const int GUILD_SIGN_IN = 23;
        /// <summary>
        /// 公会（公会捐献）
        /// </summary>
        public const int GUILD_DONATE = 24;
        /// <summary>
        /// 公会（蟠桃宴）
        /// </summary>
        public const int GUILD_PANTAO = 25;
        /// <summary>
        /// 公会（许愿池）
        /// </summary>
        public const int GUILD_LOTTERY = 26;
        /// <summary>
        /// 商城（商城）
        /// </summary>
        public const int SHOP = 27;
        /// <summary>
        /// 商城（公会商城）
        /// </summary>
        public const int GUILD_SHOP = 28;
        /// <summary>
        /// 排行（上古神域）
        /// </summary>
        public const int RANK_DUNGEON = 29;
        /// <summary>
        /// 排行（战将战力）
        /// </summary>
        public const int RANK_ACTOR = 30;
        /// <summary>
        /// 排行（战宠战力）
        /// </summary>
        public const int RANK_PET = 31;
        /// <summary>
        /// 排行（关卡奖励）
        /// </summary>
        public const int RANK_DUNGEON_REWARD = 32;
        /// <summary>
        /// 公告（公告）
        /// </summary>
        public const int NOTICERULE = 33;
        /// <summary>
        /// 通用说明（上古神域）
        /// </summary>
        public const int DUNGEON = 34;
        /// <summary>
        /// 通用说明（神格降临）
        /// </summary>
        public const int DIAMOND_DUNGEON = 35;
        /// <summary>
        /// 通用说明（炼金熔炉）
        /// </summary>
        public const int SILVER_DUNGEON = 36;
        /// <summary>
        /// 通用说明（封魔残片）
        /// </summary>
        public const int WUXING_DUNGEON = 37;
        /// <summary>
        /// 通用说明（附魔之书）
        /// </summary>
        public const int SPELL_DUNGEON = 38;
        /// <summary>
        /// 通用说明（英灵祭坛）
        /// </summary>
        public const int CLIMB_DUNGEON = 39;
        /// <summary>
        /// 通用说明（女神恩典）
        /// </summary>
        public const int CARD_DUNGEON = 40;
        /// <summary>
        /// 通用说明（龙魂神殿）
        /// </summary>
        public const int NECKLACE_DUNGEON = 41;
        /// <summary>
        /// 通用说明（视界之戒）
        /// </summary>
        public const int RING_DUNGEON = 42;
        /// <summary>
        /// 通用说明（神佑锻造）
        /// </summary>
        public const int RUNE_DUNGEON = 43;
        /// <summary>
        /// 通用说明（战力提升界面：神格降临）
        /// </summary>
        public const int DIAMOND_SILLUSTATION_FIGHT = 44;
        /// <summary>
        /// 通用说明（战力提升界面：炼金熔炉）
        /// </summary>
        public const int SILVER_SILLUSTATION_FIGHT = 45;
        /// <summary>
        /// 通用说明（战力提升界面：封魔残片）
        /// </summary>
        public const int WUXING_SILLUSTATION_FIGHT = 46;
        /// <summary>
        /// 通用说明（战力提升界面：附魔之书）
        /// </summary>
        public const int SPELL_SILLUSTATION_FIGHT = 47;
        /// <summary>
        /// 通用说明（战力提升界面：英灵祭坛）
        /// </summary>
        public const int CLIMB_SILLUSTATION_FIGHT = 48;
        /// <summary>
        /// 通用说明（战力提升界面：女神恩典）
        /// </summary>
        public const int CARD_SILLUSTATION_FIGHT = 49;
        /// <summary>
        /// 通用说明（战力提升界面：龙魂神殿）
        /// </summary>
        public const int NECKLACE_DUNGEON_FIGHT = 50;
        /// <summary>
        /// 通用说明（战力提升界面：视界之戒）
        /// </summary>
        public const int RING_DUNGEON_FIGHT = 51;
        /// <summary>
        /// 通用说明（战力提升界面：神佑）
        /// </summary>
        public const int RUNE_DUNGEON_FIGHT = 52;
        /// <summary>
        /// 通用说明排行奖励（视界之戒）
        /// </summary>
        public const int RING_DUNGEON_RANK = 53;
        /// <summary>
        /// 通用说明（女神恩典强化）
        /// </summary>
        public const int CARD_STRENGTHEN = 54;
        /// <summary>
        /// 通用说明（女神恩典分解）
        /// </summary>
        public const int CARD_DECOMPOSE = 55;


        /// <summary>
        /// 神守遗迹(神守遗迹)
        /// </summary>
        public const int GOD_PROTECT_RELIC = 56;
        /// <summary>
        /// 设置（游戏设置）
        /// </summary>
        public const int SET_GAMESET = 57;
        /// <summary>
        /// 设置（账户）
        /// </summary>
        public const int SET_ACCOUNT = 58;
        /// <summary>
        /// 通用说明（英雄培养）
        /// </summary>
        public const int CULTIVATE = 59;
        /// <summary>
        /// 女神祝福(女神祝福)
        /// </summary>
        public const int GODDESSBLESS = 60;
        /// <summary>
        /// 觉醒（唤灵系统）
        /// </summary>
        public const int AWAKEN = 61;
        /// <summary>
        /// 竞技场(竞技场)
        /// </summary>
        public const int ARENA = 62;
        public const int Arena_SILLUSTATION_FIGHT = 63;
        /// <summary>
        /// 竞技场每日奖励(竞技场)
        /// </summary>
        public const int ARENA_PRIZE_DAY = 64; 
        /// <summary>
        /// 竞技场赛季奖励(竞技场)
        /// </summary>
        public const int ARENA_PRIZE_SEASON = 65;
        /// <summary>
        /// 好友(好友)
        /// </summary>
        public const int FRIEND = 66;
        /// <summary>
        /// 战宠挑战
        /// </summary>
        public const int PET_DUNGEON = 67;
        // 战宠战力提升
        public const int PET_SILLUSTATION_FIGHT = 68;
        // 神守战力提升
        public const int GODPROTECT_SILLUSTATION = 69;
        // 神守挑战
        public const int GODPROTECT_SILLUSTATION_FIGHT = 70;
        // 公会修炼
        public const int GUILD_PRACTICE = 71;
        // 修炼排行 
        public const int GUILD_PRACTICE_RANK = 72;
        // 静心冥想
        public const int MEDITATION = 73;
        //守护功能
        public const int GUARDIAN = 74;
        //攻城
        public const int CONQUER = 75;
        //攻城敌人信息
        public const int CONQUERDOORMAT = 76;
        //许愿池
        public const int LOTTERGY = 77;
        //武器
        public const int MAGIC_WEAPON = 78;
        //钱老鼠
        public const int ENCOUNTER_MONEY_MOUSE = 80;
        //酒葫芦
        public const int ENCOUNTER_JIULI = 81;
        //荒野副本
        public const int SAVAGELAND = 82;
        // 装备套装
        public const int EQUIPSUIT = 83;
        // 装备套装合成
        public const int EQUIPSUITCREAT = 84;
        //装备套装强化
        public const int EQUIPSUITFORGE = 85;
        //装备套装颜色
        public const int EQUIPSUITTARGE = 86;
        //天下第一词条
        public const int TOPRANK = 87;
        //Boss副本
        public const int BANNK = 88;
        /// <summary>
        /// The ids are not a continuous range: no constant here uses 79, 92 or 100 to 102. Code
        /// must not assume every number up to BATTLE_PASS is defined, and a new id needs a value
        /// not already used above.
        /// </summary>
        public const int TEAM_DUNGEON = 89;
        public const int TEAM_STAGE = 90;
        public const int TEAM_Shop = 91;

        // 论神大会
        public const int GodsFightRule = 93;
        // 决斗
        public const int FightRule = 94;
        // 要塞
        public const int STRONGHOLD = 95;
        // 淬体
        public const int QUENCHEDBODY = 96;
        // 经脉
        public const int MERIDIAN = 97;
        // 仙石
        public const int IMMORTALSTONE = 98;
        //仙石锻造
        public const int IMMORTALFORGE = 99;
        // 循环运镖
        public const int HUI_LU = 103;
        // 战斗通行证
        public const int BATTLE_PASS = 104;

    }

    /// <summary>
    /// Element codes run from 1 to 5 with no zero entry, so a default int is not a valid element.
    /// IsCorrect checks the inclusive range: 5 passes, while 0 and 6 fail.
    /// </summary>
    public static class  WuXing
    {
        public const int JIN = 1;//金元素
        public const int MU = 2;//木元素
        public const int TU = 3;//土元素
        public const int SHUI = 4;//水元素
        public const int HUO = 5;//火元素
        public static bool IsCorrect(int wuxing) => wuxing >= JIN && wuxing <= HUO;

        /// <summary>
        /// 根据五行属性得到五行的名字
        /// </summary>
        public static string GetNameByWuxing(int wuxing)
        {
           // Codes 1 to 4 each get their own key. Every other value, including invalid ones such
           // as 0 or 6, falls to the default arm and gets the HUO name, so callers that must
           // reject bad input need to call IsCorrect first. The returned text is whatever
           // Lang.Ins.Get gives for the key.
           return wuxing switch
            {
                JIN => Lang.Ins.Get("金"),
                MU => Lang.Ins.Get("木"),
                TU => Lang.Ins.Get("土"),
                SHUI => Lang.Ins.Get("水"),
                _ => Lang.Ins.Get("火"),
            };
        }
    }

    public static class WuXingRule
    {
        /// <summary>
        /// 获取五行的生，克关系
        /// </summary>
        /// <param name="one"></param>
        /// <param name="two"></param>
        /// <returns></returns>
        public static Allelopathy GetAllelopathy(int one,int two)
        {
            // NONE is the result whenever no branch sets it: same-element pairs, unrelated pairs,
            // and any 'one' outside 1 to 5. The relation is directional: (JIN, TU) gives REINFORCE
            // but (TU, JIN) gives NONE, because the TU case only checks HUO and MU.
            Allelopathy allelopathy = Allelopathy.NONE;
            // Each case names one partner for REINFORCE and one for WEAKEN, so for a valid 'one',
            // three of the five possible 'two' values yield NONE. For JIN, the values JIN, MU and
            // SHUI give NONE.
            switch (one)
            {
                case WuXing.JIN:
                    if (two == WuXing.TU)
                        allelopathy = Allelopathy.REINFORCE;
                    else if (two == WuXing.HUO)
                        allelopathy = Allelopathy.WEAKEN;
                    break;
                case WuXing.MU:
                    if (two == WuXing.SHUI)
                        allelopathy = Allelopathy.REINFORCE;
                    else if (two == WuXing.JIN)
                        allelopathy = Allelopathy.WEAKEN;
                    break;
                case WuXing.TU:
                    if (two == WuXing.HUO)
                        allelopathy = Allelopathy.REINFORCE;
                    else if (two == WuXing.MU)
                        allelopathy = Allelopathy.WEAKEN;
                    break;
                case WuXing.SHUI:
                    if (two == WuXing.JIN)
                        allelopathy = Allelopathy.REINFORCE;
                    else if (two == WuXing.TU)
                        allelopathy = Allelopathy.WEAKEN;
                    break;
                case WuXing.HUO:
                    if (two == WuXing.MU)
                        allelopathy = Allelopathy.REINFORCE;
                    else if (two == WuXing.SHUI)
                        allelopathy = Allelopathy.WEAKEN;
                    break;
            }

            return allelopathy;
        }

        public static int GetBeWeaken(int wuxing)
        {
            // Returns the element that GetAllelopathy(wuxing, result) marks WEAKEN; for example,
            // MU gives JIN. HUO and any invalid code fall to the default arm, and both give SHUI.
            return wuxing switch
            {
                WuXing.JIN => WuXing.HUO,
                WuXing.MU => WuXing.JIN,
                WuXing.TU => WuXing.MU,
                WuXing.SHUI => WuXing.TU,
                _ => WuXing.SHUI,
            };
        }
        //被削弱的五行属性
        public static int GetWeaken(int wuxing)
        {
            // Inverse of GetBeWeaken: returns the element x for which GetAllelopathy(x, wuxing) is
            // WEAKEN. For example, JIN gives MU because the MU case weakens against JIN. HUO and
            // any invalid code give JIN.
            return wuxing switch
            {
                WuXing.JIN => WuXing.MU,
                WuXing.MU => WuXing.TU,
                WuXing.TU => WuXing.SHUI,
                WuXing.SHUI => WuXing.HUO,
                _ => WuXing.JIN,
            };
        }
        //被增强的五行属性
        public static int GetReinforce(int wuxing)
        {
            // Returns the partner that GetAllelopathy(wuxing, result) marks REINFORCE; for
            // example, SHUI gives JIN. HUO and any invalid code give MU.
            return wuxing switch
            {
                WuXing.JIN => WuXing.TU,
                WuXing.MU => WuXing.SHUI,
                WuXing.TU => WuXing.HUO,
                WuXing.SHUI => WuXing.JIN,
                _ => WuXing.MU,
            };
        }
    }
}
