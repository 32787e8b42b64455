/*
 * Opens LowOnHookWindow automatically after the player stays idle. When the setting is on, a
 * repeating timer counts ticks, while an Update handler resets the count on any touch or left
 * mouse press. Reaching LowOnHookData.CheckTime opens the window and stops the checking. Startup
 * runs in order: DB load, then data Initialize, then IsOpenLowOnHook.
 */
using AOT;
using HotUpdate.Event;
using UnityEngine;

namespace HotUpdate.Play
{
    public class LowOnHookModule : SystemSingleton<LowOnHookModule>
    {
        private bool checkingTime;
        private bool touchingScreen;
        private int checkedTime;
        /// <summary>
        /// Null while the system is not opened. The timer only starts when it is opened, so
        /// OnTimerCheckTime can read it.
        /// </summary>
        public LowOnHookData Data => !systemOpened ? null : ManagedSingleton<LowOnHookData>.Ins;
        
        public override void Initialize()
        {
            base.Initialize();
            systemId = 53;
            InitSystem();
        }

        public override void Clean()
        {
            RemoveEventOnSystemFunctionOpen();
            if(systemOpened) Timer.Clear(OnTimerCheckTime);
            base.Clean();
        }

        protected override void OnInitSystem()
        {
            base.OnInitSystem();
            LoadDB<LowOnHookDB>("Db/lowOnHook.bytes", false, 10);
        }

        protected override void FinishDBLoaded()
        {
            base.FinishDBLoaded();
            ManagedSingleton<LowOnHookData>.Ins.Initialize();
            // Runs after data Initialize, so CheckTime is already set before the timer can read
            // it.
            IsOpenLowOnHook();
            OnInitialize();
        }

        public void OpenLowOnHook()
        {
            // In these states the idle count just restarts and the timer keeps running, so a full
            // wait is needed again.
            if (Singleton<SceneController>.Ins.IsInstanceZones ||
                Singleton<WindowManager>.Ins.IsShowActiveSelf<CallDrawEffectWindow>() ||
                Singleton<WindowManager>.Ins.IsShowActiveSelf<MeditationWindow>() ||
                ManagedSingleton<Arena3V3Data>.Ins.isMatch) {
                checkedTime = 0;
                return;
            }

            // Checking stays off after the window opens, until IsOpenLowOnHook is called again.
            checkingTime = false;
            checkedTime = 0;
            Timer.Clear(OnTimerCheckTime);
            Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdateTouchScreen);
            
            Singleton<ViewManager>.Ins.Open<LowOnHookWindow>(UIRootType.SpecialTop, (object)null, true);
        }

        public void IsOpenLowOnHook()
        {
            if (!systemOpened) return;
            var autoOpenInt = ManagedSingleton<SettingData>.Ins.GetInt(SettingType.AutoSave);
            // A setting value of 1 turns checking on, and checkingTime guards against starting a
            // second timer or Update subscription.
            if (autoOpenInt == 1)
            {
                if (!checkingTime)
                {
                    checkingTime = true;
                    checkedTime = 0;
                    Singleton<EventModule>.Ins.WatchEvent(EventUnityType.Update, OnUpdateTouchScreen);
                    Timer.Loop(1, OnTimerCheckTime);
                }
            }
            else if (checkingTime)
            {
                checkingTime = false;
                checkedTime = 0;
                Timer.Clear(OnTimerCheckTime);
                Singleton<EventModule>.Ins.RemoveEvent(EventUnityType.Update, OnUpdateTouchScreen);
            }
        }

        private void OnTimerCheckTime()
        {
            if (touchingScreen) return;
            checkedTime++;
            // A CheckTime of 0 or less never opens the window. Example: with CheckTime 3, the
            // window opens on the third tick in a row without input.
            if (Data.CheckTime > 0 && checkedTime >= Data.CheckTime) OpenLowOnHook();
        }
        
        private void OnUpdateTouchScreen()
        {
            // Runs every frame, so a press between ticks still resets the count.
            touchingScreen = Input.touchCount > 0 || Input.GetMouseButton(0);
            if(touchingScreen) checkedTime = 0;
        }

    }
}
