/*
 * Brings up the cultivation system under system id 91: Initialize sets the id and calls
 * InitSystem, OnInitSystem starts loading CultivateDB, and only after loading finishes are the
 * responder registered and CultivateData and CultivateRequester initialized, since CultivateData
 * reads CultivateDB rows in its own Initialize.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class CultivateModule : SystemSingleton<CultivateModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 91;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            this.LoadDB<CultivateDB>("Db/cultivate.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            Socket.SocketModule.Ins.AddResponser<CultivateResponser>();
            ManagedSingleton<CultivateData>.Ins.Initialize();
            BaseRequester<CultivateRequester>.Ins.Initialize();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
