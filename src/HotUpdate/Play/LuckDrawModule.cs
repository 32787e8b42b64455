/*
 * Wires the lottery feature in once its system id is open: initializes the data singleton,
 * registers the response handler, and starts the requester, which asks the server for data at
 * once.
 */
using AOT;
using HotUpdate.Play;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    public class LuckDrawModule : SystemSingleton<LuckDrawModule>
    {
        public bool HDINIT;
        /// <summary>
        /// Returns null while the system is not opened.
        /// </summary>
        public LuckDrawData Data =>systemOpened ?ManagedSingleton<LuckDrawData>.Ins: null;
        public override void Initialize()
        {
            base.Initialize();
            systemId = 113;
            InitSystem();
        }

        public int GetSystemId() {
            return systemId;
        }
        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            ManagedSingleton<LuckDrawData>.Ins.Initialize();
            SocketModule.Ins.AddResponser<LuckDrawResponser>();
            BaseRequester<LuckDrawRequester>.Ins.Initialize();
        }
    }
}
