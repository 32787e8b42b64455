/*
 * Builds and sends the daily recharge requests: each method opens a send buffer for a module and
 * message id, writes its int fields in order, then calls DoSend, and Initialize fetches the info
 * right away.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
  public class DailyRechargeRequester : BaseRequester<DailyRechargeRequester>
  {
    private readonly int ModId = Modid.DailyRecharge;

    public override void Initialize()
    {
      base.Initialize();
      GetInfo();
    }

    public void GetInfo()
    {
      var buf = InitSendBuf(ModId, (int)DailyRechargeMessage.GetInfo);
      DoSend();
    }

    public void Buy(int rmb)
    {
      var buf = InitSendBuf(Modid.Player, (int)PlayerMessage.DailyRechargeBuy);
      buf.WriteInt32(ManagedSingleton<DailyRechargeData>.Ins.timeId);
      buf.WriteInt32(rmb);
      DoSend();
    }

    public void GetPrize(int id, int rmb)
    {
      var buf = InitSendBuf(ModId, (int)DailyRechargeMessage.GetPrize);
      buf.WriteInt32(id);
      buf.WriteInt32(rmb);
      DoSend();
    }
  }
}
