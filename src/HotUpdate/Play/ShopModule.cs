/*
 * Registers the shop system under SystemId.ShopIdx. During system init it adds the socket
 * responder and initializes ShopData before ShopRequester, whose Initialize sends the config and
 * history requests.
 */
using HotUpdate.Event;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    public class ShopModule : SystemSingleton<ShopModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = (int)SystemId.ShopIdx;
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
            SocketModule.Ins.AddResponser<ShopResponser>();
            ShopData.Ins.Initialize();
            ShopRequester.Ins.Initialize();
        }

        /// <summary>
        /// ShopResponser calls this again once buy history arrives, and that call loads the shop
        /// system items.
        /// </summary>
        public override void OnInitialize()
        {
            base.OnInitialize();
            SystemOpener.Ins.LoadShopSystemItem();
        }
    }
}
