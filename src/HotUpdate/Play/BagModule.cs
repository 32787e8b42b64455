/*
 * Bag module setup: registers ItemResponser with the socket module, initializes BagData and then
 * ItemRequester, and finally runs OnInitialize; Clean only runs the base cleanup.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class BagModule : ManagedSingleton<BagModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            InitSystem();
        }

        public override void Clean()
        { 
            base.Clean(); 
        }

        void InitSystem()
        {
            SocketModule.Ins.AddResponser<ItemResponser>();
            ManagedSingleton<BagData>.Ins.Initialize();
            BaseRequester<ItemRequester>.Ins.Initialize();
            OnInitialize();
        }
    }
}
