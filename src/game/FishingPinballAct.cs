/*
 * Runs the pinball event as a game act. StartAsync loads the round and event config, turns the
 * main camera orthographic at the configured size and position, spawns the configured scene
 * through Addressables, and then shows the event panel with the scene's firing pin. If no config
 * is found, it instead schedules a return to "FishingAct". StopAsync releases the scene, destroys
 * the panel, clears UI data and sets the camera back to perspective. A static disposable set and
 * event aggregator last from StartAsync to StopAsync, and the static Subscribe, GetEvent and
 * Publish helpers go through them.
 */
using asap.core;
using cfg;
using Cysharp.Threading.Tasks;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Rendering;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UniRx;
using GameCore;
using Game;

namespace game
{
    public class FishingPinballAct : AGameAct
    {
        private EventPinballDataManager m_DataManager;
        private PinballSceneController m_SceneController;

        /// <summary>
        /// Coroutine that waits the given number of seconds, then asks for this act to be unloaded
        /// in favour of "FishingAct" with the default transition panel and time.
        /// </summary>
        public IEnumerator StopActAfterWaitTime(float waitTime)
        {
            yield return new WaitForSeconds(waitTime);
            GContext.Publish(new UnloadActToNextAct("FishingAct"));
        }

        public override async Task<bool> StartAsync()
        {
            // Both statics are created fresh on each start, and the static helpers below read
            // them, so they exist before the scene or panel is created.
            disposables = new CompositeDisposable();
            eventAggregator = new EventAggregator();

            m_DataManager = GContext.container.Resolve<EventPinballDataManager>();
            m_DataManager.Init();

            // UI data is cleared before the round is set up, and InitUIData refills it only after
            // a valid config has been found.
            m_DataManager.ClearUIData();

            // 初始化一个世界
            m_DataManager.InitGameRound();

            // 继续 或者 开始一个游戏
            EventPinballMain eventPinballMain = m_DataManager.ContinueGame();

            if(eventPinballMain == null)
            {
                Debug.LogError("--- 数据出错，FishingPinballAct->StartAsync 找不到 eventPinballMain");

                // The exit goes through a 0.1 s coroutine instead of happening inline, so
                // StartAsync still finishes through base.StartAsync before the unload request is
                // published.
                StartCoroutine(StopActAfterWaitTime(0.1f));
                return await base.StartAsync();
            }

            // BGM
            if (!string.IsNullOrEmpty(eventPinballMain.Bgm))
            {
                GContext.Publish(new EventBGMSound(eventPinballMain.Bgm));
            }

            m_DataManager.InitUIData();

            // 调整相机
            var camera = Camera.main;
            camera.orthographic = true;

            camera.orthographicSize = eventPinballMain.CameraSize;
            // CameraPosition is read as x, y, z from indexes 0 to 2, so the config needs at least
            // three entries.
            camera.transform.localPosition = new Vector3(eventPinballMain.CameraPosition[0], eventPinballMain.CameraPosition[1], eventPinballMain.CameraPosition[2]);
            camera.transform.rotation = Quaternion.identity;

            // The scene comes from Addressables.InstantiateAsync, which is why StopAsync frees it
            // with ReleaseInstance.
            var go = await Addressables.InstantiateAsync(eventPinballMain.Scene).Task;

            m_SceneController = go.GetComponent<PinballSceneController>();

            var panel = await UIManager.Instance.ShowUI(m_DataManager.GetUIPanel());
            var panelComp = panel.transform.GetComponent<EventPinballPanel>();
            // The panel is shown only after the scene exists because it needs the controller's
            // FiringPin.
            panelComp.CreateFakeFiringPin(m_SceneController.FiringPin);

            return await base.StartAsync();
        }

        public override Task StopAsync()
        {
            // This is null when start exited early because no config was found.
            if(m_SceneController != null)
            {
                Addressables.ReleaseInstance(m_SceneController.gameObject);
            }

            m_SceneController = null;

            // Disposing ends every subscription made through Subscribe, and nulling the statics
            // makes later Subscribe calls return early and Publish do nothing.
            disposables.Dispose();
            disposables = null;
            eventAggregator = null;
            UIManager.Instance.DestroyUI(m_DataManager.GetUIPanel());
            m_DataManager.ClearUIData();

            // 调整相机
            var camera = Camera.main;
            // Only projection mode is reset here; the size, position and rotation set in
            // StartAsync stay as they are.
            camera.orthographic = false;
            return base.StopAsync();
        }

        protected override void OnDestroy()
        {
        }

        private static CompositeDisposable disposables;
        private static IEventAggregator eventAggregator;

        public static CompositeDisposable Disposables => disposables;

        /// <summary>
        /// Subscriptions are added to the act's disposables, so they end at StopAsync, and calls
        /// made while no act is running are ignored.
        /// </summary>
        public static void Subscribe<T>(Action<T> eventAction, string eventId = null)
        {
            if (disposables == null) return;
            var observable = eventAggregator.GetEvent<T>(eventId);
            if (observable != null)
            {
                observable.Subscribe(eventAction).AddTo(disposables);
            }
        }

        public static IObservable<T> GetEvent<T>(string eventId = null)
        {
            return eventAggregator.GetEvent<T>(eventId);
        }

        public static void Publish<T>(T evt, string eventId = null)
        {
            eventAggregator?.Publish(evt, eventId);
        }
    }
}
