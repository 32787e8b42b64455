/*
 * Holds folder prefixes under which UI images are loaded, one per screen or shared asset group.
 * Callers append a file name to a prefix: AtLoadItem + "sword" gives "AtLoad/Items/sword". Every
 * value ends in "/" for that reason. They are static readonly rather than const, so callers read
 * the value at run time instead of copying it into their own code. A changed path here therefore
 * reaches every user of the field. Values are used exactly as written, including the lower-case l
 * in "Atload" on three entries.
 */
namespace HotUpdate.Play
{
    public static class UIAssetDefine
    {
        /// <summary>
        /// Shared images used across several screens live here rather than under a screen's own
        /// folder.
        /// </summary>
        public static readonly string AtLoadCommon = "AtLoad/Common/";      //万用图片（跨界面使用）
        public static readonly string AtLoadBigBg = "AtLoad/BigBg/";        //界面背景
        public static readonly string AtLoadItem = "AtLoad/Items/";         //物品图片（跨界面使用）
        public static readonly string AtLoadBigImg = "AtLoad/Loading/";     //带有进度条或者特殊的场景图片
        /// <summary>
        /// This folder sits inside the AtLoadItem folder, so AtLoadItem + "head/" gives the same
        /// path.
        /// </summary>
        public static readonly string AtLoadHead = "AtLoad/Items/head/";    //头像（跨界面使用）
        /// <summary>
        /// This folder and the bubble folder below both sit inside the AtLoadChat folder.
        /// </summary>
        public static readonly string AtLoadPhotoFrame = "AtLoad/Chat/photo/";//聊天界面（头像和头像框）
        public static readonly string AtLoadMonaterHead = "AtLoad/MonsterHead/";//怪物头像
        public static readonly string AtLoadSkill = "AtLoad/Skills/";           //技能图片
        public static readonly string AtLoadTrainIcon = "AtLoad/TrainIcon/";    //训练营
        public static readonly string AtLoadDungeon = "AtLoad/Dungeon/";        //副本界面背景图片
        public static readonly string AtLoadActor = "AtLoad/Actor/";            //角色图片
        public static readonly string AtLoadShareIcon = "AtLoad/ShareIcon/";    //分享图片
        public static readonly string AtLoadShareIconBg = "AtLoad/ShareIconBg/";//分享品质背景图
        public static readonly string AtLoadCallShowIcon = "AtLoad/CallShowIcon/";//召唤队长图片
        public static readonly string AtLoadCallShareIcon = "AtLoad/CallShareIcon/";//召唤队长分享图片
        public static readonly string AtLoadShareQualityBg = "AtLoad/ShareQualityBg/";//分享品质底图
        public static readonly string AtLoadAvatar = "AtLoad/Avatar/";          //招募头像图片
        public static readonly string AtLoadAvatarBack = "AtLoad/AvatarBack/";  //招募头像边框
        public static readonly string AtLoadMainIcon = "AtLoad/MainIcon/";      //主界面图标路径
        public static readonly string AtLoadCall = "AtLoad/Call/";              //召唤界面图片路径
        public static readonly string AtLoadBoss = "AtLoad/Boss/";              //世界boss界面图片路径 
        public static readonly string AtLoadHire = "AtLoad/Hire/";              //雇佣界面图片路径
        public static readonly string AtLoadLowOnHook = "AtLoad/LowOnHook/";    //低挂
        public static readonly string AtLoadRune = "AtLoad/Rune/";              //符文
        public static readonly string AtLoadRank = "AtLoad/Ranking/";           //排行背景
        /// <summary>
        /// Written with "Atload", unlike most entries; the same spelling appears for Guild and
        /// Shop.
        /// </summary>
        public static readonly string AtLoadOffLine = "Atload/OffLineReward/";  //离线收益
        public static readonly string AtLoadSeasonPermit = "AtLoad/SeasonPermit/";//赛季通行证
        public static readonly string AtLoadGuild = "Atload/Guild/";            //公会
        public static readonly string AtLoadCard = "AtLoad/Card/";              //卡牌
        public static readonly string AtLoadGodProtect = "AtLoad/GodProtect/";  //神佑
        public static readonly string AtLoadShop = "Atload/Shop/";              //商店
        public static readonly string AtLoadChargeFirst = "AtLoad/ChargeFirst/";//首充
        public static readonly string AtLoadGuide = "AtLoad/Guide/";            //指引
        public static readonly string AtLoadPet = "AtLoad/Pet/";                //伙伴
        public static readonly string AtLoadAwaken = "AtLoad/Awaken/";          //觉醒
        /// <summary>
        /// A subfolder of AtLoadAwaken, so moving that folder moves this one too.
        /// </summary>
        public static readonly string AtLoadAwakenBead = "AtLoad/Awaken/Bead/"; //觉醒
        public static readonly string AtLoadNewSuitCeremony = "AtLoad/NewSuitCeremony/"; //新时装典礼
        public static readonly string AtLoadContinuousCharging = "AtLoad/ContinuousCharging/"; //连充
        public static readonly string AtLoadArena = "AtLoad/Arena/"; //竞技场
        public static readonly string AtLoadMysteriousShop = "AtLoad/MysteriousShop/";//神秘商店
        public static readonly string AtLoadChat = "AtLoad/Chat/";//聊天
        public static readonly string AtLoadMeditation = "AtLoad/Meditation/";//冥想
        public static readonly string AtLoadGuardian = "AtLoad/Guardian/";//守护
        public static readonly string AtLoadTips = "AtLoad/ContrastTips/";//对比Tips
        /// <summary>
        /// The folder name is "functionForecast", which differs from the field name, so a search
        /// for the field name will not find the folder.
        /// </summary>
        public static readonly string AtLoadFunctionPreview = "AtLoad/functionForecast/";//功能预告
        public static readonly string AtLoadBubble = "AtLoad/Chat/bubble/";//气泡
        public static readonly string AtLoadFreeGift = "AtLoad/FreeGift/";
        public static readonly string AtLoadConquer = "AtLoad/Conquer/";           //征服异界通用
        public static readonly string AtLoadAccumulativeRebate = "AtLoad/AccumulativeRebate/"; //累计返利主界面图片
        public static readonly string AtLoadEncounter = "AtLoad/Encounter/";
        public static readonly string AtLoadLuckDraw = "AtLoad/LuckDraw/";//幸运转转转 
        public static readonly string AtLoadSlotMachine = "AtLoad/SlotMachine/";      //illusion幻影秘宝
        /// <summary>
        /// The folder is "ExchangeShop", not the field's suffix, so search by the string when
        /// matching assets.
        /// </summary>
        public static readonly string AtLoadExchange = "AtLoad/ExchangeShop/";
        public static readonly string AtLoadMagicWeapon = "AtLoad/MagicWeapon/";            //神兵
        public static readonly string AtLoadTopRank = "AtLoad/TopRank/";              //通天塔
        public static readonly string AtLoadAwakenEquip = "AtLoad/AwakenEquip/";            //觉醒装备
        public static readonly string AtLoadMeridian = "AtLoad/Meridian/";                //经脉
        /// <summary>
        /// A separate folder from AtLoadBigBg ("AtLoad/BigBg/"), so images in one are not found
        /// through the other.
        /// </summary>
        public static readonly string AtLoadUIBigBg = "AtLoad/UIBigBg/";
        public static readonly string AtLoadSavageLand = "AtLoad/SavageLand/";           //沧龙海异
        public static readonly string AtLoadFestiveTask = "AtLoad/FestiveTask/";            //节日任务
        public static readonly string AtLoadFestiveSign = "AtLoad/FestiveSign/";            //节日签到
        public static readonly string AtLoadTitle = "AtLoad/Title/";
        public static readonly string AtLoadBannk = "AtLoad/Bannk/";                        //银行
        public static readonly string AtLoadRoleBase = "AtLoad/RoleBase/";                        //角色基类
        public static readonly string AtLoadAssist = "AtLoad/Assist/";                        //协助
        public static readonly string AtLoadTeam = "AtLoad/Team/";                        //Team
        public static readonly string AtLoadGodsFight = "AtLoad/GodsFight/";
        public static readonly string AtLoadDailyRecharge = "AtLoad/DailyRecharge/";
        public static readonly string AtLoadStronghold = "AtLoad/Stronghold/";                        //沙奖活动
        public static readonly string AtLoadQuenchedBody = "AtLoad/QuenchedBody/";                        //淬体锻骨
        /// <summary>
        /// New groups follow the same form: a public static readonly string ending in "/".
        /// </summary>
        public static readonly string AtLoadHighArena = "AtLoad/HighArena/";                        //极速竞技场

    }
}
