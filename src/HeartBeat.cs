/*
 * Sends a "HeartBeat" tracking event with the current FPS at a configured interval while the
 * fishing stage is loaded and the app has focus. Init subscribes to completed loads of
 * "FishingStage" and to focus changes. Both paths start the loop in StartHeartBeat with a fresh
 * CancellationTokenSource held in tokenSource, and losing focus cancels that source.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using asap.core;
using UniRx;
using UnityEngine;

public class HeartBeat
{
    [Inject] public IStageService stageService { get; set; }
    [Inject] public IConfig config { get; set; }
    
    private IDisposable disposable;
    private CancellationTokenSource tokenSource;
    
    public void Init()
    {
        disposable = GContext.OnEvent<StageLoadEvent>().Where(e => e.state == EStageLoadState.End && e.stageId == "FishingStage").Subscribe(OnFishingStageLoad);
        Application.focusChanged += OnFocusChanged;
    }

    private void OnFocusChanged(bool focused)
    {
        if (focused)
        {
            // A null tokenSource means no loop is running. The stage check keeps a focus regain
            // from starting a heartbeat before the fishing stage exists.
            if (tokenSource == null)
            {
                var s = stageService.GetStage("FishingStage");
                if (s != null)
                {
                    tokenSource = new CancellationTokenSource();
                    StartHeartBeat(tokenSource.Token);
                }
            }
        }
        else
        {
            tokenSource?.Cancel();
            // Clearing the field lets the next focus gain start a new loop. The cancelled loop
            // only sees the cancellation at its next check, after the current delay ends, because
            // Task.Delay is not given the token.
            tokenSource = null;
        }
    }

    private void OnFishingStageLoad(StageLoadEvent @event)
    {
        // Disposing the subscription means only the first matching load starts a loop here; later
        // restarts come from OnFocusChanged.
        disposable.Dispose();
        tokenSource = new CancellationTokenSource();
        StartHeartBeat(tokenSource.Token);
    }

    private async void StartHeartBeat(CancellationToken token)
    {
        // The config value is in seconds and is truncated to int, so 60.0 gives a 60000 ms delay.
        var interval = (int)config.GetFloat("HeartBeat", 60f);
        try
        {
            while(!token.IsCancellationRequested)
            {
                using(var e = GEvent.TackEvent("HeartBeat", false))
                {
                    e.AddContent("FPS", game.RootCtx.fps);
                }
                await Task.Delay(interval * 1000);
            }
        }
        catch (Exception)
        {
        }
    }
}
