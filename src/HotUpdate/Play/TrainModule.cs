/*
 * Sets up the training system with system id 15. OnInitSystem loads the train and trainStage
 * tables, and FinishDBLoaded then registers TrainResponser, builds TrainData from those tables and
 * lets TrainRequester send its first request.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class TrainModule : SystemSingleton<TrainModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            this.systemId = 15;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            base.LoadDB();
            LoadDB<TrainDB>("Db/train.bytes");
            LoadDB<TrainStageDB>("Db/trainStage.bytes");
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            // The responser and TrainData come before the requester's first send, so the reply has
            // a handler and TrainInfo objects to fill.
            SocketModule.Ins.AddResponser<TrainResponser>();
            ManagedSingleton<TrainData>.Ins.Initialize();
            TrainRequester.Ins.Initialize();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
