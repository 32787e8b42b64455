// Stand-in for DOTween: Tween, the base of tweeners and sequences, with its clock (delay, loops, callbacks).
using System;
using DG.Tweening.Core.Easing;

namespace DG.Tweening
{
    public abstract class Tween
    {
        internal float timeScale = 1f;
        internal object id;
        internal object target;
        public bool isRelative;
        internal TweenCallback onUpdate;
        public TweenCallback onComplete;
        public TweenCallback onKill;
        internal TweenCallback<int> onWaypointChange;

        internal TweenCallback onStart;
        internal float delay;
        internal int loops = 1;
        internal LoopType loopType = LoopType.Restart;
        internal bool autoKill = DOTween.defaultAutoKill;
        internal bool isIndependentUpdate;
        internal UpdateType updateType = UpdateType.Normal;
        internal bool isSpeedBased;
        internal bool isRecyclable;
        internal Ease easeType = DOTween.defaultEaseType;
        internal EaseFunction customEase;
        internal float easeOvershootOrAmplitude = 1.70158f;
        internal float easePeriod;

        public bool active { get; internal set; } = true;
        internal bool isPlaying = true;
        internal bool isComplete;
        internal bool startupDone;
        internal bool playedOnce;
        internal float elapsedDelay;
        internal float duration;
        internal float position;
        internal int completedLoops;
        internal float fullPosition;
        internal Sequence sequenceParent;
        internal System.Action whenDone;

        internal bool IsSequenced => sequenceParent != null;

        /// <summary>Duration of all loops (infinite loops count as infinity).</summary>
        internal float FullDuration => loops < 0 ? float.PositiveInfinity : duration * loops;

        /// <summary>Prepares the tween on its first step (start values, duration); false if it can't run.</summary>
        internal abstract bool Startup();

        /// <summary>Applies the tween's state at the given position of one loop (already mirrored for yoyo).</summary>
        internal abstract void ApplyAt(float loopPosition, int loopIndex, bool fireCallbacks);

        /// <summary>Puts the values back at the start, no callbacks.</summary>
        internal abstract void ApplyRewind();

        internal float Ease01(float time, float dur)
        {
            return EaseManager.Evaluate(easeType, customEase, time, dur, easeOvershootOrAmplitude, easePeriod);
        }

        /// <summary>Moves the clock on by dt seconds (the frame loop's step).</summary>
        internal void Advance(float dt)
        {
            if (!active || !isPlaying || isComplete) return;
            if (elapsedDelay < delay)
            {
                elapsedDelay += dt;
                if (elapsedDelay < delay) return;
                dt = elapsedDelay - delay;
                elapsedDelay = delay;
            }
            GotoFull(fullPosition + dt, true);
        }

        /// <summary>Sends the tween to the given position of all its loops, applying values and firing callbacks.</summary>
        internal void GotoFull(float toFullPosition, bool fireCallbacks)
        {
            if (!active) return;
            if (!startupDone)
            {
                startupDone = true;
                if (!Startup()) { DOTween.KillTween(this, false); return; }
            }
            if (!playedOnce && fireCallbacks)
            {
                playedOnce = true;
                onStart?.Invoke();
                if (!active) return;
            }

            int prevLoops = completedLoops;
            bool wasComplete = isComplete;
            float total = FullDuration;
            if (toFullPosition < 0f) toFullPosition = 0f;
            if (toFullPosition >= total)
            {
                toFullPosition = total;
                completedLoops = loops;
                position = duration;
                isComplete = true;
            }
            else
            {
                isComplete = false;
                if (duration > 0f)
                {
                    completedLoops = (int)Math.Floor(toFullPosition / duration);
                    position = toFullPosition - completedLoops * duration;
                }
                else
                {
                    // A zero-length loop that repeats forever: one loop a step.
                    completedLoops = prevLoops + 1;
                    position = 0f;
                }
            }
            fullPosition = toFullPosition;

            int loopIndex = isComplete ? Math.Max(0, loops - 1) : completedLoops;
            float inLoop = isComplete ? duration : position;
            bool mirrored = loopType == LoopType.Yoyo && (loopIndex % 2 == 1);
            ApplyAt(mirrored ? duration - inLoop : inLoop, loopIndex, fireCallbacks);
            if (!active) return;

            if (fireCallbacks)
            {
                onUpdate?.Invoke();
                if (!active) return;
            }
            if (isComplete && !wasComplete)
            {
                isPlaying = false;
                onComplete?.Invoke();
                Done();
                if (autoKill && !IsSequenced) DOTween.KillTween(this, false);
            }
        }

        /// <summary>Wakes those waiting for the end (completed or killed).</summary>
        internal void Done()
        {
            var w = whenDone;
            whenDone = null;
            w?.Invoke();
        }

        /// <summary>Back to the start (and before the delay when includeDelay), values applied, no callbacks.</summary>
        internal void RewindTo0(bool includeDelay)
        {
            if (startupDone)
            {
                completedLoops = 0;
                position = 0f;
                fullPosition = 0f;
                isComplete = false;
                ApplyRewind();
            }
            if (includeDelay) elapsedDelay = 0f;
            playedOnce = false;
        }
    }

    public abstract class Tweener : Tween
    {
        /// <summary>Changes the end value and rewinds the tween without pausing it; no effect inside a sequence.</summary>
        public Tweener ChangeEndValue(object newEndValue, bool snapStartValue)
        {
            if (IsSequenced) return this;
            ChangeEnd(newEndValue, snapStartValue);
            RewindTo0(false);
            return this;
        }

        internal abstract void ChangeEnd(object newEndValue, bool snapStartValue);
    }
}
