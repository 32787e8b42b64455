/*
 * Runs one drill job for a tunnel. It spends the job's ticket cost, then walks the job's blocks:
 * each block either grants a normal reward or advances that tunnel's gem task. It then saves the
 * model and sends an "event_drill" event. Finally it reseeds and rebuilds the job. The _ev fields
 * are per-run scratch state: DoDrillJob resets them, ProcessBlocks fills them, and DoDrillJob
 * reads them for the event, so ProcessBlocks must only run after that reset.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;
using asap.core;

public class DrillSystem
{
    readonly DrillModel _drillModel;
    readonly EventBreakTableContext _drillDataHub;
    /// <summary>
    /// Resolved from the global container when the object is constructed; GrantPlayerReward adds
    /// every item through it.
    /// </summary>
    readonly GameCore.PlayerItemData _playerItemData = GContext.container.Resolve<GameCore.PlayerItemData>();

    /// <summary>
    /// Values reported in the event_drill event; each DoDrillJob call overwrites all of them before
    /// processing any block.
    /// </summary>
    int _evTunnel;
    int _evTicketConsume; 
    int _evGemGet;
    int _evTaskId;
    string _evReward;
    Dictionary<int, int> _evNormalRewardDic;

    public DrillSystem(DrillModel drillModel, EventBreakTableContext drillDataHub)
    {
        _drillModel = drillModel;
        _drillDataHub = drillDataHub;
    }

    /// <summary>
    /// Run 1 job
    /// </summary>
    public bool DoDrillJob(int jobIdx)
    {
        //step0: Check & consume tickets
        DrillJobModel job = _drillModel.DrillJobList[jobIdx];
        // The cost is passed as a negative amount; on failure the method returns false before any
        // block is processed or any event is sent.
        if (!_drillModel.AddTicket(-job.Cost))
        {
            Debug.Log("[EventBreak] Insufficient ticket.");
            return false;
        }

        //step1: reset countable data for eventBreak
        _evTunnel = jobIdx + 1;
        _evTicketConsume = job.Cost;
        _evGemGet = 0;
        _evNormalRewardDic = new();
        _evReward = "";
        _evTaskId = 0;

        //step2: Process all blocks
        ProcessBlocks(ref _drillModel.TaskInfoList[jobIdx], job.Blocks);

        //step3: Send event
        using (GEvent eventData = GEvent.GameEvent("event_drill", false))
        {
            eventData.AddContent("tunnel", _evTunnel)
                .AddContent("item_consume", _evTicketConsume)
                .AddContent("gem_count", _evGemGet)
                .AddContent("reward_normal", _evReward)
                .AddContent("milestone_task", _evTaskId);
        }
        

        //step4: Reset job's data
        _drillModel.UpdateSeed(jobIdx);
        // The job is rebuilt from the seed that was just updated, so the next run of this tunnel
        // uses the new seed.
        _drillModel.DrillJobList[jobIdx] = _drillDataHub.GetDrillJob(jobIdx, _drillModel.DrillJobSeeds[jobIdx]);

        return true;
    }

    /// <summary>
    /// Process all blocks in job
    /// </summary>
    void ProcessBlocks(ref EventBreakTaskInfo taskInfo, IEnumerable<DrillBlockData> blocks)
    {
        foreach (DrillBlockData block in blocks)
        {
            // Empty blocks give neither a reward nor task progress.
            if (block.IsEmpty) continue;
            if (block.Item.id != taskInfo.TargetItemId)
            {
                //Normal Reward
                GrantPlayerReward(block.Item, true);
                // Sums amounts per item id; for example, two blocks of item 5 with counts 2 and 3
                // leave the entry 5 → 5.
                if (!_evNormalRewardDic.TryAdd(block.Item.id, (int)block.Item.count))
                    _evNormalRewardDic[block.Item.id] += (int)block.Item.count;
            }
            else
            {
                taskInfo.CurrentGemProgress += (int)block.Item.count;
                // Counts gem blocks, not gem amounts: a block with count 3 adds 3 to progress but
                // only 1 here.
                _evGemGet += 1;
                // When one job completes several tasks, only the last completed task id is left
                // for the event.
                if (taskInfo.CurrentGemProgress >= taskInfo.TotalGemRequired)
                {
                    GrantPlayerReward(taskInfo.Reward, true);
                    _evTaskId = taskInfo.TaskId;
                    taskInfo = _drillDataHub.GetNextTaskInfo(taskInfo);
                }
            }
        }

        // Serialization and the save each happen once, after all blocks have been processed.
        _evReward = SerializeRewardDic(_evNormalRewardDic);
        _drillModel.ToPlayfabData().Save();
    }

    string SerializeRewardDic(Dictionary<int, int> d)
    {
        var builder = new StringBuilder();
        // A null or empty dictionary yields an empty string.
        if (d is not { Count: > 0 })
            return "";
        // Entries follow the dictionary's enumeration order, and each entry ends with a comma;
        // {5:3, 7:1} becomes "(5,3),(7,1),".
        foreach (var kv in d)
        {
            builder.Append("(");
            builder.Append(kv.Key);
            builder.Append(",");
            builder.Append(kv.Value);
            builder.Append("),");
        }
        
        return builder.ToString();
    }
    
    /// <summary>
    /// Reward item to player 
    /// </summary>
    public void GrantPlayerReward(GameCore.ItemData item, bool doesStash = false)
    {
        _playerItemData.AddItem(item, doesStash);
        // The item is added to player data first, and only stashed rewards also publish an
        // EventStashItem carrying the same item.
        if (doesStash)
            GContext.Publish(new RewardStashService.EventStashItem { Item = item });
    }
}
