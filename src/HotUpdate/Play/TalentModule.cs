/*
 * Sets up the talent system: Initialize sets SystemId.TALENT and starts loading Db/talent.bytes.
 * Once the data has loaded, it adds the TalentResponser, initializes TalentData and then
 * TalentRequester, whose Initialize asks the server for all talent state.
 */
using HotUpdate.Socket;
using AOT;

namespace HotUpdate.Play
{
    public class TalentModule : SystemSingleton<TalentModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = SystemId.TALENT;  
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
            LoadDB<TalentDB>("Db/talent.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            Singleton<SocketModule>.Ins.AddResponser<TalentResponser>();

            ManagedSingleton<TalentData>.Ins.Initialize();
            BaseRequester<TalentRequester>.Ins.Initialize();
        }
    }
}
