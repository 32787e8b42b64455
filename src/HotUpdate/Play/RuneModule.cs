/*
 * Loads the rune tables at startup. Once the tables are loaded and the system is open, it
 * registers the socket responder and then initializes the rune data and requester, in that order.
 */
using Google.Protobuf;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class RuneModule : SystemSingleton<RuneModule>
    {
        /// <summary>
        /// Returns null while the system is closed, so callers must check for null first.
        /// </summary>
        public RuneData Data => systemOpened ? ManagedSingleton<RuneData>.Ins : null;

        #region 重载方法

        public override void Initialize()
        {
            base.Initialize();
            systemId = 56;
            LoadDB();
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
            LoadDB<RuneDB>("Db/rune.bytes", false, 10);
            LoadDB<BigRuneDB>("Db/bigRune.bytes", true, 10);
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            // Paired with FinishDBLoaded: each checks the other's condition, so setup runs on
            // whichever of opening and loading comes last.
            if (dbLoaded) OnInitModule();
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            if (systemOpened) OnInitModule(); 
        }

        #endregion

        private void OnInitModule()
        {
            AOT.Singleton<SocketModule>.Ins.AddResponser<RuneResponser>();
            ManagedSingleton<RuneData>.Ins.Initialize();
            BaseRequester<RuneRequester>.Ins.Initialize();
        }
    }
}
