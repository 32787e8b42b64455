/*
 * Sets up one dungeon as system 57. Initialize sets systemId before InitSystem, and OnInitSystem
 * loads the grouped diamondMountain table. FinishDBLoaded then creates the dungeon info, adds the
 * responder and requests the current state from the server.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class DiamondDungeonModule : SystemSingleton<DiamondDungeonModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 57;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            LoadGroupDB<MapBaseDB, DiamondMountainDB>("Db/diamondMountain.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            // 11 is the value DungeonModule pairs with 57, so GetDungeonSystemId(11) maps back to
            // this module.
            ManagedSingleton<DungeonData>.Ins.CreateDungeonInfo<DiamondDungeonInfo>(11);
            Singleton<SocketModule>.Ins.AddResponser<DiamondDungeonResponser>();
            BaseRequester<DiamondDungeonRequester>.Ins.GetDungeonInfo();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
