/*
 * Root call system with id 13, the same id CallData uses for its hint nodes. On system init it
 * registers CallResponser, initializes CallData and CallRequester (which sends the first requests)
 * and watches load starts. Clean removes that watch.
 */
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class CallModule : SystemSingleton<CallModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 13;
            InitSystem();
        }
        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            EventModule.Ins.RemoveEvent(LoadEvent.Load_Start, ListenLoadStart);
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            SocketModule.Ins.AddResponser<CallResponser>();
            CallData.Ins.Initialize();
            CallRequester.Ins.Initialize();

            EventModule.Ins.WatchEvent(LoadEvent.Load_Start, ListenLoadStart);
        }

        private void ListenLoadStart(object data)
        {
            // The event data must be a bool, or the cast throws.
            if (CallData.Ins.IsAutoCall && (bool)data)
            {
                CallData.Ins.IsAutoCall = false;
            }

        }
    }
}
