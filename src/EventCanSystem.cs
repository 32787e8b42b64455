/*
 * Holds the can event rules over a shared EventCanModel: spending a ticket to open a can, drawing
 * a weighted reward, applying it and refilling the cans. OpenCan and GrantCanReward each save
 * through ToPlayfabData after changing the model. GenerateReward reads the weight modifier that
 * GrantCanReward updates, so draw history shifts later odds.
 */
using System.Collections.Generic;
using asap.core;
using GameCore;
using UnityEngine;

public class EventCanSystem
{
    private readonly EventCanModel _model;
    
    public EventCanSystem(EventCanModel model)
    {
        _model = model;
    }
    
    /// <summary>
    /// Returns false with no change when there is no ticket or the can is already opened; the
    /// ticket check runs first. canIdx must be a valid index into CanList.
    /// </summary>
    public bool OpenCan(int canIdx)
    {
        if (_model.TicketCount <= 0)
        {
            Debug.Log("[EventCan] No ticket to open can.");
            return false;
        }
        if (_model.CanList[canIdx].DoesExist == false)
        {
            Debug.Log($"[EventCan] Can {canIdx} has been opened.");
            return false;
        }
        --_model.TicketCount;
        _model.CanList[canIdx].DoesExist = false;
        _model.ToPlayfabData().Save();
        return true;
    }

    public void GrantCanReward(EventCanRewardInfo rewardInfo)
    {
        // update weight modifier
        _model.WeightModifier.UpdateDrawsSinceLastRewards(rewardInfo.RewardId);
        
        // apply reward & update task
        switch (rewardInfo.RewardType)
        {
            // 젬
            case EEventCanRewardType.Green:
            case EEventCanRewardType.Blue:
            case EEventCanRewardType.Purple:
            case EEventCanRewardType.Red:
                // Advances the gem task for this colour; gemTaskReward stays null unless that task
                // pays out, and only then is it added and stashed.
                _model.GemTasks[rewardInfo.RewardType].UpdateGemTasks(rewardInfo, out var gemTaskReward);
                if (gemTaskReward != null)
                {
                    GContext.container.Resolve<PlayerItemData>(null).AddItem(gemTaskReward, true);
                    GContext.Publish(new RewardStashService.EventStashItem() { Item = gemTaskReward });
                }
                break;
            // 보급품
            case EEventCanRewardType.Supply:
                // Supply refills the cans and grants no item here.
                RefillCanList();
                break;
            // 아이템
            case EEventCanRewardType.Item:
                var item = rewardInfo.ToItemData();
                GContext.container.Resolve<PlayerItemData>(null).AddItem(item, true);
                GContext.Publish(new RewardStashService.EventStashItem() { Item = item });
                break;
        }
        
        // The progress task advances for every reward type, after the type-specific step.
        _model.ProgressTaskInfo.UpdateProgressTask(out var progreesTaskReward);
        if (progreesTaskReward != null)
        {
            GContext.container.Resolve<PlayerItemData>(null).AddItem(progreesTaskReward, true);
            GContext.Publish(new RewardStashService.EventStashItem() { Item = progreesTaskReward });
        }

        _model.ToPlayfabData().Save();
    }
    
    public EventCanRewardInfo GenerateReward()
    {
        var weightListWithModifier = new List<int>();
        
        EventCanRewardInfo info;
        EventCanRewardInfo supplyReward = null;
        // A reward over its weight threshold is held instead of weighted. A held Supply reward is
        // kept, but any other held reward is replaced by a later over-threshold one. The result is
        // the first over-threshold Supply, or else the last over-threshold reward.
        for (var i = 0; i != _model.RewardPool.Length; ++i)
        {
            info = _model.RewardPool[i];
            _model.WeightModifier.GetWeightDelta(info.RewardId, out var delta, out var isOverWeight);
            // Over threshold.
            if (isOverWeight)
            {
                if (supplyReward == null || supplyReward.RewardType != EEventCanRewardType.Supply)
                {
                    supplyReward = info;
                    continue;
                }
            }
            weightListWithModifier.Add(info.BaseWeight + delta);
        }

        // A held reward skips the random draw, so the weight list is used only when nothing was
        // held. It then has one entry per pool item, in pool order, so idx indexes RewardPool
        // directly. Example: base weights 10 and 20 with deltas 5 and 0 give 15 and 20.
        if (supplyReward != null)
        {
            return supplyReward;
        }
        
        var idx = FtMathUtils.GetRandomIdxFromWeightList(weightListWithModifier);
        return _model.RewardPool[idx];
    }

    /// <summary>
    /// Marks every can as existing again without saving; GrantCanReward saves afterwards.
    /// </summary>
    public void RefillCanList()
    {
        foreach (var can in _model.CanList)
        {
            can.DoesExist = true;
        }
    }
}

public class EventCanOpenEvent
{
    public EventCanRewardInfo RewardInfo;
    /// <summary>
    /// CanPosition is a Vector2, so the Vector3 given to the constructor loses its z value.
    /// </summary>
    public Vector2 CanPosition;

    public EventCanOpenEvent(EventCanRewardInfo rewardInfo, Vector3 pos)
    {
        RewardInfo = rewardInfo;
        CanPosition = pos;
    }
}
