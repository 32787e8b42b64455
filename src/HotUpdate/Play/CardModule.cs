/*
 * Sets up the card system. Initialize records the card system id, starts system setup and loads
 * the card suit and quality tables. Module setup registers the card responser, initializes
 * CardData and initializes the requester. It runs from OnInitSystem or FinishDBLoaded, each of
 * which proceeds only when the other's flag (dbLoaded or systemOpened) is already true. Module
 * setup therefore waits for both the tables and the opened system.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class CardModule : SystemSingleton<CardModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int)SystemId.CARD;
            InitSystem();
            LoadDB();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            base.LoadDB();
            LoadDB<CardSuitDB>("Db/cardSuit.bytes", false);
            LoadDB<CardQualityDB>("Db/cardQuality.bytes", true);
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            if (dbLoaded)
            {
                OnInitModule();
            }
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            if (systemOpened)
            {
                OnInitModule();
            }
        }

        private void OnInitModule()
        {
            Singleton<SocketModule>.Ins.AddResponser<CardResponser>();
            ManagedSingleton<CardData>.Ins.Initialize();
            BaseRequester<CardRequester>.Ins.Initialize();
        }
    }
}
