/*
 * Sets up the festive task system under id 129. OnInitSystem calls FinishDBLoaded, which watches
 * the daily reset, adds the socket responser, initializes the data store and requester, and
 * announces module initialization for 129. Each daily reset re-requests info and re-subscribes
 * kill tracking for opened days. FestivePrizeInfo and FestiveScoreInfo are plain records held by
 * FestiveTaskData.
 */
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class FestivePrizeInfo
    {
        public int type { get; set; }
        public int score { get; set; }
        public Proto.PrizeProto Prize { get; set; }
    }

    public class FestiveScoreInfo
    {
        public int day { get; set; }
        public int needScore { get; set; }
        public Proto.PrizeProto Prize { get; set; }
    }

    public class FestiveTaskModule : SystemSingleton<FestiveTaskModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 129;

            InitSystem();
        }

        protected override void FinishDBLoaded()
        {
            EventModule.Ins.WatchEvent(EventId.DailyReset_System, OnDailyResetSystem);
            SocketModule.Ins.AddResponser<FestiveTaskResponser>();
            FestiveTaskData.Ins.Initialize();
            FestiveTaskRequester.Ins.Initialize();
            // The day and score nodes built in FestiveTaskData listen for this event, so they
            // refresh once the module is ready.
            EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, 129));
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

        protected override void OnDailyResetSystem()
        {
            base.OnDailyResetSystem();
            BaseRequester<FestiveTaskRequester>.Ins.GetInfo();
            FestiveTaskData.Ins.GetListenKillCount();
        }
    }
}
