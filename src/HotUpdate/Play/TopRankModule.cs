/*
 * Registers the top-rank system under system id 119. Initialize sets the id before InitSystem,
 * OnInitSystem adds the socket responder and initializes the data and requester singletons, and
 * Clean removes the function-open listener before base cleanup.
 */
using HotUpdate.Play;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class TopRankModule : SystemSingleton<TopRankModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 119;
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
            SocketModule.Ins.AddResponser<TopRankResponser>();
            ManagedSingleton<TopRankData>.Ins.Initialize();
            BaseRequester<TopRankRequester>.Ins.Initialize();
        }
    }
}
