// Stand-in for DOTween: the controls of a running tween (Play, Pause, Restart, Rewind, Complete, Kill, ...) and its state.
using System.Threading.Tasks;

namespace DG.Tweening
{
    public static partial class TweenExtensions
    {
        public static void Kill(this Tween t, bool complete = false)
        {
            if (t == null || !t.active) return;
            if (t.IsSequenced) return;
            DOTween.KillTween(t, complete);
        }

        public static void Complete(this Tween t) => Complete(t, false);

        /// <summary>Sends the tween to its end and fires OnComplete; withCallbacks also fires a sequence's own callbacks on the way.</summary>
        public static void Complete(this Tween t, bool withCallbacks)
        {
            if (t == null || !t.active || t.IsSequenced || t.loops < 0 || t.isComplete) return;
            if (t.elapsedDelay < t.delay) t.elapsedDelay = t.delay;
            t.GotoFull(t.FullDuration, withCallbacks || !(t is Sequence));
        }

        public static T Pause<T>(this T t) where T : Tween
        {
            if (t == null || !t.active || t.IsSequenced) return t;
            t.isPlaying = false;
            return t;
        }

        public static T Play<T>(this T t) where T : Tween
        {
            if (t == null || !t.active || t.IsSequenced) return t;
            if (!t.isComplete) t.isPlaying = true;
            return t;
        }

        public static void Restart(this Tween t, bool includeDelay = true, float changeDelayTo = -1f)
        {
            if (t == null || !t.active || t.IsSequenced) return;
            if (changeDelayTo >= 0f) t.delay = changeDelayTo;
            t.RewindTo0(includeDelay);
            t.isPlaying = true;
        }

        /// <summary>Sends the tween back to its start and pauses it.</summary>
        public static void Rewind(this Tween t, bool includeDelay = true)
        {
            if (t == null || !t.active || t.IsSequenced) return;
            t.RewindTo0(includeDelay);
            t.isPlaying = false;
        }

        public static bool IsComplete(this Tween t) => t != null && t.active && t.isComplete;

        /// <summary>A task that ends when the tween completes or is killed.</summary>
        public static Task AsyncWaitForCompletion(this Tween t)
        {
            if (t == null || !t.active || t.isComplete) return Task.CompletedTask;
            var tcs = new TaskCompletionSource<bool>();
            t.whenDone += () => tcs.TrySetResult(true);
            return tcs.Task;
        }
    }
}
