/*
 * Keeps the player's state for a chain pack event, namely event and redirect IDs, token progress
 * and chain progress, and answers questions about it from the config tables. Packs are read in
 * order from the first VIP pack list of the redirect's pack manager row, and tokens fill a series
 * of milestones whose cumulative sums trigger drop rewards. The state is stored as a
 * comma-separated string through PlayFab: LoadData or UpdateData replace it, and UploadData writes
 * it back. Slot helpers map a six-slot window onto the tail of the chain for the panel's slots.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.Core.Internal;
using cfg;
using GameCore;
using UnityEngine;

public class ThanksGivingPackData : IChainPackData
{
    /// <summary>
    /// Field order in Serialize and Deserialize must match: EventId, RedirectId, TokenProgress,
    /// ChainProgress.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// 进度条进度，进度条到达100%，并且用户点击了购买按钮，就会增加i个ChainProgress
        /// </summary>
        public int TokenProgress;

        /// <summary>
        /// 链式包进度 用户选中0，购买分配给这个地址的礼包，并且ChainProgress变成1，直到最后
        /// </summary>
        public int ChainProgress;

        public int EventId;
        public int RedirectId;

        /// <summary>
        /// For example "12,34,50,3" yields EventId 12, RedirectId 34, TokenProgress 50 and
        /// ChainProgress 3.
        /// </summary>
        public static Data Deserialize(string s)
        {
            var parameters = s.Split(",");
            if (parameters.Length < 4)
            {
                Debug.LogError($"Wrong amount of parameters. Expect 4, but got {parameters.Length} in \"{s}\".");
            }
            return new Data(int.Parse(parameters[0]), int.Parse(parameters[1]), int.Parse(parameters[2]), int.Parse(parameters[3]));
        }
        
        public string Serialize()
        {
            return $"{EventId},{RedirectId},{TokenProgress},{ChainProgress}";
        }

        public Data(int eventId,int redirectId, int tokenProgress, int chainProgress)
        {
            TokenProgress = tokenProgress;
            ChainProgress = chainProgress;
            EventId = eventId;
            RedirectId = redirectId;
        }
    }
    /// <summary>
    /// Size of the slot window; the slot arithmetic in this class uses the same count as a literal
    /// 6.
    /// </summary>
    public const int SlotCount = 6;
    public const string Key = "ThanksGivingPackData";
    public const string ThanksGivingPanelName = "FestPack_ThanksGivingPanel";
    public const string WinterPanelName = "FestPack_WinterSnowPanel";

    /// <summary>
    /// Starts all zero until LoadData or UpdateData replaces it.
    /// </summary>
    private Data _data = new Data(0, 0, 0, 0);
    private readonly Tables _tables = GContext.container.Resolve<Tables>();
    private readonly TbFishingEvent _fishingEvent = GContext.container.Resolve<Tables>().TbFishingEvent;
    private readonly TbEventPackManager _eventPackManager = GContext.container.Resolve<Tables>().TbEventPackManager;
    private readonly TbPack _pack = GContext.container.Resolve<Tables>().TbPack;
    private readonly PlayerItemData _playerItemData = GContext.container.Resolve<PlayerItemData>();
    /// <summary>
    /// Checks the bound first so the list index below stays in range; a pack with IAPID 0 has no
    /// purchase and counts as free.
    /// </summary>
    public bool IsCurrentPackFree => ChainProgress < ChainListCount && _pack[_eventPackManager[_data.RedirectId].VIPPackList[0][ChainProgress]].IAPID==0;

    /// <summary>
    /// End time is the LimitedTime definition's EndTime string parsed as a date, minus the current
    /// UTC time.
    /// </summary>
    public TimeSpan RemainingTime => DateTime.Parse((_tables.TbFishingEvent[_data.EventId].TimeDefinition as LimitedTime)?.EndTime)
                                     - ZZTimeHelper.UtcNow();

    /// <summary>
    /// 这个活动是否还在活动周期。
    /// </summary>
    public bool IsActive
    {
        get
        {
            // Existence checks come first because RemainingTime and ChainListCount index those
            // tables by ID; the event is also inactive once every pack in the chain is bought.
            if (_data != null)
            {
                //检查预定义存在。
                if (!_fishingEvent.DataMap.ContainsKey(_data.EventId)) return false;
                if (_eventPackManager.DataMap.ContainsKey(_data.RedirectId) == false) return false;
                    
                //检查活动过期。
                if (RemainingTime.TotalSeconds <= 0)
                {
                    return false;
                }

                return _data.ChainProgress < ChainListCount;
            }
            return false;
        }
    }

    public int TokenProgress => _data.TokenProgress;

    public int ChainProgress
    {
        get => _data.ChainProgress;
        set => _data.ChainProgress = value;
    }

    public List<int> ChainList
    {
        get => _eventPackManager[_data.RedirectId].VIPPackList[0];
    }

    /// <summary>
    /// Number of packs in the chain; progress runs from 0 up to this value.
    /// </summary>
    public int ChainListCount => _eventPackManager[_data.RedirectId].VIPPackList[0].Count;
    /// <summary>
    /// 活动Id，但是这个不度配表的redirect
    /// </summary>
    public int EventId => _data.EventId;
    /// <summary>
    /// 下一关需要完成的进度
    /// </summary>
    List<int> MileStoneList => GContext.container.Resolve<Tables>().TbEventPackManager[_data.RedirectId].MilestoneList;

    public string TokenIconUrl
    {
        get
        {
            // Token item is the first drop entry of the first pack, swapped to MilestoneItem[1]
            // when it equals MilestoneItem[0], the same switch GetItemsByPackDropId applies.
            var tokenDropId = _tables.TbDrop[_pack[ChainList[0]].DropID].DropList.DropIDList[0];
            if (_eventPackManager[_data.RedirectId]?.MilestoneItem?.Count>=2 && tokenDropId==_eventPackManager[_data.RedirectId].MilestoneItem[0])
            {
                tokenDropId = _eventPackManager[_data.RedirectId].MilestoneItem[1];
            }
            return _tables.TbItem[tokenDropId].Icon;
        }
    }

    /// <summary>
    /// With 10 packs, progress 5 or more is the end game, where the window stops sliding and stays
    /// on the last six packs.
    /// </summary>
    public bool IsEndGame => ChainProgress > ChainListCount - 6;

    /// <summary>
    /// True once tokens reach the sum of all milestones.
    /// </summary>
    public bool IsChainPackDepleted => TokenProgress >= MileStoneList.Sum();

    public string PanelUrl
    {
        get
        {
            //获取这个Group的Panel
            var panel = _eventPackManager[_data.RedirectId].Panel;
            // An empty group value falls back to the first pack's panel; IconUrl below uses the
            // same rule.
            if (panel == "")
            {
                //没有定义就找第一个子包
                panel = _pack[_eventPackManager[_data.RedirectId].VIPPackList[0][0]].Panel;
            }

            return panel;
            }
        }

    public string IconUrl
    {
        get
        {
            //获取这个Group的Icon
            var icon = _eventPackManager[_data.RedirectId].Icon;
            if (icon == "")
            {
                //没有定义就找第一个子包
                icon= _pack[_eventPackManager[_data.RedirectId].VIPPackList[0][0]].Icon;
            }
            return icon;
        }
    }

    public void UploadData()
    {
        // Stores the serialized state under Key in PlayFab user data.
        PlayFabMgr.Instance.UpdateUserDataValue(Key, _data.Serialize(), true);
    }

    public void LoadData(string s)
    {
        _data = Data.Deserialize(s);
    }
    
    public void UpdateData(FishingEvent e)
    {
        // Starts a fresh run for the event with zero token and chain progress, taking the redirect
        // ID from the event table.
        _data = new Data(e.ID, _fishingEvent[e.ID].RedirectID, 0, 0);
    }
    /// <summary>
    /// 获得这个index的阶段需要的进度
    /// </summary>
    public int GetTokenProgressTargetByIdx(int idx)
    {
        if (idx < MileStoneList.Count)
        {
            // Cumulative target through idx: milestones 10, 20, 30 give 30 for idx 1; an idx past
            // the list logs and returns -1.
            return MileStoneList.GetRange(0,idx+1).Sum();
        }

        Debug.LogError($"Index {idx} is not within the scale of list length {MileStoneList.Count}");
        return -1;
    }

    /// <summary>
    /// 根据进度，获得这个阶段的目标和这个阶段的进度
    /// </summary>
    public void GetTokenProgressTargetByProgress(int progress, out int targetDisplay, out int scoreDisplay)
    {
        // With milestones 10, 20, 30 and progress 25, the running sum first exceeds 25 at index 1,
        // so target is 20 and score is 25 minus 10, which is 15.
        int i = 0, absTarget = 0;
        for (; i < MileStoneList.Count; i++)
        {
            absTarget += MileStoneList[i];
            if (absTarget > progress)
            {
                targetDisplay = MileStoneList[i];
                scoreDisplay = progress - MileStoneList.GetRange(0, i).Sum();
                return;
            }
        }
        //已经超过最后一个节点。
        targetDisplay = MileStoneList[^1];
        scoreDisplay = targetDisplay;
    }

    /// <summary>
    /// 计算ChainList最后6个位置的排列顺序
    /// 例子：如果整个活动周期的ChainList是1，2，3，4，5，6，7，8，9，10的列表，已购买到第4件礼包，那么给插槽顺序应该是5，6，7，8，9，10。
    /// </summary>
    public int GetChainProgressBySlotIdx(int slotIdx)
    {
        // With 10 packs and progress 2 the slots map to 2 to 7; with progress 7 they clamp to 4 to
        // 9.
        int chainProg;
        if (ChainProgress > ChainListCount - 6)
        {
            chainProg = ChainListCount - 6 + slotIdx;
        }
        else
        {
            chainProg = ChainProgress + slotIdx;
        }
        return chainProg;
    }

    public Pack GetChainPackByChainProgress(int chainProgress)
    {
        return _pack[ChainList[chainProgress]];
    }

    public List<ItemData> GetItemsByPackDropId(int dropId)
    {
        // A missing drop or a non-probability drop returns an empty list.
        var itemdatalist = new List<ItemData>();
        //索引一个掉落。
        if (!_tables.TbDrop.DataMap.TryGetValue(dropId, out var drop))
        {
            Debug.Log($"Drop id {dropId} not found.");
            return itemdatalist;
        }

        if (drop.Type != DropType.Probability)
        {
            //暂时不读别的
            Debug.Log($"Unsupported drop type {drop.Type} from drop Id {dropId}.");
            return  itemdatalist;
        }

        try
        {
            var count = drop.DropList.DropIDList.Count;
            for (var i = 0; i < count; i++)
            {
                var itemId = drop.DropList.DropIDList[i];
                //检查如果有items需要切换
                var itemSwitch = _eventPackManager[_data.RedirectId].MilestoneItem;
                if (itemSwitch.IsNullOrEmpty()==false && itemSwitch.Count>=2)
                {
                    if (itemId == itemSwitch[0])
                    {
                        //接下来的掉落适用itemSwitch[1]

                        Debug.Log($"[ChainPack] Switch from {itemSwitch[0]} to {itemSwitch[1]}");
                        itemId = itemSwitch[1];
                    }
                }
                itemdatalist.Add(new ItemData(itemId, drop.DropList.DropCountList[i]));
                // Each item goes through ItemTransition as soon as it is added.
                _playerItemData.ItemTransition(itemdatalist[i]);
            }
        }
        catch (Exception e)
        {
            // Returns whatever items were built before the error.
            Debug.LogError($"[EventBreak]Invalid drop id {drop}: {e.Message}\n{e.StackTrace}");
            return itemdatalist;
        }

        return itemdatalist;
    }

    /// <summary>
    /// 根据当前链式包进度，获取下一个关卡的token奖励
    /// </summary>
    public int GetRewardDropByChainProgress(int chainProgress)
    {
        // With milestones 10, 20, 30, progress 15 stops at index 1; the loop ends at the last
        // index, so any larger progress picks index 2 and never runs past MilestoneReward's last
        // entry.
        int i = 0, absCnt = 0;
        for (; i < MileStoneList.Count-1; i++)
        {
            absCnt += MileStoneList[i];
            if (chainProgress < absCnt)
            {
                break;
            }
        }
        return _eventPackManager[_data.RedirectId].MilestoneReward[i];
    }
    
    /// <summary>
    /// Use this method after a successful purchase.
    /// </summary>
    public void OnBuySuccess()
    {
        if(ChainProgress >= ChainListCount)
        {
            Debug.LogError($"Trying to buy pack no.{ChainProgress} while there are/is only {ChainListCount} packs.");
            return;
        }
        // Tokens granted are the first count of the current pack's drop, read before progress
        // advances.
        var tokenAdded = _tables.TbDrop[GetChainPackByChainProgress(_data.ChainProgress).DropID].DropList
            .DropCountList[0];
        _data.ChainProgress++;
        
        //计算token进度是否到达某个里程碑
        var rewardDropIds = GetTokenProgressRewardAfterAddingToken(tokenAdded);
        
        //发放奖励
        _playerItemData.AddItemByDropList(rewardDropIds);
    }
    
    public List<int> GetTokenProgressRewardAfterAddingToken(int tokenAdded)
    {
        //检查token进度加上这次增加的token是否经过了某个奖励节点。
        var tokenAfterAdded = _data.TokenProgress - tokenAdded;
        //离开的节点，到达的节点 - 1
        int i, absCnt = 0, leaveIdx = -1, arriveIdx=-1;
        for (i = 0; i < MileStoneList.Count; i++)
        {
            absCnt += MileStoneList[i];
            if (leaveIdx == -1 && tokenAfterAdded < absCnt)
            {
                //这是还没有传递奖励之前的节点，仅能获取一次。
                leaveIdx = i;
            }

            if (arriveIdx == -1 && _data.TokenProgress < absCnt)
            {
                arriveIdx = i;
            }
        }
        // Progress at or past the final sum counts as arriving past the last milestone, e.g. 60 of
        // 60 gives arriveIdx 3.
        if (arriveIdx == -1 && _data.TokenProgress >= absCnt)
        {
            arriveIdx = MileStoneList.Count;
        }
        if (leaveIdx == -1 && tokenAfterAdded >= absCnt)
        {
            leaveIdx = MileStoneList.Count;
        }

        //跨越了几个节点。
        var rewardCount = Mathf.Max(0, arriveIdx - leaveIdx);
        if (rewardCount > 0)
        {
            // Returns one reward drop per milestone crossed, starting at the first one not yet
            // reached before the addition.
            return (_eventPackManager[_data.RedirectId].MilestoneReward.GetRange(leaveIdx, rewardCount));
        }

        return new List<int>();
    }

    /// <summary>
    /// 由于链式包的使用条件是玩家击杀鱼，这个给前后端共用的方法只做token的数值操作，
    /// 不负责更新UI自身。
    /// </summary>
    public void AddToken(int n)
    {
        // Each addition is uploaded at once.
        _data.TokenProgress += n;
        UploadData();
    }

    public int PickRandomIndex(IList<int> weightList)
    {
        return 0;
    }

    /// <summary>The red dot shows while the current pack of the chain is free.</summary>
    public bool DoNeedPackRedPoint => IsCurrentPackFree;
    /// <summary>
    /// Same key the entrance button uses for its red dot.
    /// </summary>
    public string RedPointKey => "home.thanks_giving";

    public void ChainProgressIncrease()
    {
        // Advances the chain without uploading; the caller must call UploadData to save.
        ChainProgress++;
    }
}
