/*
 * Holds one record of general game settings, filled by Read from a ByteBuf. Read takes every
 * property in declaration order, one call per field, and returns id. The stream must carry the
 * values in exactly this order, since each call continues where the previous one stopped and one
 * misplaced field shifts every field after it.
 */
namespace HotUpdate.Play
{
public class SundryDB:IDB
{
  
    public int id { get; set; }
    /// <summary>
    /// 道具解锁物品格子ID（包扣背包、钱庄）
    /// </summary>
    public int inventoryOrStashUnlockItemID { get; set; }

    /// <summary>
    /// 道具解锁快捷ID
    /// </summary>
    public int inventoryOrStashUnlockQuickId { get; set; }
    /// <summary>
    /// A single int here, unlike talentResetCost and RENAME_COST_item, which arrive as text.
    /// </summary>
    public int heroSpellResetCost { get; set; }
    public int heroSkillCount { get; set; }
    public int friendsMaxSize { get; set; }
    public int blacklistMaxSize { get; set; }
    public int zoneGuildListMinLevel { get; set; }
    public int chatGroupCapacity { get; set; }
    public int chatGroupMaxCount { get; set; }
    /// <summary>
    /// 玩家属性克制百分比
    /// </summary>
    public int wuxingRestrainDamagePer { get; set; }
    /// <summary>
    /// 怪物属性克制百分比
    /// </summary>
    public int wuxingBeRestrainedDamagePer { get; set; }
    /// <summary>
    /// 开服签到奖励增加道具时间限制
    ///配置表格式【指定日期=7】【活动开始时间=1534953600】【活动结束时间=1538553600】，不填表示长期按新增代码处理
    /// </summary>
    public int growthTargetOpenDay { get; set; }
    /// <summary>
    /// 夜晚时间
    ///刷新任务魔神挑战等等配置多个时段格式=====分隔12：00==== 16：30
    /// </summary>
    public string nightTime { get; set; }
    /// <summary>
    /// Kept as the raw string from the stream; no parsing happens in this class.
    /// </summary>
    public string talentResetCost { get; set; }
    public int actorChangeCD { get; set; }
    public string RENAME_COST_item { get; set; }
    public int MAIN_DUNGEON_PRIZE_gold_bound { get; set; }
    public int RankDailyRewardMaxShowCount { get; set; }
    public int RankRefreshInterval { get; set; }
    /// <summary>
    /// 聊天频道限制等级
    /// </summary>
    public int chatLevel { get; set; }
    /// <summary>
    /// 聊天频道限制登录天数
    /// </summary>
    public int chatLoginDays { get; set; }
    /// <summary>
    /// 聊天频道冲值
    /// </summary>
    public int chatChargeCount { get; set; }
    /// <summary>
    /// 聊天间隔时间
    /// </summary>
    public int chatInterval { get; set; }
    /// <summary>
    /// 聊天频繁出现做多条数
    /// </summary>
    public int chatShowMaxCount { get; set; }
    /// <summary>
    /// Raw text, like petCellCondition; its format is left to whatever code reads it.
    /// </summary>
    public string awakenTitles { get; set; }
    public int adId { get; set; }
    public int adCount { get; set; }
    public string petCellCondition { get; set; }
    public int adventureCount { get; set; }
    /// <summary>
    /// 侠缘奇遇冷却时间
    /// </summary>
    public int adventureCD { get; set; }
    public int LOVE_PRIZE_gold_bound { get; set; }
    /// <summary>
    /// 侠缘每日完成次数几次刷新一个NPC
    /// </summary>
    public int loveDailyCount { get; set; }
    /// <summary>
    /// 首充副本所得元宝增幅
    /// </summary>
    public float voucherRaTio { get; set; }
    /// <summary>
    /// 助力值上限
    /// </summary>
    public int maxAssistPoint { get; set; }
    /// <summary>
    /// 小组队伍CD（秒为单位）
    /// </summary>
    public int teamUpCD { get; set; }

    public  int Read(ByteBuf buf) 
    {
        
        // id leads the record and is also the value Read hands back.
        id = buf.ReadInt();
        inventoryOrStashUnlockItemID = buf.ReadInt();
        inventoryOrStashUnlockQuickId = buf.ReadInt();
        // The costs, counts and size limits below are plain ints copied straight from the stream
        // with no range checks.
        heroSpellResetCost = buf.ReadInt();
        heroSkillCount = buf.ReadInt();
        friendsMaxSize = buf.ReadInt();
        blacklistMaxSize = buf.ReadInt();
        zoneGuildListMinLevel = buf.ReadInt();
        chatGroupCapacity = buf.ReadInt();
        chatGroupMaxCount = buf.ReadInt();
        // Both restraint percentages are plain ints; no scaling is applied when reading.
        wuxingRestrainDamagePer = buf.ReadInt();
        wuxingBeRestrainedDamagePer = buf.ReadInt();
        growthTargetOpenDay = buf.ReadInt();
        // The first of five text fields, read with ReadUTFString; any time periods it lists are
        // stored as one unsplit string.
        nightTime = buf.ReadUTFString();
        talentResetCost = buf.ReadUTFString();
        actorChangeCD = buf.ReadInt();
        RENAME_COST_item = buf.ReadUTFString();
        MAIN_DUNGEON_PRIZE_gold_bound = buf.ReadInt();
        RankDailyRewardMaxShowCount = buf.ReadInt();
        RankRefreshInterval = buf.ReadInt();
        chatLevel = buf.ReadInt();
        chatLoginDays = buf.ReadInt();
        chatChargeCount = buf.ReadInt();
        chatInterval = buf.ReadInt();
        chatShowMaxCount = buf.ReadInt();
        awakenTitles = buf.ReadUTFString();
        adId = buf.ReadInt();
        adCount = buf.ReadInt();
        petCellCondition = buf.ReadUTFString();
        adventureCount = buf.ReadInt();
        adventureCD = buf.ReadInt();
        LOVE_PRIZE_gold_bound = buf.ReadInt();
        loveDailyCount = buf.ReadInt();
        // The only float in the record, read with ReadFloat; reading it with ReadInt would
        // misalign every field after it.
        voucherRaTio = buf.ReadFloat();
        maxAssistPoint = buf.ReadInt();
        teamUpCD = buf.ReadInt();

        // Returns id without validating the record; a zero or negative id passes through
        // unchanged.
        return id;
    }
}
}
