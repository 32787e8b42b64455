/*
 * Moves its transform to a local position set per right-hand state, either gliding over that
 * state's time or jumping there at once. It switches on each ERightState event while enabled and
 * starts in Preparing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using asap.core;
using UniRx;
using UnityEngine;
using DG.Tweening;
using GameCore;

/// <summary>
/// One inspector entry: the target local position for a state and the seconds taken to reach it.
/// </summary>
[System.Serializable]
public class RightState
{
    public ERightState state;
    public float time;
    public Vector3 pos;
}
public class HandPosController : MonoBehaviour
{
    public List<RightState> RightStateDic;

    public ERightState curERightState;

    private Coroutine coroutine;
    
    private IDisposable disposable;

    private void OnEnable()
    {
        disposable = GContext.OnEvent<ERightState>()
            .Subscribe(SetRightStateDic);
        SetRightStateDic(ERightState.Preparing);
    }
    

    /// <summary>
    /// 手姿态前提部分
    /// </summary>
    public void SetRightStateDic(ERightState state)
    {
        RightState rightState = null;

        // The first entry for the state is used; a state with no entry leaves the hand where it
        // is.
        foreach (var rs in RightStateDic)
        {
            if (rs.state == state)
            {
                rightState = rs;
                break;
            }
        }
        
        if (rightState != null)
        {
            // The running move is stopped so two lerps never fight over the position.
            if (coroutine!=null)
            {
                StopCoroutine(coroutine);
            }
            coroutine = StartCoroutine(SetRightHandTarget(rightState));
        }
    }
    

    IEnumerator SetRightHandTarget(RightState rightState)
    {
        curERightState = rightState.state;
        var pos = rightState.pos;
        var starPos = transform.localPosition;
        float time = rightState.time;
        float timer = 0;
        // Durations of 0.01 seconds or less snap; otherwise, e.g. with 0.5 seconds, each frame
        // sets the fraction timer/0.5, and Lerp clamps the last overshoot to land exactly on pos.
        if (time > 0.01f)
        {
            while (timer < time)
            {
                timer += Time.deltaTime;
                transform.localPosition = Vector3.Lerp(starPos, pos, timer / time);
                yield return null;
            }
        }
        else
        {
            transform.localPosition = pos;
        }
    }

    private void OnDisable()
    {
        // Only the event subscription is dropped here.
        disposable?.Dispose();
        disposable = null;
    }
}
