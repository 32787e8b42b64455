/*
 * Gathers the game's shared enums, event payload structs and string constants in the global,
 * GameCore and Game namespaces, with no logic of its own. Where an enum member has an explicit
 * number, that number fixes its value whatever the order; unnumbered members take their position,
 * so inserting one in the middle shifts every later value. The structs are plain field bags used
 * as event messages, and the static class and struct at the end hold request paths and red-point
 * key strings.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GameCore;

public enum RodSkinType{
    skin=0,
    glove=1,
}

public enum AppearanceOpenType{
    HomePanel=0,
    FishingRodPanel=1
}

// 事件 - 需要打破UI阻塞
public enum EEventBreakBlockInputOepration{
    Block,
    Unblock,
    StrongUnblock
}

namespace GameCore
{
    /// <summary>
    /// Uses byte as its underlying type, so its values 0 to 2 fit in a single byte when cast.
    /// </summary>
    public enum ELeaderboardState : byte
    {
        Success = 0,
        /// <summary>
        /// 结果不存在
        /// </summary>
        Failed = 1,
        /// <summary>
        /// 正在获取
        /// </summary>
        Delay = 2,
    }

    /// <summary>
    /// INVALID is 0, so a default-initialised ScreenType reads as INVALID until it is set.
    /// </summary>
    public enum ScreenType
    {
        INVALID = 0,
        LANDSCAPE = 1,
        PORTRAIT = 2,
    }

    /// <summary>
    /// None is 0, so a default ShopBuyType means no purchase kind has been chosen.
    /// </summary>
    public enum ShopBuyType
    {
        None = 0,
        ShopToken = 1,
        ShopPackDailyBuy = 2,
        EventPack = 3,
        TriggerPack = 4,
        ShopPack = 5,
    }

    public enum TextType
    {
        Text = 0,
        TextMeshPro = 1,
        TextMeshPro_UGUI = 2,
    }
}

/// <summary>
/// Unnumbered, so None through OverCheck run 0 to 4 and a default field starts at None.
/// </summary>
public enum BroadEffectState
{
    None, // 非正式状态
    Check, // 检查状态
    Playing, // 播特效状态
    AllOver, // 已经全部播完的状态
    OverCheck, // 检查是否有特殊事件特殊处理 不关心
}

/// <summary>
/// Corrupt is 0, so a default-initialised value reads as Corrupt.
/// </summary>
public enum SpKillType
{
    Corrupt, //腐蚀
    ElectricShock, //电击
}

/// <summary>
/// None is 0, while SmallGame and EventSmallGame are pinned at 3 and 5; 1, 2 and 4 have no name,
/// but an int cast can still produce them.
/// </summary>
public enum StageType{
    None,
    SmallGame=3,
    EventSmallGame=5,
}

/// <summary>
/// Pairs a stage kind with an id and a reward-settlement flag, all read-write properties the
/// implementer must supply.
/// </summary>
public interface IStageData{
    StageType Type{get;set;}
    int Id { get; set;}

    bool IsRewardSettlement{get;set;}
}

namespace Game
{
    /// <summary>
    /// Describes an event by a SoundType, a sound name string and a float time, all settable.
    /// </summary>
    public interface IEventData
    {
        SoundType audioType { get; set; }
        string audioNameStr{get;set;}
        float time{get;set;}
    }
}

public enum MaskType
{
    None,
    Transparent,
    Black
}

public enum BlockState
{
    Hanging, //吊着
    Free, //从天而降
    Resting, //落地
    Locked, //被锁住
}

/// <summary>
/// Idle is 0, so a fresh state field starts idle; the enum lists the fishing phases but enforces no
/// transition order between them.
/// </summary>
public enum ERightState
{
    Idle,
    Throwing,                          //抛竿过程
    Waiting,                           //等待上鱼状态
    Piercing,                          //上鱼挑刺
    Drawing,                           //等待拉扯后的下一次操作
    Pulling,                           //拉扯鱼
    Preparing,                         //准备阶段【钓获前，从动画到进入棍子为止的阶段】
    Noviceguide,                       //新手引导
    MaxCombo,                          //MaXComob状态
    Shock,                             //鱼跳出来的状态
}

public enum HollowedType
{
    Rect,
    Circle,
}

/// <summary>
/// 弹窗类型
/// </summary>
public enum TextBoxType:int
{
    None,
    All,
    Head,
    NoHead,
    NoArrow,
    Popup,
}

/// <summary>
/// No member is numbered, so each value is its position; adding a member anywhere but the end
/// changes the value of every later member, which matters wherever these are kept as ints.
/// </summary>
public enum GroupName
{
    Fish_01, //图片组 - 鱼
    Fish_02, //图片组 - 鱼
    Build, //大厅 - 建筑
    Map, //大厅 - 海图入口
    MapSwitch, //海图 - 海图入口
    BuildHold, //建造 - 建筑
    Fixguidance, //建造 - 修复引导
    Rod_01, //钓鱼竿 - 鱼竿
    Rod_02, //钓鱼竿 - 钓竿
    Fish_03, //图片组 - 鱼
    Wheel, //轮盘 - 轮盘
    Bomb_01, //手雷 - 手雷
    Fixguidance_01, //建造 - 修复引导
    Build_02, //建造 - 大厅引导
    Fish_04, //建造 - 鱼
    AutoFish, //钓鱼 - 自动钓鱼
    Rod_03, //钓鱼竿 - 钓竿
    Rod_04, //钓鱼竿 - 钓竿
    PlayerInformation, //玩家信息
    Social, //社交
    StabFish, //钓鱼界面 - 戳人引导
    BoxOpen, //宝箱开启页
    BuyPack01, //购买页
    Fixguidance_02, //购买页
    Chanllenge, //挑战界面
    Tension01,//钓鱼DIY引导
    Tension02,//钓鱼DIY引导
    BeachTreasure,//海滩寻宝
    GoBuilding,
    FishSkill01,
    FishSkill02,
    EventWashing01,
    EventWashing02,
    EventWashing03,
    EventWashing04,
    EventWashing05,
    EventWashing06,
    EventWashing07,
    EventWashing08,
    EventWashing09,
    EventWashing10,
    EventWashing11,

    /// <summary>
    /// The washing-car groups run 01 to 10 here and continue as a separate 02xx series below; all
    /// are plain unnumbered members.
    /// </summary>
    EventWashingCar01,
    EventWashingCar02,
    EventWashingCar03,
    EventWashingCar04,
    EventWashingCar05,
    EventWashingCar06,
    EventWashingCar07,
    EventWashingCar08,
    EventWashingCar09,
    EventWashingCar10,

    EventWashingCar0201,
    EventWashingCar0202,
    EventWashingCar0203,
    EventWashingCar0204,
    EventWashingCar0205,
    EventWashingCar0206,
    EventWashingCar0207,
    EventWashingCar0208,
    EventWashingCar0209,
    EventWashingCar0210,

    Shooting, //射击引导界面
    EventPotion01,
    EventPotion02,
    //渔场引导
    AquariumGuidance01,
    AquariumGuidance02,
    Raid,
    Raid02,
    FishEscape,
    GoBuilding02,
    FishSkill03,
    Drilling, //钻井

    Partner01, //多人赛 - 接力王
    Pinball01, //多人赛 - 弹珠Boss
}

/// <summary>
/// Also unnumbered, and None sits at position 9, not 0, so a default-initialised field reads as
/// Next rather than None.
/// </summary>
public enum GuideTriggerConditions
{
    Next,//前置引导完成
    OpenSystem_Shop, //打开系统-打开商店
    First_login,//首次登录
    UnlockSystem_Album,//解锁系统-领地模式
    Level_2,//角色等级达到2级
    Group_Finish,// 引导组完成
    GetDiffFishCount,// 获取不同鱼的数量
    FirstClickMap_AtMap2,// 第一次点击海图，并且在海图2
    AccountLevel,// 账户ID到达多少级
    None,// 引导已完成
    FishMasteryLevel,// 鱼种类掌握到达多少级
    UnlockSystem, //解锁系统
    GetFishCount, //获取鱼数
    MaxMultiplierCount,//最大连击数
    GetSecondRod,//获得第二杆
    RodEnhanceAvailable,// 第二杆可以强化
    BuyPack,//购买礼包
    RodUpgradeAvailable,//第二根钓竿可以升级
    BoxOpenCondition,//宝箱开启页引导
    HighTension,//演示高拉扯状态
    LowTension,//演示低拉扯状态
    UnlockEvent, //解锁活动
    GoBuilding,
    FishItemID,//钓到鱼的id为
    EventWashingStep, //活动引导走到洗车第几步
    GoBuilding02
}

public enum CompleteType
{
    None,
    ClickSpace,
    ClickButton,
    PanelOpen,
    Down,
}

public enum EBuildingType
{
    UpgradeBuilding,
    Pause,
    Continue,
    Next,
    OpenFix,
    Sysytem,
}

/// <summary>
/// Starts at 1, so the default value 0 matches no named member.
/// </summary>
public enum EEventCanRewardType
{
    Green = 1,
    Blue = 2,
    Purple = 3,
    Red = 4,
    Supply = 5,
    Item = 6,
}

/// <summary>
/// Each member is a distinct power of two, so several states combine with | into one value and are
/// tested with a bitwise &amp; or HasFlag; for example 2 | 8 = 10 holds the second and fourth
/// flags. No member is 0, so 0 means no bit set.
/// </summary>
[Flags]
public enum EFootPrint
{
    HasCommunityGuidancePanelBeenOpened = 1,
    IsFaceBookRewardClaimed = 2,
    IsInstagramRewardClaimed = 4,
    IsDiscordRewardClaimed = 8,
    IsTiktokRewardClaimed = 16,
    IsYouTubeRewardClaimed = 32,
}

public enum EHandState
{
    None,
    Idle,
    Hold,
    Fishing,
    Catch,
    Release,
    End,
}

public enum EInfiniteBuildingState
{
    Default,
    Init,
    InitLoop,
    PlayerCtrl,
    BlockFall,
    Success,
    Failure,
}

public enum EPanel
{
    Main,
    Build,
    Info,
    Match,
    MatchPopup,
}

public enum FingerType
{
    None,
    Hold,
    Slid,
    Left,
    UnView,
}

public enum FishingChangeState
{
    StartFishing,
    FishingSuccess,
    FishingFail,
}

/// <summary>
/// fishing_state of the catch log: whether the fish was landed.
/// </summary>
public enum FishingResultType
{
    Success = 1,
    Fail = 2,
}

/// <summary>
/// Item ids the logs name; the onigiri is the energy item.
/// </summary>
public enum ItemIDEnum
{
    Onigiri = 1001,
}

/// <summary>
/// Numbers do not follow the name suffixes: Fail1 is 4, Fail2 is 3, Fail3 is 2 and Fail4 is 5, so
/// an int cast gives those values. Nothing is 0, so a default value matches no member.
/// </summary>
public enum FishingResult
{
    Success = 1,
    Fail1 = 4,
    Fail2 = 3,
    Fail3 = 2,
    Fail4 = 5,
}

public enum FishingStateName
{
    Idle,
    Move,
    Jump,
    UIEating,
    SpEating,
    MaxCombo,
    Escape,
}

/// <summary>
/// Byte-backed, and Normal is declared equal to Bomb, so both are 0, compare equal, and ToString on
/// 0 may print either name.
/// </summary>
public enum ReportDataType : byte
{
    Bomb,
    Heist,
    Picture,
    Energy,
    Club,
    Aquarium,
    Hunter,
    Normal = Bomb,
}

public enum SoundMainType
{
    None,
    BGM,
    Fishing,
    UI,
    Voice,
    UILoop,
}

/// <summary>
/// Its first three names match SoundMainType's but sit at 0 to 2 rather than 1 to 3, so the two
/// enums share names, not numbers.
/// </summary>
public enum SoundType
{
    BGM,
    Fishing,
    UI,
    audio_ui_btn_back,
    audio_ui_btn_cast,
    ThrowingAudio,
    ReelingAudio,
    ReelingAudioReeling,
    LineAudioReeling,
    ComboOutAudio,
    ComboLoopAudio,
    ComboIntoAudio,
    HPEvent,
    audio_fishing_throwing_baitintowater,
    audio_fishing_waiting_fishgathering,
    audio_fishing_waiting,
    PullingAudio,
    audio_fishing_drawing_ready,
    audio_fishing_welldone,
    audio_fishing_switchrod,
    audio_ui_targetcollect_collecting,
    audio_ui_targetcollect_fly,
    audio_fishing_linebreak,
    audio_ui_fishingmap,
    audio_ui_fishingmap_btn_levelup,
    audio_ui_fishingmap_fishpointfly,
    audio_ui_fishingmap_btn_detail,
    audio_fishing_pulling_fishflapping,
    audio_fishing_bottle_open,
    audio_fishing_dash,
    audio_fishing_fail_forcetoobig,
    audio_fishing_fail_forcetoosmall,
    audio_fishing_piercing,
    audio_fishing_jumpout,
    audio_fishing_jumpinto,
    ComboSuccess,
    ComboSuccessWash,
}

/// <summary>
/// Each payload struct has public fields and no constructor logic, so any field not set keeps its
/// default of false, 0 or null.
/// </summary>
public struct AquariumEnterMapScene
{
    public bool isShowUI;
}

/// <summary>
/// The lists are reference fields, so copying the struct copies the references and both copies
/// share the same lists.
/// </summary>
public struct ChangeFishEvent
{
    public List<int> addFish;
    public List<int> removeFish;
}

public struct ChangeFishingBoxCountEvent
{
    public int ItemID;
    public int Count;
}

public struct ChangeSelectedFishingBoxEvent
{
    public int ItemID;
}

/// <summary>
/// Holds both an icon name and a Sprite; nothing here checks that they agree or that either is set.
/// </summary>
public struct CollectionItemFly
{
    public int itemID;
    public string iconName;
    public Sprite icon;
    public string numStr;
    public Vector2 scale;
    public float targetIconSize;
    public Vector3 sourcePos;
    public Vector3 destPos;
    public bool isPlayOpen;
    public bool isPlayClose;
    public bool isDestinationRewardStash;
}

public struct OpenFishingBoxEvent
{
    public int ItemID;
}

public struct RequestSvrTimeEvent
{
    public bool Status;
}

public struct SetBtnInteractableEvent
{
    public bool Activate;
}

/// <summary>
/// Records a conversion from a source item and count to a target item and count, tagged with an
/// event id and name.
/// </summary>
public struct TransitionData
{
    public int eventID;
    public string eventName;
    public int sourceItemID;
    public int sourceCount;
    public int targetItemID;
    public int targetCount;
}

/// <summary>
/// Relative request paths with no host part.
/// </summary>
public static class MailUrls
{
    public const string Fetch = "mail/fetch";
    public const string UpdateState = "mail/updateState";
    public const string Send = "mail/send";
}

/// <summary>
/// A struct used only as a holder for const key strings; several share dotted prefixes, such as
/// Home.BattlePass, Home.BattlePass.Task and Home.BattlePass.Reward.
/// </summary>
public struct RedPointName
{
    public const string Home_Rod = "Home.Rod";
    public const string Home_Task = "Home.Task";
    public const string Home_BattlePass = "Home.BattlePass";
    public const string Home_BattlePass_Task = "Home.BattlePass.Task";
    public const string Home_BattlePass_Reward = "Home.BattlePass.Reward";
    public const string Home_Turntable = "Home.Turntable";
    public const string Home_Showdown = "Home.Showdown";
    public const string RodUp = "RodUp";
    public const string RodLevelUp = "RodLevelUp";
    public const string RedPeak_Btn = "RedPeak.Btn";
    public const string Home_Gift2 = "Home.Gift2";
    public const string Home_Album = "Home.Album";
    public const string Home_Map = "Home.Map";
    public const string Home_Album_New = "Home.Album.New";
    public const string Home_Album_ID = "Home.Album.ID";
    public const string Home_Album_Exchange = "Home.Album.Exchange";
    public const string Home_Build = "Home.Build";
    public const string Home_Skyscraper = "Home.Skyscraper";
    public const string Home_Shop_Item = "Home.Shop.Item";
    public const string Home_Welfare_FishCard = "Home.Welfare.FishCard";
    public const string Home_Welfare_DailyPack = "Home.Welfare.DailyPack";
    public const string Home_Welfare_ChainPack = "Home.Welfare.ChainPack";
    public const string Home_Welfare_MonthCard = "Home.Welfare.MonthCard";
    public const string ApplyList = "ApplyList";
    public const string Home_Club = "Home.Social.Club";
    public const string HomeShopItemShop = "Home.Shop.ItemShop";
    public const string HomeShopDiamondShop = "Home.Shop.DiamondShop";
    public const string Unread_Mail = "menu.unread_mail";
    public const string AIHelp_Msg = "menu.setting.aihelp_msg";
    public const string Setting = "menu.setting";
    public const string Announcement = "menu.ann";
    public const string Home_Washing = "Home.Washing";
    public const string Home_Invite = "Home.Social.Friend.Invite";
    public const string Home_Friend_Add = "Home.Social.Friend.Add";
    public const string Home_Potion = "Home.Potion";
    public const string Home_Pinball = "Home.Pinball";
}
