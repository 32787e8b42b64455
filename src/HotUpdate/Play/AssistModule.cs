/*
 * Sets up the assist system under systemId 133. On initialization it registers the responser and
 * initializes AssistData and the requester, which fetches data at once. It fetches again whenever
 * the daily reset event fires.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
	public class AssistModule : SystemSingleton<AssistModule>
	{
		public override void Initialize()
		{
			base.Initialize();
			systemId = 133;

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

		protected override void FinishDBLoaded()
		{
			Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, OnDailyResetSystem);
			Singleton<SocketModule>.Ins.AddResponser<AssistResponser>();
			ManagedSingleton<AssistData>.Ins.Initialize();
			BaseRequester<AssistRequester>.Ins.Initialize();
		}

		protected override void OnDailyResetSystem()
		{
            BaseRequester<AssistRequester>.Ins.GetData();
        }

	}
}
