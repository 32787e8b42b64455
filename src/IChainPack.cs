/*
 * Tracks a chain of purchasable packs shown through six slots. ChainProgress counts bought packs,
 * and the slots slide forward with it until the end of the chain comes into view. Each purchase
 * advances the progress and saves it through EventBreakAct.DrillModel.
 */
using cfg;
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventBreakChainPackGenerationInfo
{
    public List<int> ChainList { get; set; }
    public DateTime ExpireTime { get; set; }
    public Pack[] Packs { get; set; }
}

public class EventBreakChainPackData : IChainPackData
{
    const int SlotCount = 6;
    private List<int> ChainList { get; set; }
    private Pack[] Packs { get; set; }
    // 当玩家进度足以刷出产品链末尾的商品时，该属性将为true
    public bool IsEndGame => ChainProgress > ChainList.Count - SlotCount;
    public int ChainListCount => ChainList.Count;
    public int ChainProgress { get; set; }
    public int EventId { get; set; }
    private DateTime ExpireTime { get; set; }
    public TimeSpan RemainingTime => ExpireTime - ZZTimeHelper.UtcNow();
    public bool IsChainPackDepleted => ChainProgress >= ChainListCount;

    public EventBreakChainPackData(EventBreakChainPackGenerationInfo info, int eventId, ref int chainProgress)
    {
        ChainList = info.ChainList;
        ChainProgress = chainProgress;
        EventId = eventId;
        ExpireTime = info.ExpireTime;
        Packs = info.Packs;
    }

    public Pack GetChainPackByChainProgress(int chainProgress)
    {
        return Packs[chainProgress];
    }

    public int GetChainProgressBySlotIdx(int slotIdx)
    {
        int result;
        // With 10 chain entries, progress 5 exceeds 10 - 6 = 4, so slots 0–5 map to 4–9. At
        // progress 3, slot 2 maps to 5.
        if (IsEndGame)
        {
            result = ChainList.Count - SlotCount + slotIdx;
        }
        else
        {
            result = ChainProgress + slotIdx;
        }
        return result;
    }

    public List<int> GetTokenProgressRewardAfterAddingToken(int tokenAdded)
    {
        throw new NotSupportedException();
    }

    public void UploadData()
    {
        // The progress is written into the shared model before saving, so the snapshot carries it.
        EventBreakAct.DrillModel.ChainPackProgress = ChainProgress;
        EventBreakAct.DrillModel.ToPlayfabData().Save();
    }

    public void OnBuySuccess()
    {
        ChainProgress++;
        UploadData();
    }

    public List<GameCore.ItemData> GetItemsByPackDropId(int dropId)
    {
        throw new NotSupportedException();
    }

    /// <summary>
    /// True only while packs remain and the current pack's IAPID is 0.
    /// </summary>
    public bool DoNeedPackRedPoint => !IsChainPackDepleted && ChainProgress < ChainListCount && Packs[ChainProgress].IAPID == 0;
    public string RedPointKey => "eventbreak.pack";
}
