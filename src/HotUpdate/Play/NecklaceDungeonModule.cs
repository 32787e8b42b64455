/*
 * Sets up the necklace dungeon system. Initialize stores the system id and calls InitSystem, and
 * OnInitSystem starts the necklace mountain table load. FinishDBLoaded then creates the dungeon
 * record, registers the socket responser and asks the server for the dungeon state.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class NecklaceDungeonModule : SystemSingleton<NecklaceDungeonModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = SystemId.NecklaceMap;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            LoadGroupDB<MapBaseDB, NecklaceMountainDB>("Db/necklaceMountain.bytes");
        }

        protected override void FinishDBLoaded()
        {
            // The record is created before the responser is registered and the info request is
            // sent, so a reply always has an entry to fill.
            DungeonData.Ins.CreateDungeonInfo<NecklaceDungeonInfo>(DungeonId.Necklace);
            
            SocketModule.Ins.AddResponser<NecklaceDungeonResponser>();
            NecklaceDungeonRequester.Ins.GetDungeonInfo();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
