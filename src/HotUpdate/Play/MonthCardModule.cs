/*
 * Starts the month card system under system id 83. On first initialization it registers the
 * responser before initializing the data and the requester. Because the requester's Initialize
 * sends an info request at once, the reply already has a handler. Daily resets are forwarded to
 * MonthCardData.
 */
using HotUpdate.Socket;

namespace HotUpdate.Play
{
    public class MonthCardModule : SystemSingleton<MonthCardModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            systemId = 83;
            InitSystem();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            if (!ManagedSingleton<MonthCardData>.Ins.IsInited)
            {
                AOT.Singleton<SocketModule>.Ins.AddResponser<MonthCardResponser>();
                
                ManagedSingleton<MonthCardData>.Ins.Initialize();
                BaseRequester<MonthCardRequester>.Ins.Initialize();
            }
            OnInitialize();
        }
        
        protected override void OnDailyResetSystem()
        {
            base.OnDailyResetSystem();
            ManagedSingleton<MonthCardData>.Ins.OnDailyResetSystem();
        }
    }
}
