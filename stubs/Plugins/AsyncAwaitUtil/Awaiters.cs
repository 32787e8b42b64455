// Stand-in for AsyncAwaitUtil: Awaiters, waits on the engine's frame loop usable both with await and as a coroutine's yield.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Waits on the engine's frame loop, usable both with await and as a coroutine's yield: the
/// next frame, a span of game or real time, or until a condition holds.
/// </summary>
public static class Awaiters
{
    public static Wait NextFrame => new Wait(Wait.Kind.Frame, 0f, null);

    public static Wait Seconds(float seconds) => new Wait(Wait.Kind.Time, seconds, null);

    public static Wait SecondsRealtime(float seconds) => new Wait(Wait.Kind.Realtime, seconds, null);

    public static Wait Until(Func<bool> predicate) => new Wait(Wait.Kind.Until, 0f, predicate);

    /// <summary>A coroutine step that keeps going (yielding null each frame) until the wait is over.</summary>
    public sealed class Wait : IEnumerator
    {
        internal enum Kind { Frame, Time, Realtime, Until }

        private readonly Kind kind;
        private readonly float end;
        private readonly Func<bool> predicate;
        private int framesSeen;

        internal Wait(Kind kind, float seconds, Func<bool> predicate)
        {
            this.kind = kind;
            this.predicate = predicate;
            if (kind == Kind.Time)
                end = Time.time + seconds;
            else if (kind == Kind.Realtime)
                end = Time.realtimeSinceStartup + seconds;
        }

        /// <summary>Called once a frame (first in the frame it starts); true once the wait is over.</summary>
        private bool Done()
        {
            switch (kind)
            {
                case Kind.Frame: return ++framesSeen > 1;
                case Kind.Time: return Time.time >= end;
                case Kind.Realtime: return Time.realtimeSinceStartup >= end;
                default: return predicate();
            }
        }

        object IEnumerator.Current => null;

        bool IEnumerator.MoveNext() => !Done();

        void IEnumerator.Reset() { }

        /// <summary>await runs the wait as a coroutine on the frame loop; the code after it resumes there.</summary>
        public CoroutineAwaiter GetAwaiter() => new CoroutineAwaiter(this);
    }
}
