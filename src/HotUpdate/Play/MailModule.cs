/*
 * Starts the mail system. When initialized, it registers the mail response handler and initializes
 * MailData, which fetches notices and builds the HD chain. It then initializes MailRequester,
 * which requests the mail list. Whenever the player selects a language, it requests the list
 * again.
 */
using AOT;
using HotUpdate;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class MailModule : SystemSingleton<MailModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = SystemId.MAIL;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        /// <summary>
        /// The responser is added before the first request is sent, so the reply has a handler.
        /// </summary>
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            Socket.SocketModule.Ins.AddResponser<MailResponser>();
            ManagedSingleton<MailData>.Ins.Initialize();
            BaseRequester<MailRequester>.Ins.Initialize();
            EventModule.Ins.WatchEvent(EventId.Setting_LanguageSelected, OnChangeLanguage);
        }

        /// <summary>
        /// Sends the full-list request again on a language change, so the titles and content are
        /// rebuilt from the new language.
        /// </summary>
        void OnChangeLanguage()
        {
            BaseRequester<MailRequester>.Ins.Initialize();
        }
    }
}
