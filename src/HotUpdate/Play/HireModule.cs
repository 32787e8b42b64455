/*
 * Registers the hire system as system 54, loads its four tables, and wires up the network and data
 * layers once the tables are loaded. OnInitSystem starts the table load. FinishDBLoaded then adds
 * HireResponser, initialises HireData, and initialises HireRequester, which sends the first info
 * request, so the responser is already registered when that reply arrives.
 */
using AOT;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class HireModule : SystemSingleton<HireModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 54;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }
        protected override void LoadDB()
        {
            LoadDB<HireCellDB>("Db/hireCell.bytes");
            LoadDB<HireLevelDB>("Db/hireLevel.bytes");
            LoadDB<HireCostDB>("Db/hireCost.bytes", true);
            LoadDB<HireOutputDB>("Db/hireOutput.bytes", true);
        }

        protected override void FinishDBLoaded()
        {
            Singleton<SocketModule>.Ins.AddResponser<HireResponser>();
            ManagedSingleton<HireData>.Ins.Initialize();
            BaseRequester<HireRequester>.Ins.Initialize();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
