/*
 * Starts the guild practice system. It sets the system id before InitSystem. On system init it
 * registers the socket responder and initializes the shared data and the requester. Clean removes
 * the system-open listener first.
 */
namespace HotUpdate.Play
{
    public class GuildPracticeModule : SystemSingleton<GuildPracticeModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            this.systemId = SystemDefine.GuildTrainRoom;
            this.InitSystem();
        }

        public override void Clean()
        {
            this.RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            AOT.Singleton<HotUpdate.Socket.SocketModule>.Ins.AddResponser<GuildPracticeResoponer>();
            ManagedSingleton<GuildPracticeData>.Ins.Initialize();
            BaseRequester<GuildPracticeRequester>.Ins.Initialize();
            this.OnInitialize();
        }
    }
}
