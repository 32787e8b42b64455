// Stand-in for DOTween: the chained settings of a tween (SetEase, SetLoops, OnComplete, ...) and a sequence's Append/Join/Insert.
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening
{
    public static partial class TweenSettingsExtensions
    {
        public static T SetAutoKill<T>(this T t) where T : Tween => SetAutoKill(t, true);

        public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
        {
            if (t != null && t.active) t.autoKill = autoKillOnCompletion;
            return t;
        }

        public static T SetId<T>(this T t, object objectId) where T : Tween
        {
            if (t != null && t.active) t.id = objectId;
            return t;
        }

        public static T SetTarget<T>(this T t, object target) where T : Tween
        {
            if (t != null && t.active) t.target = target;
            return t;
        }

        public static T SetLoops<T>(this T t, int loops) where T : Tween => SetLoops(t, loops, (LoopType?)null);

        public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween => SetLoops(t, loops, (LoopType?)loopType);

        static T SetLoops<T>(T t, int loops, LoopType? loopType) where T : Tween
        {
            if (t == null || !t.active || t.IsSequenced) return t;
            if (loops < -1) loops = -1;
            else if (loops == 0) loops = 1;
            t.loops = loops;
            if (loopType.HasValue) t.loopType = loopType.Value;
            return t;
        }

        public static T SetEase<T>(this T t, Ease ease) where T : Tween
        {
            if (t != null && t.active) { t.easeType = ease; t.customEase = null; }
            return t;
        }

        public static T SetRecyclable<T>(this T t) where T : Tween => SetRecyclable(t, true);

        public static T SetRecyclable<T>(this T t, bool recyclable) where T : Tween
        {
            if (t != null && t.active) t.isRecyclable = recyclable;
            return t;
        }

        /// <summary>
        /// This always sets UpdateType.Normal, while DOTween takes DOTween.defaultUpdateType for
        /// this overload.
        /// </summary>
        public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween => SetUpdate(t, UpdateType.Normal, isIndependentUpdate);

        static T SetUpdate<T>(T t, UpdateType updateType, bool isIndependentUpdate) where T : Tween
        {
            if (t != null && t.active) { t.updateType = updateType; t.isIndependentUpdate = isIndependentUpdate; }
            return t;
        }

        public static T SetDelay<T>(this T t, float delay) where T : Tween
        {
            if (t != null && t.active && !t.IsSequenced) t.delay = delay < 0f ? 0f : delay;
            return t;
        }

        public static T SetRelative<T>(this T t) where T : Tween => SetRelative(t, true);

        public static T SetRelative<T>(this T t, bool isRelative) where T : Tween
        {
            if (t != null && t.active && !t.startupDone) t.isRelative = isRelative;
            return t;
        }

        public static T SetSpeedBased<T>(this T t) where T : Tween => SetSpeedBased(t, true);

        public static T SetSpeedBased<T>(this T t, bool isSpeedBased) where T : Tween
        {
            if (t != null && t.active && !t.startupDone && !(t is Sequence)) t.isSpeedBased = isSpeedBased;
            return t;
        }

        public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onStart = action;
            return t;
        }

        public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onUpdate = action;
            return t;
        }

        public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onComplete = action;
            return t;
        }

        public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
        {
            if (t != null && t.active) t.onKill = action;
            return t;
        }

        public static T OnWaypointChange<T>(this T t, TweenCallback<int> action) where T : Tween
        {
            if (t != null && t.active) t.onWaypointChange = action;
            return t;
        }

        public static Sequence Append(this Sequence s, Tween t)
        {
            if (s != null && s.active && !s.startupDone) s.InsertTween(s.duration, t);
            return s;
        }

        public static Sequence Join(this Sequence s, Tween t)
        {
            if (s != null && s.active && !s.startupDone) s.InsertTween(s.lastTweenInsertTime, t);
            return s;
        }

        public static Sequence Insert(this Sequence s, float atPosition, Tween t)
        {
            if (s != null && s.active && !s.startupDone) s.InsertTween(atPosition, t);
            return s;
        }

        public static Sequence AppendInterval(this Sequence s, float interval)
        {
            // lastTweenInsertTime is left where it was, so a Join after this starts at the last
            // inserted tween rather than at the start of the interval, as it does in DOTween.
            if (s != null && s.active && !s.startupDone && interval > 0f) s.duration += interval;
            return s;
        }

        public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
        {
            if (s != null && s.active && !s.startupDone && callback != null) s.InsertCallback(s.duration, callback);
            return s;
        }

        public static Sequence InsertCallback(this Sequence s, float atPosition, TweenCallback callback)
        {
            if (s != null && s.active && !s.startupDone && callback != null) s.InsertCallback(atPosition, callback);
            return s;
        }

        /// <summary>Snapping rounds the value to whole numbers.</summary>
        public static Tweener SetOptions(this TweenerCore<float, float, FloatOptions> t, bool snapping)
        {
            if (t != null && t.active) t.plugOptions.snapping = snapping;
            return t;
        }
    }
}
