/*
 * Sets up the ring dungeon as a system with id 68. Initialize sets systemId and calls InitSystem,
 * and OnInitSystem loads the prize, rank-award and mountain tables. FinishDBLoaded registers a
 * RingDungeonInfo under key 17, adds the socket responser and requests the dungeon's info.
 */
namespace HotUpdate.Play
{
    using HotUpdate.Socket;
    using Pb;

    public class RingDungeonModule : SystemSingleton<RingDungeonModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 68;
            InitSystem();
        }

        public override void Clean()
        {
            // The function-open hook is removed before the base cleanup runs.
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            LoadDB<RingPrizeDB>("Db/ringPrize.bytes");
            LoadDB<RingRankAwardDB>("Db/ringRankAward.bytes");
            // The mountain table goes through LoadGroupDB with MapBaseDB as the first type, unlike
            // the two plain tables above.
            LoadGroupDB<MapBaseDB, RingMountainDB>("Db/ringMountain.bytes");
        }

        protected override void FinishDBLoaded()
        {
            DungeonData.Ins.CreateDungeonInfo<RingDungeonInfo>(17);
            SocketModule.Ins.AddResponser<RingDungeonResponser>();
            BaseRequester<RingDungeonRequester>.Ins.GetDungeonInfo();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
