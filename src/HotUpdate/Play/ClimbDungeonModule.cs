/*
 * Starts the climb-mountain system the way CardDungeonModule does, but also calls the base LoadDB
 * and FinishDBLoaded. The system id is set and OnInitSystem loads the ClimbMountain table grouped
 * under MapBaseDB. After loading, a ClimbDungeonInfo is created for ClimbDungeon, its responser is
 * registered and the server is asked for the dungeon info.
 */
using HotUpdate.Socket;
using HotUpdate.UI;
using AOT;
namespace HotUpdate.Play
{
    public class ClimbDungeonModule : SystemSingleton<ClimbDungeonModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int)SystemId.CLIMB_MOUNTAIN;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            base.LoadDB();
            LoadGroupDB<MapBaseDB, ClimbMountainDB>("Db/ClimbMountain.bytes");
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            // ClimbDungeonInfo's constructor reads the ClimbMountain table, so it can only be
            // built after the load above.
            ManagedSingleton<DungeonData>.Ins.CreateDungeonInfo<ClimbDungeonInfo>((int)DungeonSystemType.ClimbDungeon);
            Singleton<SocketModule>.Ins.AddResponser<ClimbDungeonResponser>();
            BaseRequester<CilmbDungeonRequester>.Ins.GetDungeonInfo();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
