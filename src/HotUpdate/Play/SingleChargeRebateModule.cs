/*
 * Registers the feature as system 153. On system init it initializes the data singleton, adds the
 * socket responser, and then initializes the requester, which asks for data at once.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play {
    public class SingleChargeRebateModule : SystemSingleton<SingleChargeRebateModule> {
        public override void Initialize() {
            base.Initialize();
            systemId = 153;
            InitSystem();
        }

        protected override void OnInitSystem() {
            base.OnInitSystem();
            ManagedSingleton<SingleChargeRebateData>.Ins.Initialize();
            AOT.Singleton<SocketModule>.Ins.AddResponser<SingleChargeRebateResponser>();
            SingleChargeRebateRequester.Ins.Initialize();
        }
    }
}
