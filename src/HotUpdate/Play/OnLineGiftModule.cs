/*
 * Runs the online gift system. Initialize sets the system id and starts InitSystem, which loads
 * OnlineGiftDB. After loading, the responser, data and requester are set up in that order, and
 * each daily reset asks the server for fresh info.
 */
using UnityEngine;
using AOT;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Socket;


namespace HotUpdate.Play
{
    public class OnLineGiftModule : SystemSingleton<OnLineGiftModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int)FunctionId.OnLineGift;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }

        protected override void LoadDB()
        {
            this.LoadDB<OnlineGiftDB>("Db/onlineGift.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            // The responser is registered before the requester's Initialize sends the first info
            // request, so that reply already has a handler.
            Singleton<SocketModule>.Ins.AddResponser<OnLineGiftResponser>();
            ManagedSingleton<OnLineGiftData>.Ins.Initialize();
            BaseRequester<OnLineGiftRequester>.Ins.Initialize();


            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_Hero, OnDailyRefresh);
        }

        void OnDailyRefresh()
        {
            BaseRequester<OnLineGiftRequester>.Ins.OnLineGiftInfoGet();
        }
    }

}
