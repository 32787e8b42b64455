/*
 * Boots the daily check-in system. Initialize calls InitSystem, whose OnInitSystem step loads the
 * sign table. When loading finishes, FinishDBLoaded watches the daily reset, initializes
 * DailyCheckInData and requests all Boon data. Every daily reset sends that request again, so
 * BoonResponser refreshes the signed state.
 */
using HotUpdate.Event;
using AOT;

namespace HotUpdate.Play
{
    public class DailyCheckInModule : SystemSingleton<DailyCheckInModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            this.systemId = 55;
            this.InitSystem();
        }

        public override void Clean()
        {
            this.RemoveEventOnSystemFunctionOpen();
            this.RemoveEventOnDailyResetSystem();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            this.LoadDB();
        }

        protected override void LoadDB()
        {
            this.LoadDB<DailySignDB>("Db/dailySign.bytes");
        }

        protected override void FinishDBLoaded()
        {
            // The reset watch is added before the first request. Clean removes the daily-reset and
            // system-open hooks before the base cleanup.
            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, this.OnDailyResetSystem);
            ManagedSingleton<DailyCheckInData>.Ins.Initialize();
            BaseRequester<BoonRequester>.Ins.GetBoonAll();
        }

        protected override void OnDailyResetSystem()
        {
            BaseRequester<BoonRequester>.Ins.GetBoonAll();
        }
    }
}
