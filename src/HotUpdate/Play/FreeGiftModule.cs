/*
 * Starts the free-gift system as system 1: it loads the gift table, then in FinishDBLoaded wires
 * the advert listener, the reply handler, the data tables and the first info request, in that
 * order, so the reply finds a handler and filled tables.
 */
using AOT;
using Proto;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    /// <summary>
    /// 免费礼包模块
    /// </summary>
    public class FreeGiftModule : SystemSingleton<FreeGiftModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 1;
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
            this.LoadDB<FreeGiftDB>("Db/freeGift.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            EventModule.Ins.WatchEvent(EventId.Advertisement_WatchOverOk, OnAdvertisementWatchOverOk);

            SocketModule.Ins.AddResponser<FreeGiftResponser>();
            FreeGiftData.Ins.Initialize();
            FreeGiftRequester.Ins.Initialize();
        }

        void OnAdvertisementWatchOverOk(object data)
        {
            // data must be a boxed int advert id; any other type throws here.
            int id = (int)data;
            FreeGiftData.Ins.SetFreeGiftDatasInfo(id);
        }
    }
}
