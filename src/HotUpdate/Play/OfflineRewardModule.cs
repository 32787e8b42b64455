/*
 * Holds the offline time and prize list for the offline-reward system and decides whether its
 * window may open. If the system is already open at init, it requests offline data from the
 * server. Otherwise it watches the function-open event and advances the enter-game sequence at
 * once. SetData stores the values that GetData later hands to the window.
 */
using System.Collections.Generic;
using HotUpdate.Event;

namespace HotUpdate.Play
{
    public class OfflineRewardModule : SystemSingleton<OfflineRewardModule>
    {
        private long offlineTime;
        private List<CommonItemData> offlinePrizes;

        public override void Initialize()
        {
            base.Initialize();
            systemId = SystemId.OfflineReward;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            base.Clean();
        }

        public void SetData(long time, List<CommonItemData> prizes)
        {
            offlineTime = time;
            offlinePrizes = prizes;
        }

        public void GetData(out long time, out List<CommonItemData> prizes)
        {
            time = offlineTime;
            prizes = offlinePrizes;
        }

        public void OpenOfflineReward()
        {
            // offlinePrizes stays null until SetData is called, so no window opens before data is
            // set.
            if (systemOpened && offlinePrizes != null)
            {
                WindowManager.Ins.Open<OfflineRewardWindow>(UIRootType.UI);
            }
        }

        protected override void InitSystem()
        {
            if (SystemOpener.Ins.IsOpened(SystemId.OfflineReward))
            {
                OnInitSystem();
                BaseRequester<MiscRequester>.Ins.GetOffLine();
            }
            else
            {
                EventModule.Ins.WatchEvent(EventId.System_Function_Open, OnSystemFunctionOpen);
                OnInitialize();
            }
        }

        public override void OnInitialize()
        {
            base.OnInitialize();
            // Advances the enter-game sequence. OfflineRewardWindow.DoClose makes the same call
            // when that window closes.
            GameStateModule.Ins.NextEnterGameTriggerLogic();
        }
    }
}
