/*
 * Sets up the savings-bank system under systemId 132. Its set-up registers the storage responser,
 * initializes BannkData and StorageRequester, and re-requests storage data on each hero daily
 * reset.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
  public class BannkModule : SystemSingleton<BannkModule>
  {
    public override void Initialize()
    {
      base.Initialize();
      systemId = 132;
      InitSystem();
    }
    public override void Clean()
    {
      RemoveEventOnSystemFunctionOpen();
      RemoveEventOnDailyResetSystem();
      base.Clean();
    }
    protected override void OnInitSystem()
    {
      base.OnInitSystem();
      FinishDBLoaded();
    }

    /// <summary>
    /// BannkData is initialized before StorageRequester, whose Initialize sends the first data
    /// request, so the handler and HD node are registered by then.
    /// </summary>
    protected override void FinishDBLoaded()
    {
      EventModule.Ins.WatchEvent(EventId.DailyReset_Hero, OnDailyResetSystem);
      SocketModule.Ins.AddResponser<StorageResponser>();
      BannkData.Ins.Initialize();
      StorageRequester.Ins.Initialize();
    }

    protected override void OnDailyResetSystem()
    {
      StorageRequester.Ins.GetData();
    }
  }
}
