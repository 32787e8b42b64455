/*
 * Registers goddess bless as system 96. When the system initializes, it loads its table, and once
 * loading finishes it sets up the response handler, the data store and the requester, which asks
 * the server for all records.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GoddessBlessModule : SystemSingleton<GoddessBlessModule>
    {
        public override void Initialize()
        {
            base.Initialize();

            systemId = 96;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }

        protected override void LoadDB()
        {
            LoadDB<GoddessBlessDB>("Db/goddessBless.bytes", true, (int)DBType.GoddessBless);
        }

        protected override void FinishDBLoaded()
        {
            // This order matters: the responder and the data dictionary must exist before the
            // requester sends GetAll, because its reply is written straight into that dictionary.
            Singleton<SocketModule>.Ins.AddResponser<GoddessBlessResponser>();
            ManagedSingleton<GoddessBlessData>.Ins.Initialize();
            BaseRequester<GoddessBlessRequester>.Ins.Initialize();
        }
    }
}
