/*
 * Sets up one dungeon as system 101, following the same Initialize, OnInitSystem, LoadDB and
 * FinishDBLoaded order. It loads a prize table and a grouped mountain table, then creates the
 * dungeon info, adds the responder and requests the current state.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class GodProtectDungeonModule : SystemSingleton<GodProtectDungeonModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 101;
            InitSystem();
        }
        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }
        protected override void LoadDB()
        {
            LoadDB<GodProtectPrizeDB>("Db/godProtectPrize.bytes", false, 10);
            LoadGroupDB<MapBaseDB, GodProtectMountainDB>("Db/godProtectMountain.bytes", false, 10);
        }
        protected override void FinishDBLoaded()
        {
            // 21 is the value DungeonModule pairs with 101, so GetDungeonSystemId(21) returns this
            // module's systemId.
            ManagedSingleton<DungeonData>.Ins.CreateDungeonInfo<GodProtectDungeonInfo>(21);
            Singleton<SocketModule>.Ins.AddResponser<GodProtectDungeonResponser>();
            BaseRequester<GodProtectDungeonRequester>.Ins.GetDungeonInfo();
        }
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
