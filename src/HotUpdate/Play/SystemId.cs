/*
 * Maps integer feature ids to named constants and routes a feature id to the window that shows it.
 * Open first checks the SystemOpener singleton and refuses with a tip when the id is locked and
 * the opener has an entry for it. It then switches on the id and usually opens a window through
 * the WindowManager singleton on a chosen root layer, passing either the caller's data or a fixed
 * argument. Main bottom-bar features also raise MainBot_Change. Open returns true when it handles
 * the id and false after showing a refusal tip, while Close tears down only the few windows it
 * lists.
 */
using AOT;
using HotUpdate.Event;
using System;

namespace HotUpdate.Play
{
    /// <summary>
    /// 功能id 枚举
    /// </summary>
    public static class SystemId
    {
        /// <summary>
        /// 礼包
        /// </summary>
        public const int GIFT = 1;
        /// <summary>
        /// 赛季通行证
        /// </summary>
        public const int SEASON_PASS = 2;
        /// <summary>
        /// 竞技场
        /// </summary>
        public const int ARENA = 3;
        /// <summary>
        /// 如梦幻旅
        /// </summary>
        public const int DREAM_TRIP = 4;
        /// <summary>
        /// 七日礼包
        /// </summary>
        public const int DAILY_SEVEN = 5;
        /// <summary>
        /// 通行证
        /// </summary>
        public const int PASS = 6;
        /// <summary>
        /// 图鉴
        /// </summary>
        public const int ILLUSTATION = 7;
        /// <summary>
        /// 任务
        /// </summary>
        public const int TASK = 8;
        /// <summary>
        /// 天道法则
        /// </summary>
        public const int HEAVEN = 9;
        /// <summary>
        /// 角色
        /// </summary>
        public const int ACTOR = 10;
        /// <summary>
        /// 修仙
        /// </summary>
        public const int GROW_UP = 11;
        /// <summary>
        /// 金光洞
        /// </summary>
        public const int DUNGEON = 12;
        /// <summary>
        /// 召唤
        /// </summary>
        public const int CALL = 13;
        /// <summary>
        /// 商城
        /// </summary>
        public const int SHOP = 14;
        /// <summary>
        /// 修炼
        /// </summary>
        public const int TRAIN = 15;
        /// <summary>
        /// 天赋
        /// </summary>
        public const int TALENT = 16;
        /// <summary>
        /// 主角技能
        /// </summary>
        public const int SKILL = 17;
        /// <summary>
        /// 宠物
        /// </summary>
        public const int PET = 18;
        /// <summary>
        /// 觉醒
        /// </summary>
        public const int AWAKEN = 19;
        /// <summary>
        /// 武器图鉴
        /// </summary>
        public const int EQUIP_ILLUSTRATION = 20;
        /// <summary>
        /// 角色图鉴（包括符文，皮肤图鉴）
        /// </summary>
        public const int ACTOR_ILLUSTRATION = 21;
        /// <summary>
        /// 宠物图鉴
        /// </summary>
        public const int PET_ILLUSTRATION = 22;
        /// <summary>
        /// 项链图鉴
        /// </summary>
        public const int NECKLACE_ILLUSTRATION = 23;
        /// <summary>
        /// 戒指图鉴
        /// </summary>
        public const int RING_ILLUSTRATION = 24;
        /// <summary>
        /// 每日任务
        /// </summary>
        public const int DAILYTASK = 25;
        /// <summary>
        /// 悬赏任务
        /// </summary>
        public const int LOOPTASK = 26;
        /// <summary>
        /// 角色阵容——上阵角色
        /// </summary>
        public const int ACTOR_INFO = 27;
        /// <summary>
        /// 武器之灵-炼魂界面
        /// </summary>
        public const int WEAPON_SPIRIT = 28;
        /// <summary>
        /// 卡牌
        /// </summary>
        public const int CARD = 29;
        /// <summary>
        /// 武器
        /// </summary>
        public const int EQUIP = 30;
        /// <summary>
        /// 自动刷战斗
        /// </summary>
        public const int AUTO_FIGHT = 31;
        /// <summary>
        /// 切换战斗种族
        /// </summary>
        public const int SWITCH_FIGHT_RACE = 32;
        /// <summary>
        /// 仙宝
        /// </summary>
        public const int TREASURE = 33;
        /// <summary>
        /// 信仰系统
        /// </summary>
        public const int GOD_PROTECT = 34;
        /// <summary>
        /// 技能槽1
        /// </summary>
        public const int SKILL_SLOTS1 = 35;
        /// <summary>
        /// 技能槽2
        /// </summary>
        public const int SKILL_SLOTS2 = 36;
        /// <summary>
        /// 技能槽3
        /// </summary>
        public const int SKILL_SLOTS3 = 37;
        /// <summary>
        /// 技能槽4
        /// </summary>
        public const int SKILL_SLOTS4 = 38;
        /// <summary>
        /// 协战御神
        /// </summary>
        public const int DIAMOND_MOUNTAIN = 57;

        /// <summary>
        /// 银翼——角色之山
        /// </summary>
        public const int SILVER_MOUNTAIN = 40;
        /// <summary>
        /// 末影——咒术之山
        /// </summary>
        public const int SPELL_MOUNTAIN = 41;
        /// <summary>
        /// 翠梢——五行之山
        /// </summary>
        public const int WUXING_MOUNTAIN = 42;
        /// <summary>
        /// 灵犀——问道之山
        /// </summary>
        public const int CLIMB_MOUNTAIN = 43;
        /// <summary>
        /// 系统菜单
        /// </summary>
        public const int MENU = 44;
        /// <summary>
        /// 系统邮件
        /// </summary>
        public const int MAIL = 45;
        /// <summary>
        /// 个人邮箱
        /// </summary>
        public const int MAIL_MAILBOX = 46;
        /// <summary>
        /// 系统公告
        /// </summary>
        public const int MAIL_NOTICE = 47;
        /// <summary>
        /// 排行榜
        /// </summary>
        public const int RANKING = 48;
        /// <summary>
        /// 关卡排行
        /// </summary>
        public const int RANKING_DUNGEON = 49;
        /// <summary>
        /// 角色排行
        /// </summary>
        public const int RANKING_ACTOR = 50;
        /// <summary>
        /// 宠物榜
        /// </summary>
        public const int RANKING_PET = 51;
        /// <summary>
        /// 关卡排行奖励
        /// </summary>
        public const int RANKING_DUNGEON_REWARD = 52;
        /// <summary>
        /// 低阶挂机
        /// </summary>
        public const int LOWONHOOK = 53;
        /// <summary>
        /// 招募
        /// </summary>
        public const int HIRE = 54;
        /// <summary>
        /// 每日签到
        /// </summary>
        public const int DAILYCHECKIN = 55;
        /// <summary>
        /// 道具-符文
        /// </summary>
        public const int RUNE = 56;
        /// <summary>
        /// 神殿之山
        /// </summary>
        public const int RUNE_MOUNTAIN = 39;
        /// <summary>
        /// 妙灵之山
        /// </summary>
        public const int NECKLACE_MOUNTAIN = 58;
        /// <summary>
        /// 召唤-武器
        /// </summary>
        public const int CALL_EQUIP = 59;
        /// <summary>
        /// 召唤-宠物
        /// </summary>
        public const int CALL_PET = 60;
        /// <summary>
        /// 召唤-角色
        /// </summary>
        public const int CALL_ACTOR = 61;
        /// <summary>
        /// 召唤-符文
        /// </summary>
        public const int CALL_RUNE = 62;
        /// <summary>
        /// 召唤-卡牌
        /// </summary>
        public const int CALL_CARD = 63;
        /// <summary>
        /// 开阴沟-狩猎
        /// </summary>
        public const int PERMIT_HUNT = 64;
        /// <summary>
        /// 开阴沟-金光洞
        /// </summary>
        public const int PERMIT_DUNGEON = 65;
        /// <summary>
        /// 开阴沟-修为
        /// </summary>
        public const int PERMIT_LEVEL = 66;
        /// <summary>
        /// 开阴沟-召唤
        /// </summary>
        public const int PERMIT_CALL = 67;
        /// <summary>
        /// 离火之山
        /// </summary>
        public const int RING_MOUNTAIN = 68;
        /// <summary>
        /// 神教
        /// </summary>
        public const int GUILD = 69;
        /// <summary>
        /// 神教-基础信息
        /// </summary>
        public const int GUILD_INFO = 70;
        /// <summary>
        /// 神教-签到管理
        /// </summary>
        public const int GUILD_SIGNIN = 71;
        /// <summary>
        /// 神教-商店
        /// </summary>
        public const int GUILD_SHOP = 72;
        /// <summary>
        /// 神教-桃酒
        /// </summary>
        public const int GUILD_PANTAO = 73;
        /// <summary>
        /// 神教-幸运
        /// </summary>
        public const int GUILD_LOTTERY = 74;
        /// <summary>
        /// 神教-解决舞会
        /// </summary>
        public const int GUILD_DANCE = 75;
        /// <summary>
        /// 神教-仙物
        /// </summary>
        public const int GUILD_COLLECTION = 76;
        /// <summary>
        /// 神教-炼仙
        /// </summary>
        public const int GUILD_REFINING = 77;
        /// <summary>
        /// 神教-创建教派
        /// </summary>
        public const int GUILD_CREATE = 78;
        /// <summary>
        /// 协神之山
        /// </summary>
        public const int CARD_MOUNTAIN = 79;

        /// <summary>
        /// 御神收纳
        /// </summary>
        public const int GOD_PROTECT_RELIC = 80;
        /// <summary>
        /// 商店推荐
        /// </summary>
        public const int SHOP_RECOMMEND = 81;
        /// <summary>
        /// 商店礼包
        /// </summary>
        public const int SHOP_GIFT_PACK = 82;
        /// <summary>
        /// 商店-月卡界面
        /// </summary>
        public const int SHOP_MONTHLY_CARD = 83;
        /// <summary>
        /// 商店-每日必购界面
        /// </summary>
        public const int SHOP_DAILY = 84;
        /// <summary>
        /// 商店-货币界面
        /// </summary>
        public const int SHOP_CURRENCY = 85;
        /// <summary>
        /// 角色基础-VIP
        /// </summary>
        public const int ROLE_VIP = 86;
        /// <summary>
        /// 角色基础 首页头像界面
        /// </summary>
        public const int HEAD_MAIN = 87;
        /// <summary>
        /// 首充界面
        /// </summary>
        public const int CHARGE_FIRST = 88;
        /// <summary>
        /// 打坐
        /// </summary>
        public const int MEDITATION = 90;
        /// <summary>
        /// 历练
        /// </summary>
        public const int CULTIVATE = 91;
        /// <summary>
        /// 巨额离线奖励
        /// </summary>
        public const int OFFLINEREWARD = 93;
        /// <summary>
        /// 御神-历练
        /// </summary>
        public const int GOD_PROTECT_CULTIVATE = 94;
        /// <summary>
        /// 入口活动界面
        /// </summary>
        public const int ENTRANCE_ACTIVITY = 95;
        /// <summary>
        /// 女娲
        /// </summary>
        public const int GODDESS_BLESS = 96;
        /// <summary>
        /// 首冲礼包
        /// </summary>
        public const int ENTRANCE_GIFT = 97;
        /// <summary>
        /// 好友
        /// </summary>
        public const int FRIEND = 98;
        /// <summary>
        /// 神秘商店
        /// </summary>
        public const int MYSTERIOUS_SHOP = 99;
        /// <summary>
        /// 宠物之山
        /// </summary>
        public const int PET_MOUNTAIN = 100;
        /// <summary>
        /// 协战御神图鉴
        /// </summary>
        public const int GOD_PROTECT_MOUNTAIN = 101;
        /// <summary>
        /// 门派守护兽
        /// </summary>
        public const int SECT_GUARDIAM = 102;
        /// <summary>
        /// 门派守护兽-进食界面
        /// </summary>
        public const int SECT_GUARDIAM_EAT = 103;
        /// <summary>
        /// 门派守护兽-历练界面
        /// </summary>
        public const int SECT_GUARDIAM_TRAIN = 104;
        /// <summary>
        /// 门派练功界面
        /// </summary>
        public const int GUILD_PRACTICE = 105;
        /// <summary>
        /// 功能预览界面
        /// </summary>
        public const int FUNCTION_PREVIEW = 106;

        /// <summary>
        /// 每日献礼功能
        /// </summary>
        public const int ONLINEGIFT = 107;
        /// <summary>
        /// Open sends 108 to ContinuteChargeWindow with the caller's data and close callback. The
        /// next id, 109, goes to AccumulativeRebateWindow, and the alias AccumulatedCharge resolves
        /// to it.
        /// </summary>
        public const int CONTINUTECHARGE = 108;
        public const int ACCUMULATEDCHARGE = 109;
        /// <summary>
        /// Open maps 110 to MainLayerReward, and the alias PassPrize has the same value.
        /// </summary>
        public const int PASS_PRIZE = 110;
        /// <summary>
        /// Open routes 111 to ConquerMainWindow on the UI layer, with data passed through.
        /// </summary>
        public const int CONQUER = 111;//神脉之战
        /// <summary>
        /// Open refuses 112 with a tip and returns false when EncounterData has no current info.
        /// Otherwise it opens EncounterWindow.
        /// </summary>
        public const int ENCOUNTER = 112;//奇遇
        /// <summary>
        /// Open maps 113 to LuckDrawWindow with the caller's data.
        /// </summary>
        public const int LOTTERY = 113;//许愿福袋



        /// <summary>
        /// 法宝主界面
        /// </summary>
        public const int MAGIC_WEAPON = 114;

        /// <summary>
        /// 免广告
        /// </summary>
        public const int AVOID_ADVERT = 115;

        /// <summary>
        /// 兑换界面
        /// </summary>
        public const int EXCHANGE_SHOP = 116;

        /// <summary>
        /// 法宝合成界面
        /// </summary>
        public const int COMPOSE_MAGICWEAPON = 117;

        /// <summary>
        /// 法宝碎片转化
        /// </summary>
        public const int FRAGMENT_TRANSFORM_MAGICWEAPON = 118;

        /// <summary>
        /// 登仙榜相关
        /// </summary>
        public const int TOP_RANK = 119;

        /// <summary>
        /// 御神宠
        /// </summary>
        public const int SAVAGE_LAND = 120;

        /// <summary>
        /// 觉醒 武器
        /// </summary>
        public const int Awaken_Equip = 121;

        /// <summary>
        /// 严选商店
        /// </summary>
        public const int Creat_Equip = 122;

        /// <summary>
        /// 成长基金相关
        /// </summary>
        public const int Creat_Targe = 123;

        /// <summary>
        /// 装备锻造
        /// </summary>
        public const int Equip_Forge = 124;

        /// <summary>
        /// 装备洗炼
        /// </summary>
        public const int Equip_Xilian = 125;

        /// <summary>
        /// 召唤-项链
        /// </summary>
        public const int CALL_NECKLACE = 126;

        /// <summary>
        /// 仙囊
        /// </summary>
        public const int BAG = 127;

        /// <summary>
        /// 召唤-戒指
        /// </summary>
        public const int CALL_RING = 128;

        /// <summary>
        /// 节日任务
        /// </summary>
        public const int FESTIVE_TASK = 129;

        /// <summary>
        /// 节日签到
        /// </summary>
        public const int FESTIVE_SIGN = 130;
        /// <summary>
        /// Open has no case for 131, so a call with this id or its alias RoleTitle ends in the
        /// default branch. That branch shows a tip and returns false, unless the opener gate
        /// refuses first.
        /// </summary>
        public const int TITLE = 131;
        /// <summary>
        /// Open shows this id in BannkMainWindow on the PopUI layer rather than the UI layer.
        /// </summary>
        public const int Bannk = 132;
        /// <summary>
        /// Open ignores the caller's data for this id. It passes the id returned by
        /// AssistData.GetHdTimeId to AssistMainWindow instead.
        /// </summary>
        public const int ASSIST = 133;//稳健签到
        /// <summary>
        /// Open has no case for 134 or for 135 on the next line, so both end in the default tip and
        /// return false. The window for CHARGE_FIRST (88) is not reached through them.
        /// </summary>
        public const int CHARGE_FIRST_SECOND = 134;//第二个界面
        public const int CHARGE_FIRST_THIRD = 135;//第三个界面

        /// <summary>
        /// 经脉-洗炼
        /// </summary>
        public const int MERIDIAN = 136;

        /// <summary>
        /// 符石
        /// </summary>
        public const int MAGIC_STONE = 137;

        /// <summary>
        /// 符石锻造
        /// </summary>
        public const int MAGIC_STONE_FORGE = 138;
        /// <summary>
        /// 元素岛组队
        /// </summary>
        public const int TEAM = 139;
        /// <summary>
        /// Open shows this id in GodsFightEnteranceWindow without forwarding data or the close
        /// callback.
        /// </summary>
        public const int GODSFIGHT = 140;//神箭大赛

        /// <summary>
        /// Open shows 141 in EventHallWindow, which is the same window that EVENT_HALL (147) opens.
        /// It passes no data.
        /// </summary>
        public const int BATTLEFIELD = 141;//战场
        /// <summary>
        /// 测试-每日充值
        /// </summary>
        public const int DAILYRECHARGE = 142;
        /// <summary>
        /// 快杀特权
        /// </summary>
        public const int FastKillPrivilege = 143;

        /// <summary>
        /// 据点
        /// </summary>
        public const int STRONGHOLD = 144;
        /// <summary>
        /// 据点 - 淬体
        /// </summary>
        public const int QUENCHED_BODY = 145;
        /// <summary>
        /// 免费入口
        /// </summary>
        public const int FREE_ENTRANCE = 146;
        /// <summary>
        /// 缘会厅
        /// </summary>
        public const int EVENT_HALL = 147;
        /// <summary>
        /// 老虎机
        /// </summary>
        public const int SLOT_MACHINE = 148;

        /// <summary>
        /// Open shows this id in HighArenaEntranceWindow with no data and no close callback.
        /// </summary>
        public const int HIGHARENA = 149; //巅峰竞技场

        /// <summary>
        /// Open shows this id on the NoticeUI layer, which no other case in Open uses.
        /// </summary>
        public const int ASSISTACTOR = 150; //相助角色

        /// <summary>
        /// Open has no case for 151, so calls with it fall to the default tip and return false.
        /// </summary>
        public const int CALL_LIMIT_TIME = 151;//召唤限时抽卡界面

        /// <summary>
        /// Open shows this id in CostRebateWindow with the caller's data.
        /// </summary>
        public const int COST_REBATE = 152;//消耗返利档位界面 语录中累积充值（非1元档)对应

        /// <summary>
        /// Open shows this id in SingleChargeRebateWindow, and the alias SingleCharge has the same
        /// value.
        /// </summary>
        public const int SINGLE_CHARGE_REBATE = 153;//单笔充值返利档位抽卡界面

        /// <summary>
        /// Open shows this id in HuiLuMainWindow on the UI layer.
        /// </summary>
        public const int HUI_LU = 154;//每日惠卢界面

        /// <summary>
        /// Ids 155 through 159, from this line down to CARD_BATTLE_PASS, have no case in Open. Each
        /// of them ends in the default tip and returns false.
        /// </summary>
        public const int BATTLE_PASS = 155; //战令

        public const int ACTOR_BATTLE_PASS = 156;//英雄战令

        public const int EQUIP_BATTLE_PASS = 157;//武器战令

        public const int PET_BATTLE_PASS = 158;//御神战令

        public const int CARD_BATTLE_PASS = 159;//卡牌战令

        /// <summary>
        /// Open has no case for 160, so it falls to the default tip.
        /// </summary>
        public const int WEEK_CARD = 160;//周卡
        /// <summary>
        /// Open has no case for 161, so a call with it returns false after the default tip.
        /// </summary>
        public const int SHOP_VOUCHER = 161;//无忧卷
        /// <summary>
        /// Open has no case for 162, so it takes the default branch.
        /// </summary>
        public const int SHOP_GOLD_BOUND = 162;//金锭宝匧
        /// <summary>
        /// Open has no case for 163, so it also takes the default branch and returns false.
        /// </summary>
        public const int SHOP_MATERIAL = 163;//材料购买 商店
        /// <summary>
        /// 9999 is outside the ranges 1–163 and 1001–1021 used by the other ids.
        /// </summary>
        public const int NP_OPEN = 9999; //已上线-未开启活动系统

        /// <summary>
        /// 角色自动释放技能开关
        /// </summary>
        public const int ACTOR_AUTO_BUTTON = 1001;
        /// <summary>
        /// 基础信息界面
        /// </summary>
        public const int PLAYER_MAIN = 1002;

        /// <summary>
        /// 照片墙
        /// </summary>
        public const int PHOTO_MAIN = 1003;

        /// <summary>
        /// 角色基础界面
        /// </summary>
        public const int BASE_MAIN = 1004;

        /// <summary>
        /// 赛季通行证奖励界面
        /// </summary>
        public const int SEASON_PASS_LEVEL = 1005;

        /// <summary>
        /// 赛季通行证任务界面
        /// </summary>
        public const int SEASON_PASS_TASK = 1006;

        /// <summary>
        /// 泡泡系统
        /// </summary>
        public const int BUBBLE_MAIN = 1007;

        /// <summary>
        /// 奇遇-酒礼
        /// </summary>
        public const int JIULI_ENCOUNTER = 1008;

        /// <summary>
        /// 奇遇-财鼠
        /// </summary>
        public const int MONEYMOUSE_ENCOUNTER = 1009;
        /// <summary>
        /// 奇遇-广告宝箱
        /// </summary>
        public const int ADVERSTCHEST_ENCOUNTER = 1010;

        /// <summary>
        /// 奇遇-免费宝箱
        /// </summary>
        public const int FREECHEST_ENCOUNTER = 1011;

        /// <summary>
        /// 法宝仓库
        /// </summary>
        public const int MAGIC_WEAPON_BAG = 1012;
        /// <summary>
        /// 法宝图鉴
        /// </summary>
        public const int MAGIC_WEAPON_ILLUSTRATION = 1013;
        /// <summary>
        /// 法宝-羁绊
        /// </summary>
        public const int MAGIC_WEAPON_FETTER = 1014;

        /// <summary>
        /// 一觉界面
        /// </summary>
        public const int AwakenEquip_Equip = 1015;

        /// <summary>
        /// 二觉界面
        /// </summary>
        public const int AwakenEquip_Wafe = 1016;

        /// <summary>
        /// 稀有装备库
        /// </summary>
        public const int Rare_Equip = 1017;

        /// <summary>
        /// 神话库
        /// </summary>
        public const int Mythology_Equip = 1018;

        /// <summary>
        /// 圣器库
        /// </summary>
        public const int Mertical_Equip = 1019;

        /// <summary>
        /// 打造界面
        /// </summary>
        public const int Forge_AllLevel = 1020;

        /// <summary>
        /// 角色基础界面上 VIP 功能的红点
        /// </summary>
        public const int VipPrivilege_Function = 1021;

        /// <summary>
        /// 入口礼包-年度深渊守护（礼包红点在系统开启后才亮）
        /// </summary>
        public const int YearAbyssalGuardHome = 1022;

        /// <summary>
        /// 入口礼包-深渊守护图鉴
        /// </summary>
        public const int AbyssalGuardBook = 1023;

        #region 别名（调用处使用的其他写法）
        /// <summary>
        /// Each alias below is a compile-time constant equal to its target, so comparing or
        /// switching on an alias behaves exactly like using the target id. As a result, a switch
        /// cannot list both an alias and its target as case labels, because C# rejects duplicate
        /// case values. For example, RoleBase is 1004, and Open has no case for that value.
        /// </summary>
        public const int RoleBase = BASE_MAIN;
        /// <summary>
        /// VipPrivilege equals ROLE_VIP (86). Open passes the integer 1 to RoleBaseMainWindow for
        /// it, in place of the caller's data.
        /// </summary>
        public const int VipPrivilege = ROLE_VIP;
        /// <summary>
        /// SaleGift equals ENTRANCE_GIFT (97). Open shows it in EntrancePackageWindow, and
        /// Close(SaleGift) closes that window.
        /// </summary>
        public const int SaleGift = ENTRANCE_GIFT;
        /// <summary>
        /// ShopIdx equals SHOP (14). Open shows it in ShopMainWindow with the caller's data and
        /// raises MainBot_Change with 14.
        /// </summary>
        public const int ShopIdx = SHOP;
        public const int AccumulatedCharge = ACCUMULATEDCHARGE;
        /// <summary>
        /// Climb equals CLIMB_MOUNTAIN (43), which opens DungeonClimbSelectWindow. ClimbTower
        /// further down has the same value.
        /// </summary>
        public const int Climb = CLIMB_MOUNTAIN;
        public const int DailyRecharge = DAILYRECHARGE;
        /// <summary>
        /// Entrance equals ENTRANCE_ACTIVITY (95), which opens EntranceWindow with data passed
        /// through.
        /// </summary>
        public const int Entrance = ENTRANCE_ACTIVITY;
        public const int GodBless = GODDESS_BLESS;
        public const int PassPrize = PASS_PRIZE;
        public const int SingleCharge = SINGLE_CHARGE_REBATE;
        public const int TopRank = TOP_RANK;
        /// <summary>
        /// SweepPrivilege has the value of SHOP, so Open(SweepPrivilege) opens ShopMainWindow with
        /// the caller's data, exactly as the shop id does.
        /// </summary>
        public const int SweepPrivilege = SHOP;
        /// <summary>
        /// Ranking equals RANKING_DUNGEON (49), not RANKING (48). Open has no case for 49, so this
        /// alias reaches the default tip, while RANK_LIST (48) opens RankingWindow.
        /// </summary>
        public const int Ranking = RANKING_DUNGEON;
        /// <summary>
        /// GodRanking (50) and PetRanking (51) on the next line have no case in Open. Both end in
        /// the default branch.
        /// </summary>
        public const int GodRanking = RANKING_ACTOR;
        public const int PetRanking = RANKING_PET;
        /// <summary>
        /// RankReward equals 52. Open checks the RANKING gate for it as well and then opens
        /// RankingWindow with the integer 3.
        /// </summary>
        public const int RankReward = RANKING_DUNGEON_REWARD;
        public const int RoleTitle = TITLE;
        /// <summary>
        /// RoleBag equals BAG (127), which Open shows in BagMainWindow on the PopUI layer.
        /// </summary>
        public const int RoleBag = BAG;
        /// <summary>
        /// This alias equals DAILYTASK (25). Open shows it in TaskMainWindow with the EveryDay tab
        /// selector in place of the caller's data.
        /// </summary>
        public const int 任务每日 = DAILYTASK;
        /// <summary>
        /// This alias equals LOOPTASK (26). Open shows it in TaskMainWindow with the Reward tab
        /// selector.
        /// </summary>
        public const int 任务循环 = LOOPTASK;
        public const int Awaken = AWAKEN;
        public const int ClimbTower = CLIMB_MOUNTAIN;
        /// <summary>
        /// DAY_PRIZE equals DAILYCHECKIN (55). Open shows it on the PopUI layer, and
        /// Close(DAY_PRIZE) closes DailyCheckInWindow.
        /// </summary>
        public const int DAY_PRIZE = DAILYCHECKIN;
        public const int Encounter = ENCOUNTER;
        public const int FRIEND_MAIN = FRIEND;
        /// <summary>
        /// LOW_HOOK_MODEL equals LOWONHOOK (53). Open hands that id to LowOnHookModule instead of
        /// opening a window.
        /// </summary>
        public const int LOW_HOOK_MODEL = LOWONHOOK;
        public const int MAIN_FUNCTION_PREV = FUNCTION_PREVIEW;
        public const int MAIN_MENU = MENU;
        /// <summary>
        /// Meridian and Meridian_Main on the next line both equal MERIDIAN (136). Open shows either
        /// one in MeridianMainWindow.
        /// </summary>
        public const int Meridian = MERIDIAN;
        public const int Meridian_Main = MERIDIAN;
        /// <summary>
        /// Meridian_Stone (137) and Meridian_StoneForge (138) on the next line have no case in
        /// Open. Both fall to the default tip.
        /// </summary>
        public const int Meridian_Stone = MAGIC_STONE;
        public const int Meridian_StoneForge = MAGIC_STONE_FORGE;
        /// <summary>
        /// NecklaceMap equals NECKLACE_MOUNTAIN (58). Open shows it in DungeonPageWindow with the
        /// fixed value 16 (TALENT) as data.
        /// </summary>
        public const int NecklaceMap = NECKLACE_MOUNTAIN;
        public const int OfflineReward = OFFLINEREWARD;
        public const int Pet = PET;
        /// <summary>
        /// PetMap equals PET_MOUNTAIN (100). Open shows it in DungeonPageWindow with the fixed
        /// value 20 (EQUIP_ILLUSTRATION).
        /// </summary>
        public const int PetMap = PET_MOUNTAIN;
        public const int Practice = GUILD_PRACTICE;
        public const int RANK_LIST = RANKING;
        /// <summary>
        /// This alias equals NP_OPEN (9999), which has no case in Open. A call therefore shows the
        /// default tip and returns false, unless the opener gate refuses it first.
        /// </summary>
        public const int SystemNotOpen_ComingSoon = NP_OPEN;
        /// <summary>
        /// Wuxing equals WUXING_MOUNTAIN (42), which opens DungeonWuxingWindow with the caller's
        /// data.
        /// </summary>
        public const int Wuxing = WUXING_MOUNTAIN;
        #endregion


        /// <summary>
        /// 打开系统功能，当未开放时，直接Tips提示
        /// </summary>
        public static bool Open(int id, object data = null, Action closeAC = null)
        {
            // Refusal needs both conditions: IsOpened must report the id as not opened, and the
            // opener must return a system entry for it. Because && short-circuits,
            // GetSystemBySystemId is only asked when the id is not opened. An id for which the
            // entry is null skips this refusal and goes on to the switch. Ids without an opener
            // entry therefore depend only on the switch below.
            if (!Singleton<SystemOpener>.Ins.IsOpened(id, true) && Singleton<SystemOpener>.Ins.GetSystemBySystemId(id) != null)
            {
                // The tip text comes from the opener for this id. Returning false right after
                // tells the caller that no window was opened.
                TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(id));
                return false;
            }
            // Each case either opens something and breaks to the final return true, or shows a tip
            // and returns false. In C#, the order of case labels does not affect matching, so the
            // default placed above GIFT, PASS and ONLINEGIFT still runs only for values that match
            // no label.
            switch (id)
            {
                // 图鉴主界面
                case ILLUSTATION:
                    // This is the common pattern in Open: the window type, a root layer, and the
                    // caller's data and close callback are passed straight through to
                    // WindowManager.
                    Singleton<WindowManager>.Ins.Open<IllustrationMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 竞技场
                case ARENA:
                    // ArenaSelectPopWindow opens only when data is non-null. With null data
                    // nothing opens, yet Open still breaks and returns true.
                    if (data != null)
                        Singleton<WindowManager>.Ins.Open<ArenaSelectPopWindow>(UIRootType.PopUI, data, closeAC: closeAC);
                    break;
                // 上阵角色
                case ACTOR_INFO:
                    // The caller's data and close callback are ignored here. A new Data with a
                    // null actor and cell -1 is always passed instead.
                    Singleton<WindowManager>.Ins.Open<ActorSelectWindow>(UIRootType.UI,
                            new ActorSelectWindow.Data() { actor = null, cell = -1 });
                    break;
                // 任务主界面
                case TASK:
                    // TASK forwards data as given, while the next two cases replace it with a
                    // fixed TaskMainBar tab.
                    Singleton<WindowManager>.Ins.Open<TaskMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 每日任务
                case DAILYTASK:
                    // The EveryDay tab selector takes the place of the caller's data, so the same
                    // TaskMainWindow opens on a preset tab.
                    Singleton<WindowManager>.Ins.Open<TaskMainWindow>(UIRootType.UI, TaskMainBar.Type.EveryDay, closeAC: closeAC);
                    break;
                // 悬赏任务
                case LOOPTASK:
                    // The Reward tab selector is passed instead of data, so this case mirrors
                    // DAILYTASK.
                    Singleton<WindowManager>.Ins.Open<TaskMainWindow>(UIRootType.UI, TaskMainBar.Type.Reward, closeAC: closeAC);
                    break;
                // 打开天道页面
                case HEAVEN:
                    // HEAVEN forwards data and the close callback unchanged to HeavenWindow.
                    Singleton<WindowManager>.Ins.Open<HeavenWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 打开角色界面
                case ACTOR:
                    // Main bottom-bar features open on the MainTopUI layer and then raise
                    // MainBot_Change with their own id. For example, ACTOR raises the event with
                    // arg1 = 10.
                    Singleton<WindowManager>.Ins.Open<ActorMainWindow>(UIRootType.MainTopUI, data, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: id);
                    break;
                // 修仙界面
                case GROW_UP:
                    Singleton<WindowManager>.Ins.Open<GrowUpMainWindow>(UIRootType.MainTopUI, data, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: id);
                    break;
                // 修仙-修炼主界面
                case TRAIN:
                    // TRAIN passes its own id (15) to GrowUpMainWindow as data. It raises
                    // MainBot_Change with GROW_UP (11), so the event names the parent feature
                    // rather than 15.
                    Singleton<WindowManager>.Ins.Open<GrowUpMainWindow>(UIRootType.MainTopUI, TRAIN, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: GROW_UP);
                    break;
                // 修仙-觉醒主界面
                case AWAKEN:
                    // AWAKEN uses the MainTopUI pattern with arg1 = 19.
                    Singleton<WindowManager>.Ins.Open<AwakenWindow>(UIRootType.MainTopUI, data, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: id);
                    break;
                // 妖洞
                case DUNGEON:
                    // DUNGEON uses the MainTopUI pattern and raises the event with 12.
                    Singleton<WindowManager>.Ins.Open<DungeonMainWindow>(UIRootType.MainTopUI, data, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: id);
                    break;
                // 召唤主界面
                case CALL:
                    Singleton<WindowManager>.Ins.Open<CallMainWindow>(UIRootType.MainTopUI, data, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: id);
                    break;
                //  卡牌
                case CARD:
                    // CARD opens CardWindow with neither the caller's data nor the close callback.
                    Singleton<WindowManager>.Ins.Open<CardWindow>(UIRootType.UI);
                    break;
                // 召唤-角色
                case CALL_ACTOR:
                    // The call sub-ids reuse CallMainWindow with a TabType and always raise the
                    // event with CALL (13). For example, CALL_ACTOR (61) opens the ACTOR tab and
                    // raises MainBot_Change with 13. CALL_NECKLACE (126) and CALL_RING (128) have
                    // no case and reach the default.
                    Singleton<WindowManager>.Ins.Open<CallMainWindow>(UIRootType.MainTopUI, CallMainWindow.TabType.ACTOR, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: CALL);
                    break;
                // 召唤-宠物
                case CALL_PET:
                    Singleton<WindowManager>.Ins.Open<CallMainWindow>(UIRootType.MainTopUI, CallMainWindow.TabType.PET, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: CALL);
                    break;
                // 召唤-符文
                case CALL_RUNE:
                    Singleton<WindowManager>.Ins.Open<CallMainWindow>(UIRootType.MainTopUI, CallMainWindow.TabType.RUNE, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: CALL);
                    break;
                // 召唤-卡牌
                case CALL_CARD:
                    Singleton<WindowManager>.Ins.Open<CallMainWindow>(UIRootType.MainTopUI, CallMainWindow.TabType.CARD, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: CALL);
                    break;
                // 召唤-武器
                case CALL_EQUIP:
                    Singleton<WindowManager>.Ins.Open<CallMainWindow>(UIRootType.MainTopUI, CallMainWindow.TabType.EQUIP, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: CALL);
                    break;
                // 商城主界面
                case SHOP:
                    // SHOP forwards data and raises MainBot_Change with 14.
                    Singleton<WindowManager>.Ins.Open<ShopMainWindow>(UIRootType.MainTopUI, data, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: id);
                    break;
                // 商店-推荐界面
                case SHOP_RECOMMEND:
                    // The shop sub-ids open ShopMainWindow on a fixed TabType and raise the event
                    // with SHOP (14). SHOP_DAILY (84) has no case here, so it reaches the default
                    // tip.
                    Singleton<WindowManager>.Ins.Open<ShopMainWindow>(UIRootType.MainTopUI, ShopMainWindow.TabType.RECOMMEND, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: SHOP);
                    break;
                // 商店-礼包界面
                case SHOP_GIFT_PACK:
                    Singleton<WindowManager>.Ins.Open<ShopMainWindow>(UIRootType.MainTopUI, ShopMainWindow.TabType.GIFT_PACK, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: SHOP);
                    break;
                // 商店-货币界面
                case SHOP_CURRENCY:
                    Singleton<WindowManager>.Ins.Open<ShopMainWindow>(UIRootType.MainTopUI, ShopMainWindow.TabType.CURRENCY, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: SHOP);
                    break;
                // 商店-月卡界面
                case SHOP_MONTHLY_CARD:
                    Singleton<WindowManager>.Ins.Open<ShopMainWindow>(UIRootType.MainTopUI, ShopMainWindow.TabType.MONTH_CARD, closeAC: closeAC);
                    Singleton<EventModule>.Ins.TriggerEvent(EventId.MainBot_Change, arg1: SHOP);
                    break;
                // 装备
                case EQUIP:
                    // The caller's data is ignored here. Data is built with cell 0, equipId 0 and
                    // the race of ActorData's MainActor, so this case reads MainActor.db each time
                    // it runs.
                    Singleton<WindowManager>.Ins.Open<EquipWindow>(UIRootType.UI,
                            new EquipWindow.Data() { cell = 0, equipId = 0, race = ManagedSingleton<ActorData>.Ins.MainActor.db.race }, closeAC: closeAC);
                    break;
                // 招募
                case HIRE:
                    // UpdateData runs before HireWindow is opened, so whatever it changes is
                    // already in place when the window is created.
                    ManagedSingleton<HireData>.Ins.UpdateData();
                    Singleton<WindowManager>.Ins.Open<HireWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 赛季通行证
                case SEASON_PASS:
                    // When IsStartSeason is false, a tip is shown and the case breaks, so Open
                    // still returns true even though no window opened.
                    if (ManagedSingleton<SeasonPermitData>.Ins.IsStartSeason)
                    {
                        Singleton<WindowManager>.Ins.Open<SeasonPermitWindow>(UIRootType.UI, data, closeAC: closeAC);
                    }
                    else
                    {
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("赛季未开始"));
                    }
                    break;
                // 道具-符文
                case RUNE:
                    Singleton<WindowManager>.Ins.Open<RuneWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 神教主界面
                case GUILD:
                    // A null guild ID chooses the creation window. Any non-null ID opens
                    // GuildMainWindow, so GUILD never returns false here.
                    if (ManagedSingleton<GuildInfoData>.Ins.ID == null)
                    {
                        Singleton<WindowManager>.Ins.Open<GuildCreateMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    }
                    else
                    {
                        Singleton<WindowManager>.Ins.Open<GuildMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    }
                    break;
                // 神教创建主界面
                case GUILD_CREATE:
                    Singleton<WindowManager>.Ins.Open<GuildCreateMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 帮派信息界面
                case GUILD_INFO:
                    // The guild sub-windows require membership. With a null ID, Open shows the
                    // join tip and returns false instead of opening the window.
                    if (ManagedSingleton<GuildInfoData>.Ins.ID == null)
                    {
                        TipsUtils.OpenLangTips("请先加入门派");
                        return false;
                    }
                    else
                    {
                        Singleton<WindowManager>.Ins.Open<GuildInfoMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    }
                    break;
                // 神教-签到管理
                case GUILD_SIGNIN:
                    // Same membership check as GUILD_INFO, leading to GuildDailyMainWindow.
                    if (ManagedSingleton<GuildInfoData>.Ins.ID == null)
                    {
                        TipsUtils.OpenLangTips("请先加入门派");
                        return false;
                    }
                    else
                    {
                        Singleton<WindowManager>.Ins.Open<GuildDailyMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    }
                    break;
                //神教-桃酒
                case GUILD_PANTAO:
                    // Same membership check, leading to GuildWineWindow.
                    if (ManagedSingleton<GuildInfoData>.Ins.ID == null)
                    {
                        TipsUtils.OpenLangTips("请先加入门派");
                        return false;
                    }
                    else
                    {
                        Singleton<WindowManager>.Ins.Open<GuildWineWindow>(UIRootType.UI, data, closeAC: closeAC);
                    }
                    break;
                // 神教-幸运
                case GUILD_LOTTERY:
                    // Same membership check, leading to GuildLotteryWindow.
                    if (ManagedSingleton<GuildInfoData>.Ins.ID == null)
                    {
                        TipsUtils.OpenLangTips("请先加入门派");
                        return false;
                    }
                    else
                    {
                        Singleton<WindowManager>.Ins.Open<GuildLotteryWindow>(UIRootType.UI, data, closeAC: closeAC);
                    }
                    break;
                // 神教商店
                case GUILD_SHOP:
                    // Same membership check, leading to GuildShopWindow. GUILD_DANCE,
                    // GUILD_COLLECTION and GUILD_REFINING have no case and reach the default tip.
                    if (ManagedSingleton<GuildInfoData>.Ins.ID == null)
                    {
                        TipsUtils.OpenLangTips("请先加入门派");
                        return false;
                    }
                    else
                    {
                        Singleton<WindowManager>.Ins.Open<GuildShopWindow>(UIRootType.UI, data, closeAC: closeAC);
                    }
                    break;
                // 七日礼包
                case DAILY_SEVEN:
                    // DAILY_SEVEN opens SevenDayWindow, and Close(DAILY_SEVEN) is one of the few
                    // ids that can close its window again.
                    Singleton<WindowManager>.Ins.Open<SevenDayWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;

                // 仙宝
                case TREASURE:
                    Singleton<WindowManager>.Ins.Open<TreasureWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 信仰
                case GOD_PROTECT:
                    Singleton<WindowManager>.Ins.Open<GodProtectWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case HEAD_MAIN:
                    Singleton<WindowManager>.Ins.Open<RoleHeadWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case CHARGE_FIRST:
                    Singleton<WindowManager>.Ins.Open<ChargeFirstWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // ROLE_VIP passes the integer 1 to RoleBaseMainWindow instead of data.
                case ROLE_VIP:
                    Singleton<WindowManager>.Ins.Open<RoleBaseMainWindow>(UIRootType.UI, 1, closeAC: closeAC);
                    break;
                case DAILYCHECKIN:
                    // DAILYCHECKIN opens on the PopUI layer rather than the UI layer.
                    Singleton<WindowManager>.Ins.Open<DailyCheckInWindow>(UIRootType.PopUI, data, closeAC: closeAC);
                    break;
                case CULTIVATE:
                    Singleton<WindowManager>.Ins.Open<CultivateWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case ENTRANCE_GIFT:
                    // ENTRANCE_GIFT opens EntrancePackageWindow, which Close also handles for this
                    // id.
                    Singleton<WindowManager>.Ins.Open<EntrancePackageWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case COST_REBATE:
                    Singleton<WindowManager>.Ins.Open<CostRebateWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case SINGLE_CHARGE_REBATE:
                    Singleton<WindowManager>.Ins.Open<SingleChargeRebateWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case GODDESS_BLESS:
                    Singleton<WindowManager>.Ins.Open<GoddessBlessWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case MYSTERIOUS_SHOP:
                    Singleton<WindowManager>.Ins.Open<MysteriousShopWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case MEDITATION:
                    Singleton<WindowManager>.Ins.Open<MeditationWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case SECT_GUARDIAM:
                    // SECT_GUARDIAM opens GuildGuardianMainWindow without a membership check.
                    // SECT_GUARDIAM_EAT and SECT_GUARDIAM_TRAIN have no case.
                    Singleton<WindowManager>.Ins.Open<GuildGuardianMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 门派练功界面
                case GUILD_PRACTICE:
                    // GUILD_PRACTICE uses the same membership check as the other guild sub-windows
                    // before opening GuildPracticeWindow.
                    if (ManagedSingleton<GuildInfoData>.Ins.ID == null)
                    {
                        TipsUtils.OpenLangTips("请先加入门派");
                        return false;
                    }
                    else
                    {
                        Singleton<WindowManager>.Ins.Open<GuildPracticeWindow>(UIRootType.UI, data, closeAC: closeAC);
                    }
                    break;
                case CONTINUTECHARGE:
                    Singleton<WindowManager>.Ins.Open<ContinuteChargeWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case PASS_PRIZE:
                    Singleton<WindowManager>.Ins.Open<MainLayerReward>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // Two windows open in order, RoleBaseMainWindow with 0 and then RoleHeadWindow
                // with 2, and both receive the same close callback.
                case BUBBLE_MAIN:
                    Singleton<WindowManager>.Ins.Open<RoleBaseMainWindow>(UIRootType.UI, 0, closeAC: closeAC);
                    Singleton<WindowManager>.Ins.Open<RoleHeadWindow>(UIRootType.UI, 2, closeAC: closeAC);
                    break;
                case CONQUER:
                    Singleton<WindowManager>.Ins.Open<ConquerMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case FRIEND:
                    // FRIEND opens FriendWindow without forwarding data or the close callback.
                    Singleton<WindowManager>.Ins.Open<FriendWindow>(UIRootType.UI);
                    break;
                case ENCOUNTER:
                    // When GetCurInfo returns null, Open shows a tip and returns false before any
                    // window opens.
                    if (ManagedSingleton<EncounterData>.Ins.GetCurInfo() == null)
                    {
                        TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("暂时没有奇遇"));
                        return false;
                    }
                    Singleton<WindowManager>.Ins.Open<EncounterWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case LOTTERY:
                    Singleton<WindowManager>.Ins.Open<LuckDrawWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case ENTRANCE_ACTIVITY:
                    Singleton<WindowManager>.Ins.Open<EntranceWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case ACCUMULATEDCHARGE:
                    Singleton<WindowManager>.Ins.Open<AccumulativeRebateWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case RANKING_DUNGEON_REWARD:
                    // This sub-window re-runs the opener gate against RANKING (48), so both its
                    // own id and the ranking feature must pass. On success, RankingWindow opens
                    // with the integer 3 as data.
                    if (!Singleton<SystemOpener>.Ins.IsOpened(RANKING, true) && Singleton<SystemOpener>.Ins.GetSystemBySystemId(RANKING) != null)
                    {
                        TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(RANKING));
                        return false;
                    }
                    Singleton<WindowManager>.Ins.Open<RankingWindow>(UIRootType.UI, 3, closeAC: closeAC);
                    break;
                case RANKING:
                    // RANKING opens RankingWindow with no data and no close callback.
                    Singleton<WindowManager>.Ins.Open<RankingWindow>(UIRootType.UI);
                    break;
                case AVOID_ADVERT:
                    // AVOID_ADVERT opens ShopHangUpPopWindow on the PopUI layer.
                    Singleton<WindowManager>.Ins.Open<ShopHangUpPopWindow>(UIRootType.PopUI, data, closeAC: closeAC);
                    break;
                case EXCHANGE_SHOP:
                    Singleton<WindowManager>.Ins.Open<ExchangeShopWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;

                case TOP_RANK:
                    Singleton<WindowManager>.Ins.Open<TopRankMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case MAGIC_WEAPON:
                    Singleton<WindowManager>.Ins.Open<MagicWeaponMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case COMPOSE_MAGICWEAPON:
                    // Composing re-checks the gate for MAGIC_WEAPON (114), so a locked
                    // magic-weapon feature blocks this pop window even when 117 itself passes.
                    if (!Singleton<SystemOpener>.Ins.IsOpened(MAGIC_WEAPON, true) && Singleton<SystemOpener>.Ins.GetSystemBySystemId(MAGIC_WEAPON) != null)
                    {
                        TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(MAGIC_WEAPON));
                        return false;
                    }
                    Singleton<WindowManager>.Ins.Open<MagicWeaponComposePopWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case FRAGMENT_TRANSFORM_MAGICWEAPON:
                    // The fragment transform pop window uses the same MAGIC_WEAPON gate as the
                    // compose case above it.
                    if (!Singleton<SystemOpener>.Ins.IsOpened(MAGIC_WEAPON, true) && Singleton<SystemOpener>.Ins.GetSystemBySystemId(MAGIC_WEAPON) != null)
                    {
                        TipsUtils.OpenTips(Singleton<SystemOpener>.Ins.GetUnSystemOpenTip(MAGIC_WEAPON));
                        return false;
                    }
                    Singleton<WindowManager>.Ins.Open<MagicWeaponTransformPopWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 武器觉醒 一二觉
                case Equip_Forge:
                    // Equip_Forge (124) opens AwakenEquipMainWindow. Awaken_Equip (121) and
                    // Equip_Xilian (125) have no case and reach the default.
                    Singleton<WindowManager>.Ins.Open<AwakenEquipMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case SAVAGE_LAND:
                    Singleton<WindowManager>.Ins.Open<SavageLandWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case Creat_Equip:
                    // Creat_Equip opens CreatEquipMainWindow with the caller's data.
                    Singleton<WindowManager>.Ins.Open<CreatEquipMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case WEAPON_SPIRIT:
                    Singleton<WindowManager>.Ins.Open<WeaponSpiritWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 成长基金界面
                case Creat_Targe:
                    // Creat_Targe opens TargetEquipSuitMainWindow with data passed through.
                    Singleton<WindowManager>.Ins.Open<TargetEquipSuitMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 御神收纳
                case GOD_PROTECT_RELIC:
                    Singleton<WindowManager>.Ins.Open<GodProtectRelicWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 仙囊主界面
                case BAG:
                    // BAG opens on the PopUI layer.
                    Singleton<WindowManager>.Ins.Open<BagMainWindow>(UIRootType.PopUI, data, closeAC: closeAC);
                    break;
                // 节日任务
                case FESTIVE_TASK:
                    Singleton<WindowManager>.Ins.Open<FestiveTaskWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 节日签到
                case FESTIVE_SIGN:
                    // FESTIVE_SIGN uses the PopUI layer, while FESTIVE_TASK above uses the UI
                    // layer.
                    Singleton<WindowManager>.Ins.Open<FestiveSignMainWindow>(UIRootType.PopUI, data, closeAC: closeAC);
                    break;
                case Bannk:
                    Singleton<WindowManager>.Ins.Open<BannkMainWindow>(UIRootType.PopUI, data, closeAC: closeAC);
                    break;
                case ASSIST:
                    // The id passed to AssistMainWindow comes from AssistData at call time, not
                    // from the caller.
                    int hdid = ManagedSingleton<AssistData>.Ins.GetHdTimeId();
                    Singleton<WindowManager>.Ins.Open<AssistMainWindow>(UIRootType.PopUI, hdid, closeAC: closeAC);
                    break;
                // 经脉洗炼
                case MERIDIAN:
                    Singleton<WindowManager>.Ins.Open<MeridianMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 神殿之山
                case RUNE_MOUNTAIN:
                    // The mountain cases ignore data and pass a fixed constant of this class to
                    // DungeonPageWindow: 39→14, 79→18, 100→20, 40→10, 57→11, 41→12, 58→16.
                    // Renumbering those constants would change what DungeonPageWindow receives.
                    Singleton<WindowManager>.Ins.Open<DungeonPageWindow>(UIRootType.UI, SHOP, closeAC: closeAC);
                    break;
                // 协神之山
                case CARD_MOUNTAIN:
                    // CARD_MOUNTAIN (79) passes PET (18).
                    Singleton<WindowManager>.Ins.Open<DungeonPageWindow>(UIRootType.UI, PET, closeAC: closeAC);
                    break;
                // 宠物之山
                case PET_MOUNTAIN:
                    // PET_MOUNTAIN (100) passes EQUIP_ILLUSTRATION (20).
                    Singleton<WindowManager>.Ins.Open<DungeonPageWindow>(UIRootType.UI, EQUIP_ILLUSTRATION, closeAC: closeAC);
                    break;
                // 角色之山
                case SILVER_MOUNTAIN:
                    // SILVER_MOUNTAIN (40) passes ACTOR (10).
                    Singleton<WindowManager>.Ins.Open<DungeonPageWindow>(UIRootType.UI, ACTOR, closeAC: closeAC);
                    break;
                // 协战御神
                case DIAMOND_MOUNTAIN:
                    // DIAMOND_MOUNTAIN (57) passes GROW_UP (11).
                    Singleton<WindowManager>.Ins.Open<DungeonPageWindow>(UIRootType.UI, GROW_UP, closeAC: closeAC);
                    break;
                // 末影洞
                case SPELL_MOUNTAIN:
                    // SPELL_MOUNTAIN (41) passes DUNGEON (12).
                    Singleton<WindowManager>.Ins.Open<DungeonPageWindow>(UIRootType.UI, DUNGEON, closeAC: closeAC);
                    break;
                // 妙灵之山
                case NECKLACE_MOUNTAIN:
                    // NECKLACE_MOUNTAIN (58) passes TALENT (16).
                    Singleton<WindowManager>.Ins.Open<DungeonPageWindow>(UIRootType.UI, TALENT, closeAC: closeAC);
                    break;
                // 五行
                case WUXING_MOUNTAIN:
                    Singleton<WindowManager>.Ins.Open<DungeonWuxingWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                // 问道
                case CLIMB_MOUNTAIN:
                    // CLIMB_MOUNTAIN forwards data to DungeonClimbSelectWindow, unlike the
                    // fixed-value mountain cases above.
                    Singleton<WindowManager>.Ins.Open<DungeonClimbSelectWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case RING_MOUNTAIN:
                    // The dungeon info is fetched from DungeonData with the key SKILL (17) and
                    // passed as data to DungeonRingWindow.
                    RingDungeonInfo winInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<RingDungeonInfo>(SKILL);
                    Singleton<WindowManager>.Ins.Open<DungeonRingWindow>(UIRootType.UI, winInfo, closeAC: closeAC);
                    break;
                case GOD_PROTECT_MOUNTAIN:
                    // The key here is ACTOR_ILLUSTRATION (21), and the result goes to the same
                    // DungeonRingWindow used by RING_MOUNTAIN.
                    GodProtectDungeonInfo gpInfo = ManagedSingleton<DungeonData>.Ins.GetDungeonInfo<GodProtectDungeonInfo>(ACTOR_ILLUSTRATION);
                    Singleton<WindowManager>.Ins.Open<DungeonRingWindow>(UIRootType.UI, gpInfo, closeAC: closeAC);
                    break;
                case FUNCTION_PREVIEW:
                    // FUNCTION_PREVIEW opens FunctionPreviewWindow without forwarding data or the
                    // close callback.
                    Singleton<WindowManager>.Ins.Open<FunctionPreviewWindow>(UIRootType.UI);
                    break;
                case MAIL:
                    // MAIL opens MailWindow without data. MAIL_MAILBOX and MAIL_NOTICE have no
                    // case.
                    Singleton<WindowManager>.Ins.Open<MailWindow>(UIRootType.UI);
                    break;
                case ASSISTACTOR:
                    // ASSISTACTOR is the only case in Open that uses the NoticeUI layer.
                    Singleton<WindowManager>.Ins.Open<AssistActorPopWindow>(UIRootType.NoticeUI, data, closeAC: closeAC);
                    break;
                case LOWONHOOK:
                    // LOWONHOOK opens no window through WindowManager, so the caller's data and
                    // close callback go unused.
                    ManagedSingleton<LowOnHookModule>.Ins.OpenLowOnHook();
                    break;
                case TEAM:
                    Singleton<WindowManager>.Ins.Open<TeamStageWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case HUI_LU:
                    Singleton<WindowManager>.Ins.Open<HuiLuMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case STRONGHOLD:
                    Singleton<WindowManager>.Ins.Open<StrongholdMainWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case DAILYRECHARGE:
                    // DAILYRECHARGE opens DailyRechargeWindow on the PopUI layer.
                    Singleton<WindowManager>.Ins.Open<DailyRechargeWindow>(UIRootType.PopUI, data, closeAC: closeAC);
                    break;
                case FastKillPrivilege:
                    // FastKillPrivilege opens its pop window on the PopUI layer.
                    Singleton<WindowManager>.Ins.Open<FastkillPrivelegePopWindow>(UIRootType.PopUI, data, closeAC: closeAC);
                    break;
                case QUENCHED_BODY:
                    Singleton<WindowManager>.Ins.Open<QuenchedBodyWindow>(UIRootType.UI, data, closeAC: closeAC);
                    break;
                case GODSFIGHT:
                    // GODSFIGHT opens its window with only the layer argument.
                    Singleton<WindowManager>.Ins.Open<GodsFightEnteranceWindow>(UIRootType.UI);
                    break;
                case FREE_ENTRANCE:
                    Singleton<WindowManager>.Ins.Open<FreeEntranceMainWindow>(UIRootType.UI);
                    break;
                case BATTLEFIELD:
                    // BATTLEFIELD and EVENT_HALL both open EventHallWindow, so either id shows the
                    // same window.
                    Singleton<WindowManager>.Ins.Open<EventHallWindow>(UIRootType.UI);
                    break;
                case EVENT_HALL:
                    Singleton<WindowManager>.Ins.Open<EventHallWindow>(UIRootType.UI);
                    break;
                case SLOT_MACHINE:
                    // SLOT_MACHINE opens SlotMachineWindow without data.
                    Singleton<WindowManager>.Ins.Open<SlotMachineWindow>(UIRootType.UI);
                    break;
                case HIGHARENA:
                    Singleton<WindowManager>.Ins.Open<HighArenaEntranceWindow>(UIRootType.UI);
                    break;
                //找不到系统时
                default:
                    // Any id that passes the gate but matches no case ends here. Examples are
                    // TITLE (131), SHOP_DAILY (84) and NP_OPEN (9999): the generic tip is shown
                    // and Open returns false.
                    TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("功能暂未开放"));
                    return false;
                // These three ids open nothing. After passing the gate they return true, so a
                // caller cannot tell them apart from a real open.
                case GIFT:
                case PASS:
                case ONLINEGIFT:
                    return true;
            }
            // Reached after every case that breaks, including the arena and season-pass branches
            // that may not have opened a window.
            return true;
        }

        /// <summary>
        /// 关闭系统界面
        /// </summary>
        public static void Close(int id)
        {
            // Close skips the opener check. It handles only the ids listed below and does nothing
            // for any other id, including SHOP_CURRENCY and SHOP_MONTHLY_CARD, even though Open
            // shows them in ShopMainWindow.
            switch (id)
            {
                // All three shop ids close the same ShopMainWindow, whichever tab it was opened
                // on.
                case SHOP:
                case SHOP_RECOMMEND:
                case SHOP_GIFT_PACK:
                    Singleton<WindowManager>.Ins.Close<ShopMainWindow>();
                    break;
                case DAILYCHECKIN:
                    // DAILYCHECKIN closes the DailyCheckInWindow that Open shows on the PopUI
                    // layer.
                    Singleton<WindowManager>.Ins.Close<DailyCheckInWindow>();
                    break;
                case DAILY_SEVEN:
                    // DAILY_SEVEN closes the SevenDayWindow that Open shows.
                    Singleton<WindowManager>.Ins.Close<SevenDayWindow>();
                    break;
                case ENTRANCE_GIFT:
                    // ENTRANCE_GIFT, and its alias SaleGift, close EntrancePackageWindow.
                    Singleton<WindowManager>.Ins.Close<EntrancePackageWindow>();
                    break;
            }
        }
    }
}
