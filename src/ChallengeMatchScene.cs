/*
 * Steps a Timeline forward in 1.5-second segments. Enabling jumps to the segment before the
 * challenge's current step, and each ChallengeMatchPlayEvent plays until the end of its step,
 * where Update pauses.
 */
using UniRx;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using asap.core;
using DG.Tweening;
using Object = UnityEngine.Object;

public class ChallengeMatchScene : MonoBehaviour
{
    public PlayableDirector playableDirector;
    protected CompositeDisposable disposables = new CompositeDisposable();
    private double _targetTime;
    /// <summary>
    /// Mirrors the director's played, paused and stopped callbacks, so Update checks the target
    /// only while playing.
    /// </summary>
    private bool _isPlaying;
    
    private void Start()
    {
        playableDirector.played += OnTimelinePlayed;
        playableDirector.paused += OnTimelinePaused;
        playableDirector.stopped += OnTimelineStopped;
    }

    private void OnEnable()
    {
        _isPlaying = false;
        GContext.OnEvent<ChallengeMatchPlayEvent>()
            .Subscribe(e => OnPlay(e.step))
            .AddTo(disposables);
        
        // Step 3 starts the timeline at 3.0 seconds; steps 0 and 1 both start at 0.
        var stepNum = GContext.container.Resolve<FishingChallengeCenter>().challengeData.step - 1;
        if (stepNum < 0)
        {
            stepNum = 0;
        }
        playableDirector.initialTime = stepNum * 1.5f;
        playableDirector.time = stepNum * 1.5f;
        // Evaluate shows that frame without playing.
        playableDirector.Evaluate();
    }


    private void OnPlay(int step)
    {
        playableDirector.Play();
        // For step 4, Update pauses the timeline once it reaches 6.0 seconds.
        _targetTime = step * 1.5f;
    }
    

    private void Update()
    {
        if (_isPlaying && playableDirector.time >= _targetTime)
        {
            playableDirector.Pause();
        }
    }
    

    #region 事件处理
    private void OnTimelinePlayed(PlayableDirector director)
    {
        _isPlaying = true;
    }

    private void OnTimelinePaused(PlayableDirector director)
    {
        _isPlaying = false;
    }

    private void OnTimelineStopped(PlayableDirector director)
    {
        _isPlaying = false;
    }
    #endregion


    private void OnDisable()
    {
        // Clear disposes the subscription but leaves the container usable for the next OnEnable.
        disposables?.Clear();
    }
}
