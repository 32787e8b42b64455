/*
 * Gates the continuous-charge system by its system id; Data is null until the system opens.
 * Opening first initializes the data singleton and registers the responder. It then initializes
 * the requester, which sends the data request at once, so the reply already has its handler.
 */
using UnityEngine;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class ContinuteChargeModule : SystemSingleton<ContinuteChargeModule>
    {
        public bool HDINIT = false;
        public ContinuteChargeData Data
        {
            get { return systemOpened ? ManagedSingleton<ContinuteChargeData>.Ins : null; }
        }

        public override void Initialize()
        {
            base.Initialize();
            systemId = (int)SystemId.CONTINUTECHARGE;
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
            ManagedSingleton<ContinuteChargeData>.Ins.Initialize();
            AOT.Singleton<SocketModule>.Ins.AddResponser<ChargeQueueResponser>();
            BaseRequester<ChargeQueueRequester>.Ins.Initialize();
        }
    }
}
