/*
 * Starts the ad-free system. If it is already open, it may queue an enter-game step that opens it
 * and then initializes the system; otherwise it waits for the function-open event.
 */
using AOT;
using HotUpdate.Event;
using HotUpdate.Socket;

namespace HotUpdate.Play {
    public class AvoidAdvertModule : SystemSingleton<AvoidAdvertModule> {
        public override void Initialize() {
            base.Initialize();
            systemId = (int)SystemId.AVOID_ADVERT;
            InitSystem();
        }

        protected override void OnInitSystem() {
            base.OnInitSystem();
            // Month-card data and handlers are set up only when not already initialized, so the
            // month-card responser is added once.
            if (!ManagedSingleton<MonthCardData>.Ins.IsInited) {
                Singleton<SocketModule>.Ins.AddResponser<MonthCardResponser>();
                ManagedSingleton<MonthCardData>.Ins.Initialize();
                BaseRequester<MonthCardRequester>.Ins.Initialize();
            }

            Singleton<EventModule>.Ins.WatchEvent(EventId.DailyReset_System, OnDailyResetSystem);
            OnInitialize();
        }

        protected override void InitSystem() {
            if (Singleton<SystemOpener>.Ins.IsOpened((int)SystemId.AVOID_ADVERT)) {
                // The enter-game step is queued only while the IsAdFree setting is 0.
                if (ManagedSingleton<SettingData>.Ins.GetInt(SettingType.IsAdFree) == 0) {
                    Singleton<GameStateModule>.Ins.AddEnterGameTriggerLogic(EnterGameTriggerLogicType.FreeAD,
                        () => { SystemId.Open((int)SystemId.AVOID_ADVERT); });
                }

                OnInitSystem();
            }
            else {
                Singleton<EventModule>.Ins.WatchEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
                OnInitialize();
            }
        }
    }
}
