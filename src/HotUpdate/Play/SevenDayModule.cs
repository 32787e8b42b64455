/*
 * Registers the seven-day growth-target system. Initialize sets its system id and calls
 * InitSystem, and the OnInitSystem override loads three growth tables. FinishDBLoaded wires the
 * daily-reset listener, the network responser and the data and requester singletons, then
 * announces the module as loaded. Each daily reset re-requests server state.
 */
using Google.Protobuf;
using HotUpdate.Event;
using HotUpdate.Socket;
using Proto;
using AOT;
using Spine;

namespace HotUpdate.Play
{
    public class SevenDayModule : SystemSingleton<SevenDayModule>
    {
        public override void Initialize()
        {
            base.Initialize();
            // The same 5 keys the module-initialized event fired in FinishDBLoaded and is the
            // system SevenTaskItem reopens after a jump, so these values must change together.
            systemId = 5;

            InitSystem();
        }

        protected override void LoadDB()
        {
            LoadDB<GrowingUpDB>("Db/growingUp.bytes", false, 10);
            LoadDB<GrowingUpTaskAwardDB>("Db/growingUpTaskAward.bytes", false, 10);
            LoadDB<GrowingUpScoreAwardDB>("Db/growingUpScoreAward.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            // 监听DailyReset_System事件
            EventModule.Ins.WatchEvent(EventId.DailyReset_System, OnDailyResetSystem);
            
            SocketModule.Ins.AddResponser<SevenDayResponser>();
            
            //请求当前成长目标数据
            ManagedSingleton<SevenDayData>.Ins.Initialize();
            // The data singleton is initialized before the requester.
            BaseRequester<SevenDayRequester>.Ins.Initialize();

            // 触发对应模块加载完成事件
            EventModule.Ins.TriggerEvent(DynamicEvents.GetDynamicEvent(DynamicEvents.ModuleInitializedEventKey, 5));
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            RemoveEventOnDailyResetSystem();
            
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB();
        }

        #region Daily Reset

        protected override void OnDailyResetSystem()
        {
            base.OnDailyResetSystem();

            //请求当前成长目标数据
            BaseRequester<SevenDayRequester>.Ins.GetInfo();
            //获取累计击杀O次任务数据
            ManagedSingleton<SevenDayData>.Ins.GetListenKillCount();
        }

        #endregion
    }
}
