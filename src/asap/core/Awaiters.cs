using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace asap.core
{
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

            /// <summary>Called once a frame; true once the wait is over.</summary>
            internal bool Done()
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

            public Awaiter GetAwaiter() => new Awaiter(this);
        }

        public readonly struct Awaiter : INotifyCompletion
        {
            private readonly Wait wait;

            internal Awaiter(Wait wait)
            {
                this.wait = wait;
            }

            // Never done before the frame loop has looked at it, so an await always yields.
            public bool IsCompleted => false;

            public void OnCompleted(Action continuation)
            {
                Runner.Add(wait, continuation);
            }

            public void GetResult() { }
        }

        /// <summary>The component that checks the pending waits each frame.</summary>
        private sealed class Runner : MonoBehaviour
        {
            private static Runner instance;
            private readonly List<(Wait wait, Action continuation)> pending = new List<(Wait, Action)>();

            public static void Add(Wait wait, Action continuation)
            {
                if (instance == null)
                {
                    var go = new GameObject("Awaiters");
                    DontDestroyOnLoad(go);
                    instance = go.AddComponent<Runner>();
                }
                wait.Done(); // the frame of the await counts as the first one seen
                instance.pending.Add((wait, continuation));
            }

            private void Update()
            {
                var now = pending.ToArray();
                foreach (var p in now)
                {
                    if (!p.wait.Done())
                        continue;
                    pending.Remove(p);
                    try
                    {
                        p.continuation();
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
