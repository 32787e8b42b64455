/*
 * Drives the game's top-level switch between the login state and the in-game state, and does the
 * one-time startup wiring. Initialize calls InitGame, which sets the hardware grade from two
 * SundryClientDB strings, starts the UI, audio, socket and scene singletons, and hooks the quit
 * prompt and quit handler. IntoState ignores a request for the current state; otherwise it runs
 * the old state's exit routine, stores the new state, then runs the new state's enter routine.
 * Only Login and Game have routines. Entering Game resets a queue of enter-game trigger callbacks,
 * which callers fill with AddEnterGameTriggerLogic and step through in ascending type order with
 * NextEnterGameTriggerLogic.
 */
using System;
using System.Collections.Generic;
using AOT;
using HotUpdate.Asset;
using HotUpdate.Event;
using HotUpdate.Render;
using HotUpdate.Socket;
using HotUpdate.UI;
using UnityEngine;

namespace HotUpdate.Play
{
    public class GameStateModule : Singleton<GameStateModule>
    {
        /// <summary>
        /// Only IntoState and ClearState change this value.
        /// </summary>
        public GameState State { get; private set; }

        public override void Initialize()
        {
            InitGame();
        }

        public void ClearState()
        {
            // ClearState runs no exit routine. After it, a call to IntoState(Login) or
            // IntoState(Game) runs only that state's enter routine, because None matches no exit
            // case.
            this.State = GameState.None;
        }

        public void IntoState(GameState state)
        {
            // Asking for the current state does nothing, so an enter or exit routine never runs
            // twice in a row for the same state.
            if (state != this.State)
            {
                LogUtil.LogInfo($"进入游戏状态：新状态={state}，旧状态={this.State}");
                // The exit routine runs against the old state before State is overwritten. States
                // other than Login and Game have no exit work.
                switch (this.State)
                {
                    case GameState.Login:
                        this.ExitStateLogin();
                        break;
                    case GameState.Game:
                        this.ExitStateGame();
                        break;
                }
                // State is stored before the enter routine runs, so anything that routine triggers
                // and that reads State sees the new value.
                this.State = state;
                switch (state)
                {
                    case GameState.Login:
                        this.EnterStateLogin();
                        break;
                    case GameState.Game:
                        this.EnterStateGame();
                        break;
                }
            }
        }

        private void InitGame()
        {
            // 初始化硬件档次
            string[] vk = null;
            string[] pk = null;
            // Entries 35 and 36 are each lower-cased and split on '='. If an entry is missing or
            // its string is empty, its array stays null and is passed to
            // Device.InitHardwareGradeInfo as null.
            SundryClientDB sDB = DB.Get<SundryClientDB>(35);
            if (sDB != null && !string.IsNullOrEmpty(sDB.strintValue))
            {
                vk = sDB.strintValue.ToLower().Split('=', StringSplitOptions.None);
            }

            sDB = DB.Get<SundryClientDB>(36);
            if (sDB != null && !string.IsNullOrEmpty(sDB.strintValue))
            {
                pk = sDB.strintValue.ToLower().Split('=', StringSplitOptions.None);
            }

            Device.InitHardwareGradeInfo(vk, pk);


            Singleton<UIAtlas>.Ins.Initialize();
            UIStaticTemplate.Initialize();
            AnimationCurveUtil.Initialize();
            ManagedSingleton<AudioModule>.Ins.Initialize();
            Singleton<SocketModule>.Ins.Initialize();
            UnitPendants.Bind();

            Singleton<SceneModule>.Ins.Initialize(Bootstraps.Ins.SceneCamera);
            // UIController toggles the scene camera only through this callback, which forwards the
            // flag to CameraManager.ChangeCameraEnabled.
            Singleton<UIController>.Ins.SetSceneCameraEnabledAction((enabled) =>
            {
                Singleton<CameraManager>.Ins.ChangeCameraEnabled(enabled);
            });
            // The quit prompt opens a two-button confirm window on the Top root. Only its OK
            // action calls QuitHelper.Quit.
            QuitHelper.QuitTips = () =>
            {
                Singleton<UIController>.Ins.OpenWindow<PopConfirmWindow>(UIRootType.Top, new PopConfirmWindow.Data
                {
                    popType = PopType.Double,
                    title = Singleton<Lang>.Ins.Get("提示"),
                    des = Singleton<Lang>.Ins.Get("确认退出游戏"),
                    okAC = QuitHelper.Quit
                });
            };
            // Because this handler is added with +=, each run of InitGame adds one more handler
            // that closes the socket connection when quitting.
            QuitHelper.Quitting += () =>
            {
                Singleton<SocketConnecter>.Ins.Close();
            };
        }

        /// <summary>
        /// Leaving login clears queued windows, closes all windows and views, and re-enables the
        /// scene camera that EnterStateLogin disabled.
        /// </summary>
        private void ExitStateLogin()
        {
            Singleton<QueueWindowModule>.Ins.Clear();
            Singleton<WindowManager>.Ins.CloseAll(true);
            Singleton<ViewManager>.Ins.CloseAll();
            Bootstraps.Ins.SceneCamera.enabled = true;
        }

        /// <summary>
        /// Registers the socket responders used from login onward and turns asset clearing off
        /// while login is shown. EnterStateGame turns it back on.
        /// </summary>
        private void EnterStateLogin()
        {
            Singleton<HomePage>.Ins.ShowFinish();
            Singleton<HomePage>.Ins.ShowBottom();
            Singleton<SocketModule>.Ins.AddResponser<DebugResponser>();
            Singleton<SocketModule>.Ins.AddResponser<LoginResponser>();
            Singleton<SocketModule>.Ins.AddResponser<MiscResponser>();
            Singleton<SocketModule>.Ins.AddResponser<ReviveResponser>();
            Singleton<SocketModule>.Ins.AddResponser<ServerResponser>();
            Singleton<Ticker>.Ins.Initialize();
            Singleton<PostProcessManager>.Ins.Initialize();
            AssetReleaseRule.SetClearEnabled(false);
            Bootstraps.Ins.SceneCamera.enabled = false;
        }

        /// <summary>
        /// Tears down the game session in a fixed order. HomePage moves back under the UI canvas, a
        /// Load_Start event fires, managers, scene and self data are cleaned, windows and views
        /// close, server time is cleaned, and finally SingletonManager cleans all singletons.
        /// </summary>
        private void ExitStateGame()
        {
            Singleton<HomePage>.Ins.SetParent(Container.GetCanvas(UIRootType.UI));
            Singleton<EventModule>.Ins.TriggerEvent(LoadEvent.Load_Start, null, true);
            Singleton<SystemOpener>.Ins.Clean();
            Singleton<LimitPrizeManager>.Ins.Clean();
            Singleton<HDManager>.Ins.Clean();
            Singleton<LoaderModule>.Ins.ClearLoader();
            Singleton<Escrower>.Ins.Clean();
            Singleton<SceneModule>.Ins.Clear();
            GlobalModule.SelfData.Clean();
            Singleton<PostProcessManager>.Ins.Clean();
            Singleton<QueueWindowModule>.Ins.Clear();
            Singleton<WindowManager>.Ins.CloseAll(true);
            Singleton<ViewManager>.Ins.CloseAll();
            Singleton<ServerTime>.Ins.Clean();
            Singleton<SingletonManager>.Ins.CleanAllSingleton();
        }

        /// <summary>
        /// While in game, HomePage sits under the Top canvas. The trigger queue is reset before
        /// ServerTime and GameIniter start, so triggers added during game initialization go into a
        /// fresh queue.
        /// </summary>
        private void EnterStateGame()
        {
            Singleton<HomePage>.Ins.SetParent(Container.GetCanvas(UIRootType.Top));
            this.ClearEnterGameTriggerLogic();
            TipsUtils.CloseWaitTip();
            Singleton<ServerTime>.Ins.Initialize();
            Singleton<GameIniter>.Ins.Initialize();
            AssetReleaseRule.SetClearEnabled(true);
        }

        #region EnterGameTriggerLogic
        /// <summary>
        /// Maps each trigger type, an EnterGameTriggerLogicType value, to at most one pending
        /// callback. Initial capacity is EnterGameTriggerLogicType.Max.
        /// </summary>
        private readonly Dictionary<int, Action> enterGameTriggerLogics = new Dictionary<int, Action>(EnterGameTriggerLogicType.Max);
        /// <summary>
        /// The highest trigger type the queue has advanced to. -1 means NextEnterGameTriggerLogic
        /// has not advanced since the last clear.
        /// </summary>
        private int triggerLogicType = -1;
        public void ClearEnterGameTriggerLogic()
        {
            this.triggerLogicType = -1;
            this.enterGameTriggerLogics.Clear();
        }
        /// <summary>
        /// If the queue has already reached or passed this type, the callback runs immediately
        /// instead of being stored. A second callback for a type that is still pending is dropped.
        /// Example: with triggerLogicType at 1, adding FreeAD (1) runs at once, while adding Guide
        /// (6) is stored.
        /// </summary>
        public void AddEnterGameTriggerLogic(int type, Action trigger)
        {
            if (this.triggerLogicType >= type)
            {
                trigger();
                return;
            }
            if (this.enterGameTriggerLogics.ContainsKey(type))
                return;
            this.enterGameTriggerLogics.Add(type, trigger);
        }
        /// <summary>
        /// Raises triggerLogicType by one and runs the callback stored for that type. Empty types
        /// are skipped by recursion until a stored one is found. Stored keys are always above the
        /// counter, so the recursion stops. Each call runs at most one callback; with nothing
        /// stored it returns and the counter stays put. Example: only 2 and 5 stored, counter -1.
        /// The first call passes 0 and 1 and runs 2; the next passes 3 and 4 and runs 5.
        /// </summary>
        public void NextEnterGameTriggerLogic()
        {
            if (this.enterGameTriggerLogics.Count <= 0)
                return;
            this.triggerLogicType++;
            if (this.enterGameTriggerLogics.TryGetValue(this.triggerLogicType, out Action action))
            {
                // The entry is removed before the callback runs, so the callback can call
                // NextEnterGameTriggerLogic or AddEnterGameTriggerLogic without meeting its own
                // entry.
                this.enterGameTriggerLogics.Remove(this.triggerLogicType);
                action();
            }
            else
            {
                this.NextEnterGameTriggerLogic();
            }
        }
        #endregion
    }

    /// <summary>
    /// Trigger types for the enter-game queue; lower values run first. Max serves as the
    /// dictionary's initial capacity. These are static mutable fields, not constants.
    /// </summary>
    public static class EnterGameTriggerLogicType
    {
        public static int GameNotice = 0;
        public static int FreeAD = 1;
        public static int OfflineReward = 2;
        public static int FestiveSignCheckIn = 3;
        public static int DailyCheckIn = 4;
        public static int SelectChest = 5;
        public static int Guide = 6;
        public static int Max = 7;
    }
}
