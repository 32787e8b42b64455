/*
 * Boots the illustration system under system id 7, and initializing it loads the illustration
 * table. Once the table has loaded, the socket responder is registered, the client data store is
 * initialized and then the requester, whose Initialize sends the request for all illustration
 * records.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
using HotUpdate;
using HotUpdate.Event;
using HotUpdate.Socket;
using HotUpdate.UIExtern;
using HotUpdate.UI;
using SuperScrollView;
using Sirenix.OdinInspector;
using DG.Tweening;

namespace HotUpdate.Play
{
    public class IllustrationModule : SystemSingleton<IllustrationModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 7;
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

            LoadDB();
        }

        protected override void LoadDB()
        {
            base.LoadDB();
            LoadDB<IllustrationDB>("Db/illustration.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();

            // The responder is added before the requester sends, so the reply to that first
            // request has a handler.
            SocketModule.Ins.AddResponser<IllustrationResponser>();

            ManagedSingleton<IllustrationData>.Ins.Initialize();
            BaseRequester<IllustrationRequester>.Ins.Initialize();
        }
    }
}
