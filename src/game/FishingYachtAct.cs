/*
 * Runs a washing-event act: StartAsync initializes the event data manager, creates a new static
 * subscription bag and event aggregator, loads the current event's garage scene additively, and
 * hides the home panel before the base start runs. StopAsync undoes this in reverse: it unloads
 * the scene, hides the event panel, disposes every subscription, nulls the shared statics and
 * clears the manager's act data. The static Subscribe, Publish and GetEvent helpers all go through
 * that shared aggregator, so they are meant for use between StartAsync and StopAsync.
 */
using System;
using System.Threading.Tasks;
using Task = System.Threading.Tasks.Task;
using asap.core;
using cfg;
using GameCore;
using UniRx;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.SceneManagement;

namespace game;

public class FishingYachtAct : AGameAct
{
    private AsyncOperationHandle<SceneInstance> asyncOperationHandle;
    private static CompositeDisposable disposables;
    private static IEventAggregator eventAggregator;

    public override async Task<bool> StartAsync()
    {
        var mgr = GContext.container.Resolve<EventWashingDataManager>();
        mgr.Init();
        mgr.InitGameData();

        disposables = new CompositeDisposable();
        eventAggregator = new EventAggregator();
        
        EventWashing eventWashing = mgr.GetCurrentEventWashing();

        // The handle is kept so StopAsync can unload exactly this scene instance, and the home
        // panel is hidden only after the load completes.
        asyncOperationHandle = Addressables.LoadSceneAsync(eventWashing.GarageID, LoadSceneMode.Additive, true);
        await asyncOperationHandle.Task;
        GContext.Publish(new HideHomePanelEvent());
        return await base.StartAsync();
    }

    public override async Task StopAsync()
    {
        await Addressables.UnloadSceneAsync(asyncOperationHandle, true).Task;
        GameCore.UIManager.Instance.HideUI(UITypes.EventWashingPanel);
        // Disposing the bag ends every subscription made through Subscribe during this act.
        disposables.Dispose();
        disposables = null;
        eventAggregator = null;
        
        var mgr = GContext.container.Resolve<EventWashingDataManager>();
        mgr.ClearActData();
        
        await base.StopAsync();
    }

    protected override void OnStopped()
    {
        base.OnStopped();
    }

    protected override void OnDestroy()
    {
    }

    public static CompositeDisposable Disposables => disposables;

    public static void Subscribe<T>(System.Action<T> eventAction, string eventId = null)
    {
        // Outside the act's lifetime both statics are null, so a subscription request is dropped
        // rather than registered.
        if (disposables == null)
        {
            return;
        }

        var observable = eventAggregator.GetEvent<T>(eventId);
        if (observable != null)
        {
            // AddTo ties the subscription to the act's bag, so it ends in StopAsync without the
            // caller disposing it.
            observable.Subscribe(eventAction).AddTo(disposables);
        }
    }

    public static IObservable<T> GetEvent<T>(string eventId = null)
    {
        return eventAggregator.GetEvent<T>(eventId);
    }

    public static void Publish<T>(T evt, string eventId = null)
    {
        // The null-conditional call makes publishing before StartAsync or after StopAsync do
        // nothing.
        eventAggregator?.Publish(evt, eventId);
    }
}
