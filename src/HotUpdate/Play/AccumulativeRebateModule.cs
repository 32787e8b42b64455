/*
 * Sets up the accumulated-charge system: systemId is set before InitSystem, and OnInitSystem then
 * registers the socket responser, initialises the data and requester singletons, and re-requests
 * rebate info on every daily reset event.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
namespace HotUpdate.Play
{
    public class AccumulativeRebateModule : SystemSingleton<AccumulativeRebateModule>
    {
        public override void Initialize()
        {
            base.Initialize();

            systemId = SystemId.ACCUMULATEDCHARGE;
            InitSystem();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();

            var socket = Singleton<SocketModule>.Ins;
            socket.AddResponser<AccumulativeRebateResoponser>();

            ManagedSingleton<AccumulativeRebateData>.Ins.Initialize();
            BaseRequester<AccumulativeRebateRequester>.Ins.Initialize();

            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, OnDailyReset);
        }

        private void OnDailyReset()
        {
            BaseRequester<AccumulativeRebateRequester>.Ins.OnChargeRebateInfoGet();
        }
    }
}
