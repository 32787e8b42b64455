/*
 * Sets up the pet dungeon system in the same order as the other dungeon modules. Initialize stores
 * the system id and calls InitSystem, and OnInitSystem loads the pet mountain table.
 * FinishDBLoaded then creates the PetDungeonInfo record and registers PetDungeonResponser before
 * PetDungeonRequester sends the info query.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class PetDungeonModule : SystemSingleton<PetDungeonModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = SystemId.PetMap;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            LoadGroupDB<MapBaseDB, PetMountainDB>("Db/petMountain.bytes");
        }

        protected override void FinishDBLoaded()
        {
            // PetDungeonResponser.DungeonGetOk looks up this record when the reply arrives, so it
            // must exist before the request goes out.
            DungeonData.Ins.CreateDungeonInfo<PetDungeonInfo>(DungeonId.Pet);
            
            SocketModule.Ins.AddResponser<PetDungeonResponser>();
            PetDungeonRequester.Ins.GetDungeonInfo();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
