// Stand-in for DOTween: the DOTween entry class (To, Sequence, Kill) and the list of running tweens it steps each frame.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static partial class DOTween
    {
        public static float timeScale = 1f;
        public static bool defaultAutoKill = true;
        public static Ease defaultEaseType = Ease.OutQuad;

        static readonly List<Tween> running = new List<Tween>();
        static readonly List<Tween> stepping = new List<Tween>();

        /// <summary>Where an exception thrown while a tween steps is reported (the engine's log once the driver is up).</summary>
        internal static Action<Exception> logException = e => Console.Error.WriteLine(e);

        static partial void EnsureDriver();

        /// <summary>True when the tween's target is an engine object that has been destroyed.</summary>
        static partial void TargetGone(Tween t, ref bool gone);

        internal static T Add<T>(T t) where T : Tween
        {
            EnsureDriver();
            running.Add(t);
            return t;
        }

        public static Sequence Sequence()
        {
            return Add(new Sequence());
        }

        public static TweenerCore<float, float, FloatOptions> To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return Add(new TweenerCore<float, float, FloatOptions>(new FloatPlugin(), getter, setter, endValue, duration));
        }

        public static TweenerCore<int, int, NoOptions> To(DOGetter<int> getter, DOSetter<int> setter, int endValue, float duration)
        {
            return Add(new TweenerCore<int, int, NoOptions>(new IntPlugin(), getter, setter, endValue, duration));
        }

        public static TweenerCore<long, long, NoOptions> To(DOGetter<long> getter, DOSetter<long> setter, long endValue, float duration)
        {
            return Add(new TweenerCore<long, long, NoOptions>(new LongPlugin(), getter, setter, endValue, duration));
        }

        public static TweenerCore<ulong, ulong, NoOptions> To(DOGetter<ulong> getter, DOSetter<ulong> setter, ulong endValue, float duration)
        {
            return Add(new TweenerCore<ulong, ulong, NoOptions>(new UlongPlugin(), getter, setter, endValue, duration));
        }

        public static TweenerCore<T1, T2, TPlugOptions> To<T1, T2, TPlugOptions>(ABSTweenPlugin<T1, T2, TPlugOptions> plugin,
            DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration) where TPlugOptions : struct, IPlugOptions
        {
            return Add(new TweenerCore<T1, T2, TPlugOptions>(plugin, getter, setter, endValue, duration));
        }

        /// <summary>Kills the tweens whose id or target is targetOrId; returns how many.</summary>
        public static int Kill(object targetOrId, bool complete = false)
        {
            if (targetOrId == null) return 0;
            int n = 0;
            foreach (var t in running.ToArray())
            {
                if (!t.active || t.IsSequenced) continue;
                if (Equals(t.id, targetOrId) || (t.target != null && Equals(t.target, targetOrId)))
                {
                    KillTween(t, complete);
                    n++;
                }
            }
            return n;
        }

        public static int KillAll(bool complete = false)
        {
            int n = 0;
            foreach (var t in running.ToArray())
            {
                if (!t.active || t.IsSequenced) continue;
                KillTween(t, complete);
                n++;
            }
            return n;
        }

        internal static void KillTween(Tween t, bool complete)
        {
            if (t == null || !t.active) return;
            if (complete && !t.isComplete && t.loops >= 0) t.GotoFull(t.FullDuration, true);
            if (!t.active) return;
            t.active = false;
            if (t is Sequence s)
                foreach (var n in s.NestedTweens) n.active = false;
            t.onKill?.Invoke();
            t.Done();
        }

        /// <summary>Steps the running tweens of one update type by the frame's scaled and unscaled time.</summary>
        internal static void Step(UpdateType type, float deltaTime, float unscaledDeltaTime)
        {
            stepping.Clear();
            stepping.AddRange(running);
            foreach (var t in stepping)
            {
                if (!t.active || t.IsSequenced || t.updateType != type) continue;
                bool gone = false;
                TargetGone(t, ref gone);
                if (gone)
                {
                    // As DOTween's safe mode does, a tween whose target was destroyed is dropped.
                    KillTween(t, false);
                    continue;
                }
                try
                {
                    t.Advance((t.isIndependentUpdate ? unscaledDeltaTime : deltaTime) * t.timeScale * timeScale);
                }
                catch (Exception e)
                {
                    logException(e);
                    t.active = false;
                    t.Done();
                }
            }
            stepping.Clear();
            running.RemoveAll(t => !t.active || t.IsSequenced);
        }
    }
}
