/*
 * Registers the conquest system under system id 111. Initialize sets that id and calls InitSystem;
 * its OnInitSystem hook loads the conquest and mountain tables. FinishDBLoaded then initializes
 * ConquerData, adds the socket responser and initializes the requester. Data returns the
 * ConquerData singleton only while the system is opened and is null otherwise.
 */
using AOT;

namespace HotUpdate.Play
{
    public class ConquerModule : SystemSingleton<ConquerModule>
    {
        /// <summary>
        /// 是否初始化
        /// </summary>
        public bool HDINIT = false;
        
        public ConquerData Data => systemOpened ? ManagedSingleton<ConquerData>.Ins : null;

        public override void Initialize()
        {
            base.Initialize();
            systemId = 111;
            InitSystem();
        }
        

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
            OnInitialize();
        }

        protected override void LoadDB()
        {
            this.LoadDB<ConquerDB>("Db/conquer.bytes",false, 10);
            this.LoadGroupDB<MapBaseDB, ConquerMountainDB>("Db/conquerMountain.bytes",false,10);
        }

        protected override void FinishDBLoaded()
        {
            ManagedSingleton<ConquerData>.Ins.Initialize();
            Socket.SocketModule.Ins.AddResponser<ConquerResponser>();
            BaseRequester<ConquerRequester>.Ins.Initialize();
        }

    }
}
