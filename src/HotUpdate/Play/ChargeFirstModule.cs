/*
 * Sets up the first-charge system under system id 88. On init it registers the socket responder
 * and initializes the data and requester singletons, then re-requests the offer info whenever a
 * language is selected. Clean removes the function-open hook before base cleanup.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UI;
using Proto;
using UnityEngine;
namespace HotUpdate.Play
{
    public class ChargeFirstModule : SystemSingleton<ChargeFirstModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 88;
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
            Socket.SocketModule.Ins.AddResponser<ChargeFirstResponser>();
            ManagedSingleton<ChargeFirstData>.Ins.Initialize();
            BaseRequester<ChargeFirstRequester>.Ins.Initialize();
            EventModule.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
        }

        private void OnChangeLanguage()
        {
            BaseRequester<ChargeFirstRequester>.Ins.GetInfo();
        }
    }
}
