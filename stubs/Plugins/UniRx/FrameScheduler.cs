// Stand-in for UniRx: the main-thread scheduler; timers and frame waits come due on the engine's frame loop.
using System;
using System.Collections.Generic;

namespace UniRx
{
    internal static partial class FrameScheduler
    {
        sealed class Entry
        {
            public float due;
            public int dueFrame;
            public bool byFrame;
            public bool ignoreTimeScale;
            public Action action;
            public bool cancelled;
        }

        static readonly List<Entry> entries = new List<Entry>();
        static float time, unscaledTime;
        static int frame;

        /// <summary>Reads the engine's clock (time, unscaled time, frame count) once the driver is in.</summary>
        static partial void ReadClock(ref float time, ref float unscaledTime, ref int frame);

        static partial void EnsureDriver();

        static void Now(out float t, out float ut, out int f)
        {
            t = time; ut = unscaledTime; f = frame;
            ReadClock(ref t, ref ut, ref f);
        }

        /// <summary>Runs action once frames frames have begun after this one.</summary>
        public static IDisposable AfterFrames(int frames, Action action)
        {
            EnsureDriver();
            Now(out _, out _, out int f);
            var e = new Entry { byFrame = true, dueFrame = f + Math.Max(1, frames), action = action };
            entries.Add(e);
            return Disposable.Create(() => e.cancelled = true);
        }

        /// <summary>Repeats action every period, each due time counted from the last (no drift).</summary>
        public static IDisposable Every(TimeSpan first, TimeSpan period, bool ignoreTimeScale, Action action)
        {
            var holder = new Holder();
            float p = Math.Max((float)period.TotalSeconds, 0f);
            Entry e = null;
            Action tick = null;
            tick = () =>
            {
                action();
                if (holder.IsDisposed) return;
                e = new Entry { due = e.due + p, ignoreTimeScale = ignoreTimeScale, action = tick };
                if (p <= 0f) { e.byFrame = true; Now(out _, out _, out int f); e.dueFrame = f + 1; }
                entries.Add(e);
            };
            EnsureDriver();
            Now(out float t, out float ut, out _);
            e = new Entry { due = (ignoreTimeScale ? ut : t) + (float)first.TotalSeconds, ignoreTimeScale = ignoreTimeScale, action = tick };
            entries.Add(e);
            holder.Set(Disposable.Create(() => { if (e != null) e.cancelled = true; }));
            return holder;
        }

        /// <summary>Called by the driver each frame, after the engine's clock moved on.</summary>
        internal static void Tick(float deltaTime, float unscaledDeltaTime)
        {
            time += deltaTime;
            unscaledTime += unscaledDeltaTime;
            frame++;
            Now(out float t, out float ut, out int f);
            var due = new List<Entry>();
            foreach (var e in entries)
            {
                if (e.cancelled) continue;
                if (e.byFrame ? f >= e.dueFrame : (e.ignoreTimeScale ? ut : t) >= e.due - 1e-4f) due.Add(e);
            }
            if (due.Count == 0) { entries.RemoveAll(e => e.cancelled); return; }
            entries.RemoveAll(e => e.cancelled || due.Contains(e));
            foreach (var e in due)
            {
                if (e.cancelled) continue;
                try { e.action(); }
                catch (Exception ex) { LogException(ex); }
            }
        }

        internal static Action<Exception> LogException = ex => Console.Error.WriteLine(ex);
    }

    /// <summary>A disposable that is set later; disposing it first disposes what is set at once.</summary>
    internal sealed class Holder : IDisposable
    {
        IDisposable inner;
        public bool IsDisposed { get; private set; }

        public void Set(IDisposable d)
        {
            if (IsDisposed) d?.Dispose();
            else inner = d;
        }

        public void Dispose()
        {
            if (IsDisposed) return;
            IsDisposed = true;
            var d = inner;
            inner = null;
            d?.Dispose();
        }
    }
}
