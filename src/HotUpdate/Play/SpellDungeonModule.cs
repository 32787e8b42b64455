/*
 * Sets up the spell dungeon as system 41. OnInitSystem loads the mountain table. FinishDBLoaded
 * registers a SpellDungeonInfo under key 12, adds its socket responser and requests the dungeon's
 * info.
 */
namespace HotUpdate.Play
{
    using HotUpdate.Socket;
    using HotUpdate.UI;
    using Pb;

    public class SpellDungeonModule : SystemSingleton<SpellDungeonModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 41;
            InitSystem();
        }

        public override void Clean()
        {
            // The function-open hook is removed before the base cleanup.
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            LoadGroupDB<MapBaseDB, SpellMountainDB>("Db/spellMountain.bytes");
        }

        protected override void FinishDBLoaded()
        {
            DungeonData.Ins.CreateDungeonInfo<SpellDungeonInfo>(12);
            SocketModule.Ins.AddResponser<SpellDungeonResponser>();
            BaseRequester<SpellDungeonRequester>.Ins.GetDungeonInfo();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
