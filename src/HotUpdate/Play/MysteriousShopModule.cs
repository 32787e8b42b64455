/*
 * Sets up the mysterious shop as system 99. When no responser for module 76 is registered yet,
 * OnInitSystem adds MysteriousShopResponser, initializes the shop data and sends the initial
 * requests; otherwise it skips all three.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play {
    public class MysteriousShopModule : SystemSingleton<MysteriousShopModule> {

        public override void Initialize() {
            base.Initialize();
            systemId = 99;
            InitSystem();
        }

        public override void Clean() {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem() {
            base.OnInitSystem();
            if (!Singleton<SocketModule>.Ins.IsAddResponsers(76)) {
                Singleton<SocketModule>.Ins.AddResponser<MysteriousShopResponser>();
                ManagedSingleton<MysteriousShopData>.Ins.Initialize();
                BaseRequester<MysteriousRequester>.Ins.Initialize();
            }
        }
    }
}
