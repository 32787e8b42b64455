/*
 * Runs the Entrance system as a singleton. Its data can be reached only after the system is
 * opened. Opening the system initializes EntranceData, registers the entrance and icon responsers,
 * and then fires both initial requests. EntranceSend asks for the entrance list again later.
 */
using AOT;
using HotUpdate.Socket;
using Proto;

namespace HotUpdate.Play
{
    public class EntranceModule : SystemSingleton<EntranceModule>
    {

        public EntranceData Data
        {
            get
            {
                // Returns null until the system is opened, which is why callers such as
                // EntrancePackageWindow.Close check for null before using the data.
                if (!systemOpened)
                    return null;
                return ManagedSingleton<EntranceData>.Ins;
            }
        }

        public bool HDINIT = false;
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int)SystemId.Entrance;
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
            ManagedSingleton<EntranceData>.Ins.Initialize();
            // The responsers are added before the requesters' Initialize calls, which send at
            // once, so replies on modules 74 and 103 already have a handler.
            Singleton<SocketModule>.Ins.AddResponser<EntranceResponser>();
            Singleton<SocketModule>.Ins.AddResponser<EntranceIconResponser>();
            BaseRequester<EntranceRequester>.Ins.Initialize();
            BaseRequester<EntranceIconRequester>.Ins.Initialize();

            InitModule();
        }

        public void InitModule()
        {
        }

        public void EntranceSend()
        {
            BaseRequester<EntranceRequester>.Ins.GetEntranceData();
        }
        
        
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
