/*
 * Drives a building's staged construction through an array of PlayableDirector timelines. Each
 * stage plays from a start time and stops at a target time, where Update pauses it and snaps it
 * into place. Show picks the director for the camp's stage, and OnUpgradeBuilding then plays,
 * pauses or resumes it, or moves to a new segment through SetCurrentTimeLine. That method sets
 * _targetTime and, when evaluating, makes that director the current one. When Update reaches the
 * target it sets CanContinue on the stored upgrade data. The fix and fade directors run apart from
 * the stages.
 */
using System;
using GameCore;
using UnityEngine;
using UnityEngine.Playables;

public class Building : MonoBehaviour
{
    //根据阶段继续timeline
    public PlayableDirector[] directors;

    /// <summary>
    /// When not assigned, fix is looked up as the PlayableDirector on a sibling object named "Fix"
    /// under the same parent.
    /// </summary>
    public PlayableDirector fix;
    public PlayableDirector fade;

    double _targetTime;
    PlayableDirector _currentDirector;

    OnUpgradeBuildingData _upgradeBuildingData;

    void Awake()
    {
        if (!fix && transform.parent)
        {
            fix = transform.parent.Find("Fix")?.GetComponent<PlayableDirector>();
        }

        if (directors != null && directors.Length > 0)
        {
            foreach (var director in directors)
            {
                // Rewinding each stage to 0 and evaluating it shows every stage at its first frame
                // from the start.
                director.initialTime = 0;
                director.Evaluate();
            }
        }
    }

    public void SetTimelineDone(int index)
    {
        // An index past the end is clamped to the last stage, so index 5 with 3 directors uses
        // directors[2].
        if (index >= directors.Length)
        {
            index = directors.Length - 1;
        }

        var director = directors[index];
        // Moves to the last frame and stores it as initialTime, so a later play or evaluate shows
        // the stage fully built.
        director.time = director.duration;
        director.initialTime = director.time;
    }

    public void SetCurrentTimeLine(int index, float startTime, float duration, bool evaluate)
    {
        if (index >= directors.Length)
        {
            index = directors.Length - 1;
        }

        var director = directors[index];
        // Without evaluate the stage is rewound to 0 first, so the check below always compares
        // against 0.
        if (!evaluate)
        {
            director.time = 0;
            director.initialTime = 0;
        }

        // A stage already at or past the segment end is left alone, and _targetTime and
        // _currentDirector keep their old values. Example: time 5, start 2, duration 3 gives 5 >=
        // 5 and returns.
        if (director.time >= startTime + duration)
        {
            return;
        }

        director.time = startTime;
        director.initialTime = startTime;
        _targetTime = startTime + duration;
        // The target is clamped to the clip length: start 8 and duration 5 on a 10 s clip give a
        // target of 10.
        if (_targetTime > director.duration)
        {
            _targetTime = (float)director.duration;
        }

        // Only an evaluated segment becomes the director that Update watches and that
        // OnUpgradeBuilding drives.
        if (evaluate)
        {
            director.Evaluate();
            _currentDirector = director;
        }
    }

    public void EvaluateAllDrictors()
    {
        for (int i = 0; i < directors.Length; i++)
        {
            directors[i].Evaluate();
        }
    }

    public void Show(CampData campData)
    {
        if (_currentDirector != null)
        {
            _currentDirector.Pause();
        }

        // TimelineId indexes directors directly, with no clamping, and the previous director is
        // only paused.
        _currentDirector = directors[campData.TimelineId];
        _currentDirector.gameObject.SetActive(true);
        _currentDirector.Evaluate();
    }

    public void ShowFix()
    {
        if (fix != null)
        {
            fix.initialTime = 0;
            fix.Evaluate();
            fix.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("fix is null");
        }
    }

    public void OnUpgradeBuilding(OnUpgradeBuildingData data)
    {
        switch (data.type)
        {
            case EBuildingType.UpgradeBuilding:
                // Needs _currentDirector from Show or SetCurrentTimeLine. The speed goes on the
                // graph's root playable after Play has built the graph. The data is kept so Update
                // can set CanContinue.
                _currentDirector.Play();
                _currentDirector.playableGraph.GetRootPlayable(0).SetSpeed(data.Speed);
                _upgradeBuildingData = data;
                break;
            case EBuildingType.Pause:
                _currentDirector.Pause();
                break;
            case EBuildingType.Continue:
                _currentDirector.Resume();
                break;
            case EBuildingType.Next:
              OnNext(data.TimelineId, data.StartTime, data.Duration);
                break;
            default:
                return;
        }
       
    }

    void OnNext(int TimelineId, float startTime, float duration)
    {
        SetCurrentTimeLine(TimelineId, startTime, duration, true);
    }

    public async void OnFix(OnUpgradeBuildingFix onUpgradeBuildingFix, Action onFixed)
    {
        if (fix)
        {
            fix.Play();
            // Waits the fix clip's full length in seconds. fix is checked again afterwards because
            // the object may be destroyed during the wait.
            await Awaiters.Seconds((float)fix.duration);
          
            if (fix)
            {
                fix.Stop();
                fix.gameObject.SetActive(false);
            }
        }

        // If fix is missing, the task completes at once and onFixed is still called.
        onUpgradeBuildingFix.ts.SetResult(true);
        onFixed?.Invoke();
    }
  
    public double Fade()
    {
        if (fade == null)
        {
            return 0;
        }
    
        fade.time = 0;
        fade.initialTime = 0;
        // Clearing _currentDirector stops Update from pausing any stage during the fade. The
        // caller gets the fade length to wait on, or 0 when there is no fade.
        _currentDirector = null;
        fade.Play();
        return fade.duration;
    }

    void Update()
    {
        if (_currentDirector == null) return;
        // Only a playing director within 0.001 s of the target is paused and snapped. Example:
        // target 4.0 and time 3.9995 gives a difference of 0.0005, so it stops at exactly 4.0.
        if (_currentDirector.state == PlayState.Playing && _targetTime - _currentDirector.time < 0.001f)
        {
            _currentDirector.Pause();
            _currentDirector.time = _targetTime;

            if (_upgradeBuildingData != null)
            {
                _upgradeBuildingData.CanContinue = true;
                _upgradeBuildingData = null;
            }
        }
    }
}
