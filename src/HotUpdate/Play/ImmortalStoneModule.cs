/*
 * Sets up the stone system under system id 137. Initialize assigns the id and then calls
 * InitSystem, and the OnInitSystem hook loads seven .bytes tables through LoadDB. FinishDBLoaded
 * then registers ImmortalStoneResponser with SocketModule, initializes the ImmortalStoneData and
 * ImmortalStoneRequester singletons, and finally calls OnInitialize.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class ImmortalStoneModule : SystemSingleton<ImmortalStoneModule>
    {
        #region Lifecircle

        public override void Initialize()
        {
            base.Initialize();
            // The id is assigned before InitSystem runs.
            systemId = 137;
            InitSystem();
        }

        public override void Clean()
        {
            // Handlers registered for system-open events are removed before the base cleanup runs.
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        #endregion
        protected override void LoadDB()
        {
            base.LoadDB();
            LoadDB<ImmortalStoneResolveDB>("Db/immortalStoneResolve.bytes", false, 10);
            LoadDB<ImmortalStoneTypeBaseRateDB>("Db/immortalStoneTypeBaseRate.bytes", true, 10);
            LoadDB<ImmortalStoneQuailtyPutOnLevelRateDB>("Db/immortalStoneQuailtyPutOnLevelRate.bytes", false, 10);
            LoadDB<ImmortalStoneLevelAttrRateDB>("Db/immortalStoneLevelAttrRate.bytes", false, 10);
            LoadDB<ImmortalStoneRaceAttrRateDB>("Db/immortalStoneRaceAttrRate.bytes", false, 10);
            LoadDB<StoneAttrRankDB>("Db/stoneAttrRank.bytes", true, 10);
            LoadDB<StoneWashBaseDB>("Db/stoneWashBase.bytes", true, 10);
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            // The responser, the data and the requester are wired up only after the tables exist,
            // and before OnInitialize.
            OnInitModule();
            OnInitialize();
        }

        void OnInitModule()
        {
            Singleton<SocketModule>.Ins.AddResponser<ImmortalStoneResponser>();
            ManagedSingleton<ImmortalStoneData>.Ins.Initialize();
            BaseRequester<ImmortalStoneRequester>.Ins.Initialize();
        }
    }
}
