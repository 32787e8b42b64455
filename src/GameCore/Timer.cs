using System;
using System.Collections.Generic;
using UnityEngine;

namespace GameCore
{
    public interface ITimer
    {
        bool isDone { get; }
        void Cancel();
    }

    /// <summary>
    /// A countdown run by the timer manager each frame: onUpdate gets the seconds elapsed, and
    /// onComplete runs once the duration has passed (again and again when looped). A timer attached
    /// to a component ends when that component is destroyed. Game time is used unless useRealTime
    /// (or ignoreTimeScale) asks for unscaled time.
    /// </summary>
    public class Timer : ITimer
    {
        private static readonly List<Timer> timers = new List<Timer>();
        private static TimerManager manager;

        public float duration { get; private set; }
        public bool isLooped { get; set; }
        public bool isCompleted { get; private set; }
        public bool isCancelled { get; private set; }
        public bool usesRealTime { get; private set; }
        public bool isDone => isCompleted || isCancelled || ownerDestroyed;

        private readonly Action onComplete;
        private readonly Action<float> onUpdate;
        private readonly MonoBehaviour owner;
        private readonly bool hasOwner;
        private float startTime;

        private bool ownerDestroyed => hasOwner && owner == null;

        private Timer(float duration, Action onComplete, Action<float> onUpdate, bool isLooped, bool useRealTime, MonoBehaviour owner)
        {
            this.duration = duration;
            this.onComplete = onComplete;
            this.onUpdate = onUpdate;
            this.isLooped = isLooped;
            usesRealTime = useRealTime;
            this.owner = owner;
            hasOwner = owner != null;
            startTime = Now;
        }

        /// <summary>Creates the object that runs the timers; it lives for the whole session.</summary>
        public static void Create()
        {
            if (manager != null)
                return;
            var go = new GameObject("TimerManager");
            UnityEngine.Object.DontDestroyOnLoad(go);
            manager = go.AddComponent<TimerManager>();
        }

        public static Timer Register(float duration, Action onComplete, Action<float> onUpdate = null, bool isLooped = false, bool useRealTime = false, MonoBehaviour autoDestroyOwner = null)
        {
            Create();
            var timer = new Timer(duration, onComplete, onUpdate, isLooped, useRealTime, autoDestroyOwner);
            timers.Add(timer);
            return timer;
        }

        public void Cancel()
        {
            isCancelled = true;
        }

        public float GetTimeElapsed() => isDone ? duration : Now - startTime;

        private float Now => usesRealTime ? Time.realtimeSinceStartup : Time.time;

        private void Update()
        {
            if (isDone)
                return;
            onUpdate?.Invoke(GetTimeElapsed());
            if (Now - startTime < duration)
                return;
            onComplete?.Invoke();
            if (isLooped)
                startTime = Now;
            else
                isCompleted = true;
        }

        private sealed class TimerManager : MonoBehaviour
        {
            private void Update()
            {
                foreach (var timer in timers.ToArray())
                {
                    try
                    {
                        timer.Update();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
                timers.RemoveAll(t => t.isDone);
            }
        }
    }

    public static class TimerExtensions
    {
        /// <summary>Starts a timer that ends with owner: destroying owner cancels it.</summary>
        public static Timer AttachTimer(this MonoBehaviour owner, float duration, Action onComplete, Action<float> onUpdate = null,
            bool isLooped = false, bool useRealTime = false, bool ignoreTimeScale = false, bool unscaleTimeIfPaused = false)
        {
            return Timer.Register(duration, onComplete, onUpdate, isLooped, useRealTime || ignoreTimeScale || unscaleTimeIfPaused, owner);
        }
    }
}
