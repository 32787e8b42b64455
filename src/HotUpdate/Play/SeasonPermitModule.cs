/*
 * Starts the season pass system. Initialize sets systemId to SEASON_PASS and calls InitSystem, and
 * the OnInitSystem hook loads the battlepassTarget table. The FinishDBLoaded hook then registers
 * the socket responser and initializes the data store and the requester.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate;
using HotUpdate.Socket;
using UnityEngine;
namespace HotUpdate.Play
{
	public class SeasonPermitModule : SystemSingleton<SeasonPermitModule>
	{
		public override void Initialize()
		{
			base.Initialize();
			systemId = SystemId.SEASON_PASS;
			InitSystem();
		}

		public override void Clean()
		{
			RemoveEventOnSystemFunctionOpen();
			base.Clean();
		}

		protected override void LoadDB()
		{
			this.LoadDB<BattlepassTargetDB>("Db/battlepassTarget.bytes", true, 10);
		}

		protected override void FinishDBLoaded()
		{
			// The responser is registered here, after the table has loaded, rather than in
			// Initialize.
			Singleton<SocketModule>.Ins.AddResponser<SeasonPermitResponser>();
			ManagedSingleton<SeasonPermitData>.Ins.Initialize();
			BaseRequester<SeasonPermitRequester>.Ins.Initialize();
		}

		protected override void OnInitSystem()
		{
			base.OnInitSystem();
			LoadDB();
		}
	}
}
