/*
 * Holds the state of a savings-bank offer and drives its HD node. Initialize registers the
 * instance as the LimitPrizeManager handler for LimitPrizeType.Bannk, and any limit-prize update
 * re-requests data from the server. OnCheckHD recomputes the node state when the Storage events
 * fire.
 */
using System.Collections.Generic;

namespace HotUpdate.Play
{
  public class BannkData : DataSingleton<BannkData>, LimitPrizeHandler
  {
    public int ID;
    public int SubID;
    public long HasCostNum;
    public bool IsBuy;
    public bool IsGot;
    public int Rmb;
    public string name;

    public int costType;
    public int CostId;
    public int CostNum;
    public int StartType;
    public int StartId;
    public int StartNum;
    public int GetRewardType;
    public int GetId;
    public int GetNum;

    public override void Initialize()
    {
      base.Initialize();
      LimitPrizeManager.Ins.AddHandler(LimitPrizeType.Bannk, this);
      RegisterHD();
    }

    public long StratTime { get; set; }
    public long EndTime { get; set; }
    public long Max { get; set; }
    public List<string> param = new List<string>();

    public override void Clean()
    {
      base.Clean();
      Clear();
    }
    public void Clear()
    {
      param.Clear();
    }
    private void RegisterHD()
    {
      // HD id 132 matches the systemId set in BannkModule. The node re-evaluates OnCheckHD on
      // data, prize and count events, and FreshState evaluates it once straight away.
      var node = HDManager.Ins.AddNode(HDManager.GetHDID(132), HDManager.GetHDID(132, 1), OnCheckHD);
      node.RegisterEvent(EventId.Storage_GetDataOk);
      node.RegisterEvent(EventId.Storage_GetPrize);
      node.RegisterEvent(EventId.Storage_RefreshNum);
      node.FreshState();
    }
    /// <summary>
    /// The node is lit only when the system is open, Max is positive, the reward is not yet taken,
    /// and the stored amount has reached Max.
    /// </summary>
    private bool OnCheckHD()
    {
      if (!SystemOpener.Ins.IsOpened(SystemId.Bannk))
      {
        return false;
      }
      if (Max <= 0) return false;
      if (IsGot) return false;
      // The stored amount uses long integer division. For example, HasCostNum 250, CostNum 100,
      // GetNum 10 and StartNum 5 give 250/100 = 2, so 2*10+5 = 25.
      if (HasCostNum / CostNum * GetNum + StartNum >= Max) return true;
      return false;
    }
    public void OnLimitPrizeStart(params object[] datas)
    {
    }

    public void OnLimitPrizeEnd(params object[] datas)
    {
    }

    public void OnLimitPrizeUpdate(params object[] datas)
    {
      StorageRequester.Ins.GetData();
    }
  }
}
