/*
 * Decodes the server's daily recharge replies into DailyRechargeData, then raises the events that
 * DailyRechargeWindow listens to. OnInit maps each reply message id to a handler. Every handler
 * reads the ByteBuf strictly in sequence, so any change to a read must match the sender's layout.
 * The info reply rebuilds the tier list, buy and prize replies update one tier, and prize errors
 * become tips.
 */
using Proto;
using System.Linq;
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
  public class DailyRechargeResponser : BaseResponser
  {
    public override int ModId => Modid.DailyRecharge;

    protected override void OnInit()
    {
      base.OnInit();
      handlers.Add((int)DailyRechargeMessage.GetInfoOk, OnInfoGetOk);
      handlers.Add((int)DailyRechargeMessage.GetPrizeOk, OnPrizeGetOk);
      handlers.Add((int)DailyRechargeMessage.GetPrizeErr, OnPrizeGetErr);
      handlers.Add((int)DailyRechargeMessage.BuyOk, BuyOk);
    }

    /// <summary>
    /// Layout: an Int64 first-buy time, then zero or more blocks. An empty remainder still
    /// initializes the module and fires GetDataOk, but skips RegisterHD.
    /// </summary>
    private void OnInfoGetOk(ByteBuf buf)
    {
      SystemOpener.Ins.RemoveFinshClose(SystemId.DailyRecharge);
      ManagedSingleton<DailyRechargeData>.Ins.ChargeFirstBuyTime = buf.ReadInt64();
      if (buf.ReadableCount <= 0)
      {
        ManagedSingleton<DailyRechargeModule>.Ins.OnInitialize();
        EventModule.Ins.TriggerEvent(EventId.DailyRecharge_GetDataOk);
        return;
      }
      while (buf.ReadableCount > 0)
      {
        DailyChargeProto protoDatas = MessageUtils.DeSerialize<DailyChargeProto>(buf);
        ManagedSingleton<DailyRechargeData>.Ins.startTime = buf.ReadInt64();
        ManagedSingleton<DailyRechargeData>.Ins.endTime = buf.ReadInt64();
        // Clear runs at the start of every block, so when several blocks arrive only the last
        // block's tiers are added after it.
        ManagedSingleton<DailyRechargeData>.Ins.Clear();
        var vStatus = protoDatas.States.ToList();
        ManagedSingleton<DailyRechargeData>.Ins.timeId = protoDatas.Id;
        int count = buf.ReadInt32();
        for (int i = 0; i < count; i++)
        {
          int id = buf.ReadInt32();
          string name = buf.ReadString();
          int rmb = buf.ReadInt32();
          PrizeProto prize = MessageUtils.DeSerialize<PrizeProto>(buf);
          DailyRechargeInfo vInfo = new DailyRechargeInfo(id, name, rmb, prize);
          // Statuses are matched by position in the proto's States list, and a tier past its end
          // gets 0; for example, two states and three tiers leave the third tier at 0.
          if (vStatus.Count > i)
          {
            vInfo.SetStute(vStatus[i]);
          }
          else
          {
            vInfo.SetStute(0);
          }
          // Each tier ends with a counted list of strings, which must be read fully to keep the
          // buffer aligned for the next tier.
          int vParmsCount = buf.ReadInt32();
          for (int j = 0; j < vParmsCount; j++)
          {
            vInfo.parms.Add(buf.ReadString());
          }
          ManagedSingleton<DailyRechargeData>.Ins.AddInfo(vInfo);
        }
      }
      ManagedSingleton<DailyRechargeModule>.Ins.OnInitialize();
      ManagedSingleton<DailyRechargeData>.Ins.RegisterHD();
      EventModule.Ins.TriggerEvent(EventId.DailyRecharge_GetDataOk);
    }

    private void OnPrizeGetOk(ByteBuf buf)
    {
      // The second int is stored through GetPrizeOkSetData and sent as the event payload, which
      // the window compares with the shown tier's id.
      int vId = buf.ReadInt32();
      int vValue = buf.ReadInt32();
      PrizeProto prizeProto = MessageUtils.DeSerialize<PrizeProto>(buf);
      ManagedSingleton<DailyRechargeData>.Ins.GetPrizeOkSetData(vValue);
      EventModule.Ins.TriggerEvent(EventId.DailyRecharge_GetPrizeOk, null, vValue);
      TipsUtils.OpenCommonPrizeWindow(TipsUtils.TipRewardTitleString, prizeProto);
    }

    private void OnPrizeGetErr(ByteBuf buf)
    {
      var code = buf.ReadInt32();
      // Codes without a case here show no tip.
      switch (code)
      {
        case (int)PrizeError.TimeOffsetErr: // 非法id
          TipsUtils.ServerErrorCodeOpenTips("非法id", code); break;
        case (int)PrizeError.StatusErr: // 领取档位状态错误
          TipsUtils.ServerErrorCodeOpenTips("非法档位id", code); break;
        case (int)PrizeError.RmbNenough: // 领取条件不足
          TipsUtils.ServerErrorCodeOpenTips("领取条件不足", code); break;
        case (int)PrizeError.GotPrized: // 档位已领取
          TipsUtils.ServerErrorCodeOpenTips("奖励已领取", code); break;
        case (int)PrizeError.BagFull: // 背包已满
          TipsUtils.ServerErrorCodeOpenTips("背包已满", code); break;
      }
    }

    private void BuyOk(ByteBuf buf)
    {
      int timeId = buf.ReadInt32();
      int id = buf.ReadInt32();
      // A purchase confirmation for another time table id is logged and dropped, which leaves the
      // data and the window unchanged.
      if (ManagedSingleton<DailyRechargeData>.Ins.timeId != timeId)
      {
        LogUtil.LogError($"每日首充时间表id错位，活动时间表id：{ManagedSingleton<DailyRechargeData>.Ins.timeId}：下发购买成功时间表id：{timeId}");
        return;
      }
      ManagedSingleton<DailyRechargeData>.Ins.BugOkSetData(id);
      EventModule.Ins.TriggerEvent(EventId.DailyRecharge_BuyOk, null, id);
    }
  }
}
