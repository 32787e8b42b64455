// Stand-in for UniTask: the player-loop timers behind UniTask.Delay and the loop's UniTaskSynchronizationContext.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Cysharp.Threading.Tasks
{
    internal static partial class PlayerLoop
    {
        internal sealed class Entry
        {
            public float due;
            public bool ignoreTimeScale;
            public Action action;
            public bool cancelled;
        }

        static readonly List<Entry> entries = new List<Entry>();
        static float time, unscaledTime;

        static partial void ReadClock(ref float time, ref float unscaledTime);

        static partial void EnsureDriver();

        internal static Action<Exception> LogException = e => Console.Error.WriteLine(e);

        internal static Entry After(float seconds, bool ignoreTimeScale, Action action)
        {
            EnsureDriver();
            float t = time, ut = unscaledTime;
            ReadClock(ref t, ref ut);
            var e = new Entry { due = (ignoreTimeScale ? ut : t) + seconds, ignoreTimeScale = ignoreTimeScale, action = action };
            entries.Add(e);
            return e;
        }

        /// <summary>Called by the driver each frame: runs the posted callbacks, then the timers that came due.</summary>
        internal static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
            UniTaskSynchronizationContext.RunPosted();
            float t = time, ut = unscaledTime;
            ReadClock(ref t, ref ut);
            var due = entries.FindAll(e => !e.cancelled && (e.ignoreTimeScale ? ut : t) >= e.due - 1e-4f);
            entries.RemoveAll(e => e.cancelled || due.Contains(e));
            foreach (var e in due)
            {
                if (e.cancelled) continue;
                try { e.action(); }
                catch (Exception ex) { LogException(ex); }
            }
        }
    }

    /// <summary>Runs what is posted to it on the frame loop, in order, the next time the loop comes round.</summary>
    public class UniTaskSynchronizationContext : SynchronizationContext
    {
        static readonly Queue<(SendOrPostCallback, object)> queue = new Queue<(SendOrPostCallback, object)>();

        public override void Post(SendOrPostCallback d, object state)
        {
            lock (queue) queue.Enqueue((d, state));
        }

        public override void Send(SendOrPostCallback d, object state) => d(state);

        public override SynchronizationContext CreateCopy() => this;

        internal static void RunPosted()
        {
            int n;
            lock (queue) n = queue.Count;
            for (int i = 0; i < n; i++)
            {
                (SendOrPostCallback d, object state) item;
                lock (queue) item = queue.Dequeue();
                try { item.d(item.state); }
                catch (Exception ex) { PlayerLoop.LogException(ex); }
            }
        }
    }
}
