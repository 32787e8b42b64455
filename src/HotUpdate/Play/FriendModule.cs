/*
 * Sets up the friend feature of the social system: on system init it registers FriendResponser
 * with the socket module, initializes FriendData, exposes it as Data and asks the server for the
 * friend list.
 */
using AOT;
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class FriendModule : SystemSingleton<FriendModule>
    {
        public FriendData Data { get; private set; }

        public override void Initialize()
        {
            base.Initialize();
            systemId = ESystemID.Social;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        /// <summary>
        /// Timer callback for a search that gets no reply in time. It marks the search failed so a
        /// late Search_Ok is ignored, clears the name and shows the not-found tip. FriendResponser
        /// cancels this timer when a reply arrives first.
        /// </summary>
        public void OnTimerSearch()
        {
            ManagedSingleton<FriendData>.Ins.SearchFailed = true;
            ManagedSingleton<FriendData>.Ins.SearchName = string.Empty;
            TipsUtils.OpenTips(Singleton<Lang>.Ins.Get("查找不到对应的玩家"));
        }

        /// <summary>
        /// The responser is registered and the lists are created before Get is sent, so the Get_Ok
        /// reply has a handler and lists to fill.
        /// </summary>
        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            Singleton<SocketModule>.Ins.AddResponser<FriendResponser>();
            ManagedSingleton<FriendData>.Ins.Initialize();
            Data = ManagedSingleton<FriendData>.Ins;
            FriendRequester.Ins.Get();
        }
    }
}
