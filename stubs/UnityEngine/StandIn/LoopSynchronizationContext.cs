// Stand-in for Unity: the player's SynchronizationContext, which runs posted await continuations on the main thread during the frame.
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine.StandIn
{
    public sealed class LoopSynchronizationContext : SynchronizationContext
    {
        private readonly object gate = new object();
        private List<(SendOrPostCallback callback, object state)> queue = new List<(SendOrPostCallback, object)>();
        private int loopThreadId = -1;

        internal void BindToCurrentThread() => loopThreadId = Environment.CurrentManagedThreadId;

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Queues the callback; it runs during the next frame on the loop's thread.</summary>
        public override void Post(SendOrPostCallback d, object state)
        {
            lock (gate)
                queue.Add((d, state));
        }

        /// <summary>Runs at once on the loop's thread; from another thread, waits until the loop has run it.</summary>
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Environment.CurrentManagedThreadId == loopThreadId)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(_ =>
                {
                    try
                    {
                        d(state);
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    finally
                    {
                        done.Set();
                    }
                }, null);
                done.Wait();
                if (error != null)
                    throw error;
            }
        }

        /// <summary>Runs what was posted before this call; what those callbacks post runs next frame.</summary>
        internal void RunPending()
        {
            List<(SendOrPostCallback callback, object state)> run;
            lock (gate)
            {
                if (queue.Count == 0)
                    return;
                run = queue;
                queue = new List<(SendOrPostCallback, object)>();
            }
            foreach (var (callback, state) in run)
            {
                try
                {
                    callback(state);
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }
    }
}
