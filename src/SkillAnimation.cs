/*
 * Base effect for skill animations that also fire follow-up animations through the owning wrapper
 * at scheduled times. node.triggeredTime and node.triggeredType are read in parallel at
 * triggeredIndex. Once the asset is loaded, due entries are played and the Update event is watched
 * to fire later ones. Releasing plays any entries not yet fired, unless trigger is false, then
 * resets the instance and hands it back to the wrapper.
 */
using System;
using AOT;
using HotUpdate;
using HotUpdate.Play;
using HotUpdate.Event;
using UnityEngine;

public abstract class SkillAnimation : Effect
{
    private bool watchedEvent;
    protected bool trigger = true;
    
    protected SkillAniWrapper wrapper;
    protected SkillAniNodeDB node;
    protected UnitBase caster;

    public SkillAniType Type { get; protected set; }

    /// <summary>
    /// Index of the next follow-up entry to fire; reset to 0 on release.
    /// </summary>
    protected int triggeredIndex;
    protected float currTime;

    protected EventModule events;

    public SkillAnimation()
    {
        events = Singleton<EventModule>.Ins;
        AutoRelease = true;
        mReuse = 15;
    }

    public override void Release()
    {
        Release(true);
    }

    public virtual void Release(bool triggered)
    {
        if(Released)
        {
            return;
        }
        DoRelease();

        // Restores the values the constructor set before the instance goes back to the wrapper.
        AutoRelease = true;
        mReuse = 15;
        // Entries not yet reached by their time still fire on release, in order, when the effect
        // ends early.
        if(trigger && triggered && node.triggeredType != null)
        {
            while (triggeredIndex < node.triggeredType.Length)
            {
                wrapper.PlayAni(node.triggeredType[triggeredIndex], excludeCastAni: false);
                triggeredIndex++;
            }
        }

        triggeredIndex = 0;
        trigger = true;
        node = null;
        caster = null;
        wrapper.OnReleaseAni(this);
        wrapper = null;
    }

    protected virtual void PlaySound()
    {
        if (string.IsNullOrEmpty(node.sound))
        {
            return;
        }
        // With noSoundSpeed set, the sound plays at speed 1; otherwise it plays at the caster
        // animator's clip speed.
        ManagedSingleton<AudioModule>.Ins.PlayDynamicSound(caster.Guid, node.sound, node.noSoundSpeed ? 1 : caster.Animator.ClipSpeed, node.noSoundSpeed);
    }

    protected override void InitObject(GameObject asset)
    {
        base.InitObject(asset);
        if (Playing && trigger)
        {
            PlaySound();
            if (node.triggeredTime == null || node.triggeredTime.Length == 0)
            {
                return;
            }
            currTime = 0;

            // An entry at time 0 fires as soon as the asset is ready, without waiting a frame.
            if(node.triggeredTime[0] == 0)
            {
                CheckTriggered();
            }
            // The Update watch is needed only if a later entry with a real animation type remains.
            if(triggeredIndex < node.triggeredType.Length && node.triggeredType[triggeredIndex] > SkillAniType.NONE)
            {
                WatchUpdateEvent();
            }
        }
    }

    protected override void OnTimeOut()
    {
        // Timing out ends the animation and still fires the remaining follow-ups.
        isTimer = false;
        Release(true);
    }

    protected override void OnStop()
    {
        base.OnStop();
        RemoveUpdateEvent();
    }

    protected override void OnError()
    {
        Release(true);
    }

    /// <summary>
    /// watchedEvent keeps the Update handler from being registered twice or removed when it is not
    /// registered.
    /// </summary>
    protected void RemoveUpdateEvent()
    {
        if (watchedEvent)
        {
            watchedEvent = false;
            events.RemoveEvent(EventUnityType.Update, OnUpdate);
        }
    }

    protected void WatchUpdateEvent()
    {
        if (!watchedEvent)
        {
            watchedEvent = true;
            events.WatchEvent(EventUnityType.Update, OnUpdate);
        }
    }

    protected void OnUpdate()
    {
        currTime += Time.deltaTime;
        CheckTriggered();
    }

    protected virtual void CheckTriggered()
    {
        // Fires every entry whose time has been reached, possibly several in one frame, and a
        // negative time marks the end. For example, with times {0, 0.5, -1}, index 0 fires on load
        // and index 1 fires when currTime reaches 0.5. The -1 then stops the Update watch.
        while(node.triggeredTime[triggeredIndex] >= 0 && node.triggeredTime[triggeredIndex] <= currTime)
        {
            wrapper.PlayAni(node.triggeredType[triggeredIndex], excludeCastAni: false);
            triggeredIndex++;
            if (node.triggeredType.Length <= triggeredIndex || node.triggeredTime[triggeredIndex] < 0)
            {
                RemoveUpdateEvent();
                return;
            }
        }
    }
}
