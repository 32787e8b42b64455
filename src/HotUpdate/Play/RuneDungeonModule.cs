/*
 * Sets up the rune dungeon as system 39. Initialize calls InitSystem, and OnInitSystem loads the
 * mountain table. FinishDBLoaded registers a RuneDungeonInfo under key 14, adds the socket
 * responser and requests the dungeon's info.
 */
namespace HotUpdate.Play
{
    using HotUpdate.Socket;
    using HotUpdate.UI;
    using Pb;

    public class RuneDungeonModule : SystemSingleton<RuneDungeonModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 39;
            InitSystem();
        }

        public override void Clean()
        {
            // The function-open hook is removed first, then the base cleanup runs.
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            LoadGroupDB<MapBaseDB, RuneMountainDB>("Db/runeMountain.bytes");
        }

        protected override void FinishDBLoaded()
        {
            DungeonData.Ins.CreateDungeonInfo<RuneDungeonInfo>(14);
            SocketModule.Ins.AddResponser<RuneDungeonResponser>();
            BaseRequester<RuneDungeonRequester>.Ins.GetDungeonInfo();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
