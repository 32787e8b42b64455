/*
 * Manages robot partners in the Event Partner activity. A robot id is a five-digit hex index
 * followed by 'R', and robot table lookups use that index. AddBot picks a weighted random score
 * grade and a random waking duration, asks the server to add the bot, and on success writes the
 * bot's data into the returned slot of the shared EventPartnerAct context. It depends on
 * EventPartnerAct.Ctx already existing.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using asap.core;
using cfg;
using game;
using GameCore;
using UnityEngine;

public class EventPartnerBot
{
    static readonly TbRobot RobotTable = GContext.container.Resolve<Tables>().TbRobot;
    static readonly IUserService UserService = GContext.container.Resolve<IUserService>();
    static readonly ICustomServerMgr ServerMgr = GContext.container.Resolve<ICustomServerMgr>();
    static readonly Tables Tables = GContext.container.Resolve<Tables>();
    
    public const char RobotIdentifier = 'R';
    
    /// <summary>
    /// For example, 26 becomes "0001AR"; indices above 0xFFFFF simply produce more digits.
    /// </summary>
    public static string Idx2Id(int idx) => idx.ToString("X5") + RobotIdentifier;
    
    public static int Id2Idx(string id)
    {
        // Trim strips 'R' from both ends, which is harmless because hex digits never contain 'R';
        // for example, "0001AR" parses back to 26.
        return int.Parse(id.Trim(RobotIdentifier), NumberStyles.HexNumber); 
    }

    /// <summary>
    /// Ids missing from the robot table fall back to an empty avatar and the user service's default
    /// name for that id.
    /// </summary>
    public static void GetBotDisplayInfo(string id, out string avatar, out string displayName)
    {
        var idx = Id2Idx(id);
        if (!RobotTable.DataMap.TryGetValue(idx, out var robot))
        {
            avatar = "";
            displayName = UserService.GetDefaultName(id);
            return;
        }
        avatar = robot.Avatar;
        displayName = LocalizationMgr.GetText(robot.Name_l10n_key);
    }

    /// <summary>
    /// Returns the server-assigned slot index, or -1 when the id has no robot suffix, the server
    /// reports failure, or a success reply carries no slot.
    /// </summary>
    public static async Task<int> AddBot(EventPartnerScrollViewItem.ScrollViewItemInfo botInfo)
    {
        if (!botInfo.PlayfabId.EndsWith(RobotIdentifier))
        {
            Debug.Log("<color=#c191ff>[EventPartner]" + botInfo.PlayfabId + " is not a robot.</color>");
            return -1;
        }
        
        var grade = FtMathUtils.GetRandomIdxFromWeightList(Tables.TbEventPartnerRobot.DataList.Select(r => r.Weight));
        var wakeStartTime = ZZTimeHelper.UtcNow();
        var wakingSeconds = Random.Range(Tables.TbEventPartnerConfig.RobotDailyActiveTimeWindow[0],
            Tables.TbEventPartnerConfig.RobotDailyActiveTimeWindow[1]);
        
        var req = new EventPartnerData.EventBuildBotAcceptRequest()
        {
            Level = botInfo.Level,
            RobotId = botInfo.PlayfabId,
            ScoreGrade = grade,
            WakeStartTime = wakeStartTime,
            WakingSeconds = wakingSeconds,
        };

        var resp = await ServerMgr.EventPartnerRequest<EventPartnerData.EventBuildOperationResp>("add-bot", req);

        if (resp.State != EventPartnerData.EEventBuildState.Success)
        {
            Debug.Log("<color=#c191ff>[EventPartner]Add bot fail.</color>");
            Debug.Log("<color=#c191ff>[EventPartner]" + resp.ErrorMessage + "</color>");
            return -1;
        }

        if (!resp.SlotId.HasValue)
        {
            Debug.Log("<color=#c191ff>[EventPartner]No slotId though state is success. Potential Api problem.</color>");
            return -1;
        }

        // The local component record is updated only after the server accepts, so failed requests
        // leave local data unchanged.
        EventPartnerAct.Ctx.Data.Components[resp.SlotId.Value].SetComponent(botInfo);
        EventPartnerAct.Ctx.Data.Components[resp.SlotId.Value].BotWakeTime = wakeStartTime;
        EventPartnerAct.Ctx.Data.Components[resp.SlotId.Value].BotWakingSeconds = wakingSeconds;
        EventPartnerAct.Ctx.Data.Components[resp.SlotId.Value].BotGrade = grade;
        return resp.SlotId.Value;
    }

    /// <summary>
    /// Builds running totals and finds the first total above a random roll: weights [2,3,5] give
    /// [2,5,10], and Random.Range(0,10) yields 0–9, so a roll of 4 returns index 1. An empty list
    /// fails at sum[^1].
    /// </summary>
    public static int GetRandomIdxFromWeightList(IEnumerable<int> weightList)
    {
        var sum = new List<int>();
        var acc = 0;
        foreach (var val in weightList)
        {
            acc += val;
            sum.Add(acc);
        }
        
        acc = Random.Range(0, sum[^1]);
        for (var i = 0; i < sum.Count; i++)
        {
            if (acc < sum[i]) { return i; }
        }
        // Reached only if no running total is above the roll, for example when every weight is
        // zero.
        return sum.Count - 1;
    }
}
