/*
 * Runs the potion event act. StartAsync prepares level data, loads the sprite atlas named by the
 * current potion's config and hands it to the data manager. It then loads the "potion" scene
 * additively and waits until both static flags, IsInitControllerComplete and IsInitPanelComplete,
 * have been set true through their setters. After that it hides the home panel. StopAsync syncs
 * data, destroys the panel, unloads the scene, releases the atlas and clears the data. A static
 * disposable set and event aggregator back the static Subscribe, GetEvent and Publish helpers
 * while the act runs.
 */
using asap.core;
using cfg;
using Cysharp.Threading.Tasks;
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using UniRx;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;
using UnityEngine.U2D;

namespace game
{
    public class FishingPotionAct : AGameAct
    {

        AsyncOperationHandle<SceneInstance> asyncOperationHandle;
        AsyncOperationHandle<SpriteAtlas> spriteAtlasHandler;

        private EventPotionDataManager m_DataManager;
        public static bool IsInitControllerComplete { get { return m_IsInitControllerComplete; } set { m_IsInitControllerComplete = value; } }
        public static bool IsInitPanelComplete { get { return m_IsInitPanelComplete; } set { m_IsInitPanelComplete = value; } }

        private static bool m_IsInitControllerComplete = false;
        private static bool m_IsInitPanelComplete = false;
        public override async Task<bool> StartAsync()
        {
            // Both flags are reset on every start so that a true value left from an earlier run
            // cannot end the wait loop early.
            m_IsInitControllerComplete = false;
            m_IsInitPanelComplete = false;
            disposables = new CompositeDisposable();
            eventAggregator = new EventAggregator();

            m_DataManager = GContext.container.Resolve<EventPotionDataManager>();
            m_DataManager.Init();
            m_DataManager.FixPotionData();
            m_DataManager.InitLevel();
            var config = m_DataManager.GetEventPotionMain(m_DataManager.PotionData.PotionID);
            spriteAtlasHandler = Addressables.LoadAssetAsync<SpriteAtlas>(config.Atlas);
            // The atlas is awaited and stored on the data manager before the scene load begins.
            await spriteAtlasHandler.Task;
            m_DataManager.SpriteAtlas = spriteAtlasHandler.Result;

            // An additive load keeps the scenes already open; activateOnLoad is true and priority
            // is 100, and the handle is kept for UnloadSceneAsync.
            asyncOperationHandle = Addressables.LoadSceneAsync("potion", LoadSceneMode.Additive, true, 100);

            await asyncOperationHandle.Task;

            // Each pass yields once; the loop has no time limit, so StartAsync waits for as long
            // as either flag stays false.
            while(!m_IsInitControllerComplete || !m_IsInitPanelComplete)
            {
                await Task.Yield();
                
            }

            GContext.Publish(new HideHomePanelEvent());

            return await base.StartAsync();
        }

        public override async Task StopAsync()
        {
            // Data is synced before the panel and scene are torn down and before ClearData wipes
            // it.
            m_DataManager.SyncData();
            GameCore.UIManager.Instance.DestroyUI(m_DataManager.GetUIPanel());

            // The scene unload is awaited first, and only then is the atlas released.
            await Addressables.UnloadSceneAsync(asyncOperationHandle, true).Task;
            Addressables.Release(spriteAtlasHandler);

            m_DataManager.ClearData();
            disposables.Dispose();
            disposables = null;
            eventAggregator = null;
            await base.StopAsync();
        }

        protected override void OnDestroy()
        {

        }

        private static CompositeDisposable disposables;
        private static IEventAggregator eventAggregator;

        public static CompositeDisposable Disposables => disposables;

        /// <summary>
        /// Handlers are tied to the act's disposables and end at StopAsync; before StartAsync or
        /// after StopAsync the call is ignored.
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
