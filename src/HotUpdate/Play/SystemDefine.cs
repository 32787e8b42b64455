/*
 * Maps each feature to its SystemId value. Every member is a const copied from SystemId, so the
 * values work as case labels and are compiled into whatever code reads them; a SystemId change
 * takes effect there only after that code is rebuilt. The constant names and the SystemId names
 * often differ, so find a feature by its SystemId value rather than by the constant's name.
 */
namespace HotUpdate.Play
{
    /// <summary>
    /// 系统开放（SystemOpener）用的功能 id，取自 SystemId：Opener_ 开头的按功能开放时初始化对应模块
    /// </summary>
    public static class SystemDefine
    {
        /// <summary>
        /// 公会
        /// </summary>
        public const int Opener_Faction = SystemId.GUILD;
        /// <summary>
        /// 稳健签到
        /// </summary>
        public const int Opener_Assist = SystemId.ASSIST;
        public const int Opener_BanItemRecycle = SystemId.Bannk;
        /// <summary>
        /// 签到
        /// </summary>
        public const int Opener_Sign = SystemId.DAILYCHECKIN;
        /// <summary>
        /// GodProtect, Hire and Friend have no summary; each is the SystemId member of the matching
        /// name.
        /// </summary>
        public const int Opener_GodProtect = SystemId.GOD_PROTECT;
        public const int Opener_Hire = SystemId.HIRE;
        public const int Opener_Friend = SystemId.FRIEND;
        /// <summary>
        /// 打坐
        /// </summary>
        public const int Opener_Cultivate = SystemId.MEDITATION;
        public const int Opener_SevenDay = SystemId.DAILY_SEVEN;
        public const int Opener_GoddessBless = SystemId.GODDESS_BLESS;
        /// <summary>
        /// 免费礼包（FreeGiftModule 的系统 id）
        /// </summary>
        public const int Opener_Mail = SystemId.GIFT;
        public const int Opener_FirstCharge = SystemId.CHARGE_FIRST;
        public const int Opener_FestivalTask = SystemId.FESTIVE_TASK;
        public const int Opener_FestivalSignIn = SystemId.FESTIVE_SIGN;
        public const int Opener_LowOnHook = SystemId.LOWONHOOK;
        public const int Opener_Rank = SystemId.RANKING;
        /// <summary>
        /// 赛季通行证
        /// </summary>
        public const int Opener_Ride = SystemId.SEASON_PASS;
        /// <summary>
        /// Three pass-related constants point at three different ids: Opener_Ride at SEASON_PASS,
        /// this one at PASS, and Opener_Pass at PASS_PRIZE.
        /// </summary>
        public const int Opener_Permit = SystemId.PASS;
        public const int Opener_Treasure = SystemId.TREASURE;
        /// <summary>
        /// 历练
        /// </summary>
        public const int Opener_Cultivation = SystemId.CULTIVATE;
        /// <summary>
        /// One constant per summon kind; Opener_CallSpell maps to CALL_RUNE.
        /// </summary>
        public const int Opener_CallActor = SystemId.CALL_ACTOR;
        public const int Opener_CallEquip = SystemId.CALL_EQUIP;
        public const int Opener_CallPet = SystemId.CALL_PET;
        public const int Opener_CallSpell = SystemId.CALL_RUNE;
        public const int Opener_CallCard = SystemId.CALL_CARD;
        /// <summary>
        /// 修炼
        /// </summary>
        public const int Opener_Trial = SystemId.TRAIN;
        public const int Opener_Heavenly = SystemId.HEAVEN;
        /// <summary>
        /// The month card maps to the shop's SHOP_MONTHLY_CARD id.
        /// </summary>
        public const int Opener_MonthCard = SystemId.SHOP_MONTHLY_CARD;
        public const int Opener_ContinuteCharge = SystemId.CONTINUTECHARGE;
        public const int Opener_TopRank = SystemId.TOP_RANK;
        public const int Opener_Exchange = SystemId.EXCHANGE_SHOP;
        public const int Opener_Entrance = SystemId.ENTRANCE_ACTIVITY;
        /// <summary>
        /// 许愿福袋
        /// </summary>
        public const int Opener_TurnLot = SystemId.LOTTERY;
        /// <summary>
        /// Opener_ChargeGift maps to ENTRANCE_GIFT, and Opener_Entrance above to ENTRANCE_ACTIVITY.
        /// </summary>
        public const int Opener_ChargeGift = SystemId.ENTRANCE_GIFT;
        public const int Opener_Conquer = SystemId.CONQUER;
        public const int Opener_Card = SystemId.CARD;
        /// <summary>
        /// 每日献礼
        /// </summary>
        public const int Opener_DailyGift = SystemId.ONLINEGIFT;
        /// <summary>
        /// PASS_PRIZE, distinct from the PASS id that Opener_Permit holds.
        /// </summary>
        public const int Opener_Pass = SystemId.PASS_PRIZE;
        public const int Opener_Encounter = SystemId.ENCOUNTER;
        public const int Opener_Accumulated = SystemId.ACCUMULATEDCHARGE;
        /// <summary>
        /// 免广告
        /// </summary>
        public const int Opener_Update = SystemId.AVOID_ADVERT;
        public const int Opener_WeaponSpirit = SystemId.WEAPON_SPIRIT;
        public const int Opener_TargetSuit = SystemId.Creat_Targe;
        public const int Opener_Meridian = SystemId.MERIDIAN;
        public const int Opener_Team = SystemId.TEAM;
        public const int Opener_DailyCharge = SystemId.DAILYRECHARGE;
        /// <summary>
        /// 淬体
        /// </summary>
        public const int Opener_Forge = SystemId.QUENCHED_BODY;
        /// <summary>
        /// FREE_ENTRANCE, a different id from GIFT, which Opener_Mail holds.
        /// </summary>
        public const int Opener_FreeGift = SystemId.FREE_ENTRANCE;
        public const int Opener_EventHall = SystemId.EVENT_HALL;
        public const int Opener_SlotMachin = SystemId.SLOT_MACHINE;
        public const int Opener_ChargeRebate = SystemId.SINGLE_CHARGE_REBATE;
        /// <summary>
        /// 自动战斗
        /// </summary>
        public const int Opener_AutoFight = SystemId.AUTO_FIGHT;
        /// <summary>
        /// 切换出战角色
        /// </summary>
        public const int Opener_SwitchActor = SystemId.SWITCH_FIGHT_RACE;
        /// <summary>
        /// 公会试炼
        /// </summary>
        public const int GuildTrainRoom = SystemId.GUILD_PRACTICE;
        /// <summary>
        /// Awaken, like GuildTrainRoom above, has no Opener_ prefix but is a SystemId value like
        /// the rest.
        /// </summary>
        public const int Awaken = SystemId.AWAKEN;
    }
}
