/*
 * Drives a weather Timeline from WeatherEvent messages. Start freezes the PlayableDirector at time
 * zero and subscribes, and OnDestroy disposes the subscription. State 1 plays from the start at
 * normal speed, and state 2 either rewinds frame by frame or snaps back to zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using asap.core;
using UnityEngine;
using UnityEngine.Playables;
using UniRx;

public class WeatherEvent
{
    public int State; //1开始，2结束
    public bool IsPlay;
}

public class Weather : MonoBehaviour
{
    public PlayableDirector director;
    IDisposable disposable;
    
    private void Start()
    {
        director = this.GetComponent<PlayableDirector>();
        if (director != null)
        {
            director.playOnAwake = false;
            director.extrapolationMode = DirectorWrapMode.Hold;
            director.Stop();
            director.initialTime = 0;
            director.Evaluate();

            disposable = GContext.OnEvent<WeatherEvent>().Subscribe(OnWeatherEvent);
        }
    }

    private void OnWeatherEvent(WeatherEvent e)
    {
        e.IsPlay = true;
        // Stops any running rewind so it cannot keep moving the time after a new state arrives.
        StopAllCoroutines();
        if (e.State == 1)
        {
            // 开始
            director.initialTime = 0;
            director.Evaluate();
            director.playableGraph.GetRootPlayable(0).SetSpeed(1);
            director.Play();
        }
        else if (e.State == 2)
        {
            // With a 6 s timeline, stopping at 3 s rewinds over about 3 s, while stopping at 1.5
            // s, under the 2 s third, snaps straight back.
            if(director.time > director.duration / 3f)
                StartCoroutine(PlayBackwards());
            else
            {
                director.initialTime = 0;
                director.Evaluate();
            }
        }
        else
        {
            director.initialTime = 0;
        }
    }

    IEnumerator PlayBackwards()
    {
        director.Pause();
        while (director.time > 0)
        {
            director.time -= Time.deltaTime;
            director.Evaluate();
            yield return null;
        }
        // 倒放结束后停止Timeline
        director.Stop();
    }

    private void OnDestroy()
    {
        disposable?.Dispose();
        disposable = null;
    }
}
