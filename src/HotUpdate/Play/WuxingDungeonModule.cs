/*
 * Runs the Wuxing dungeon feature as system 42. OnInitSystem loads the base tables plus the prize
 * and mountain tables. Once they are loaded, it creates the WuxingDungeonInfo entry, adds the
 * socket responser and then requests dungeon info, so a handler exists before the reply comes
 * back.
 */
using AOT;

namespace HotUpdate.Play
{
    public class WuxingDungeonModule : SystemSingleton<WuxingDungeonModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 42;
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
            LoadDB<WuxingPrizeDB>("Db/wuxingPrize.bytes", false);
            LoadGroupDB<MapBaseDB, WuxingMountainDB>("Db/WuxingMountain.bytes", false);
        }
        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            ManagedSingleton<DungeonData>.Ins.CreateDungeonInfo<WuxingDungeonInfo>(13);
            Singleton<HotUpdate.Socket.SocketModule>.Ins.AddResponser<WuxingDungeonResponser>();
            BaseRequester<WuxingDungeonRequester>.Ins.GetDungeonInfo();
        }
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
