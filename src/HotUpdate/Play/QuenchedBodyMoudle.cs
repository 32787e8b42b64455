/*
 * Registers the quenched body system. OnInitSystem loads quenchedBody.bytes, and FinishDBLoaded
 * then adds the responser, builds QuenchedBodyData and initializes the requester, which asks the
 * server for the stored counts. Clean removes the function-open listener before the base cleanup
 * runs.
 */
using AOT;
using HotUpdate.Socket;
namespace HotUpdate.Play
{
    public class QuenchedBodyMoudle: SystemSingleton<QuenchedBodyMoudle>
    {
        public override void Initialize()
        {
            base.Initialize();
          
            systemId = SystemId.QUENCHED_BODY;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void LoadDB()
        {
            LoadDB<QuenchedBodyDB>("Db/quenchedBody.bytes", false, (int) LoadLevel.Main);
        }

        protected override void FinishDBLoaded()
        {
            // The responser is added before the requester sends its first message.
            Singleton<SocketModule>.Ins.AddResponser<QuenchedBodyResponser>();
            
            ManagedSingleton<QuenchedBodyData>.Ins.Initialize();
            BaseRequester<QuenchedBodyRequester>.Ins.Initialize();
        }
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }
    }
}
