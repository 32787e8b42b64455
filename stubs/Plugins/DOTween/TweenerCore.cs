// Stand-in for DOTween: TweenerCore, a tweener that moves one value from its start to its end through a plugin.
using System;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Core
{
    public class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct, IPlugOptions
    {
        public T2 startValue;
        public T2 endValue;
        public T2 changeValue;
        internal TPlugOptions plugOptions;
        internal DOGetter<T1> getter;
        internal DOSetter<T1> setter;
        internal ABSTweenPlugin<T1, T2, TPlugOptions> tweenPlugin;

        T2 firstStartValue;
        int appliedLoop;

        internal TweenerCore(ABSTweenPlugin<T1, T2, TPlugOptions> plugin, DOGetter<T1> getter, DOSetter<T1> setter, T2 endValue, float duration)
        {
            tweenPlugin = plugin;
            this.getter = getter;
            this.setter = setter;
            this.endValue = endValue;
            this.duration = duration;
            plugin.Reset(this);
        }

        internal override bool Startup()
        {
            if (getter == null || setter == null || tweenPlugin == null) return false;
            startValue = tweenPlugin.ConvertToStartValue(this, getter());
            if (isRelative) tweenPlugin.SetRelativeEndValue(this);
            tweenPlugin.SetChangeValue(this);
            if (isSpeedBased)
            {
                float speed = duration;
                duration = speed > 0f ? tweenPlugin.GetSpeedBasedDuration(plugOptions, speed, changeValue) : 0f;
                if (duration < 0f) duration = -duration;
            }
            firstStartValue = startValue;
            appliedLoop = 0;
            return true;
        }

        internal override void ApplyAt(float loopPosition, int loopIndex, bool fireCallbacks)
        {
            if (loopType == LoopType.Incremental && loopIndex > appliedLoop)
            {
                // Each new loop starts where the last one ended.
                Evaluate(duration);
                bool rel = isRelative;
                isRelative = false;
                startValue = tweenPlugin.ConvertToStartValue(this, getter());
                isRelative = rel;
            }
            appliedLoop = loopIndex;
            Evaluate(loopPosition);
        }

        internal override void ApplyRewind()
        {
            startValue = firstStartValue;
            appliedLoop = 0;
            Evaluate(0f);
        }

        void Evaluate(float elapsed)
        {
            float d = duration;
            if (d <= 0f) { d = 1f; elapsed = 1f; }
            // This stub always passes false, 0 and UpdateNotice.None for the inverse-position,
            // completed-steps and update-notice arguments, where DOTween passes the tween's actual
            // state.
            tweenPlugin.EvaluateAndApply(plugOptions, this, isRelative, getter, setter, elapsed, startValue, changeValue, d, false, 0, UpdateNotice.None);
        }

        /// <summary>Changes the end value; with snapStartValue a started tween starts again from its target's current value.</summary>
        internal override void ChangeEnd(object newEndValue, bool snapStartValue)
        {
            endValue = (T2)newEndValue;
            if (!startupDone) return;
            if (snapStartValue) startValue = firstStartValue = tweenPlugin.ConvertToStartValue(this, getter());
            tweenPlugin.SetChangeValue(this);
        }
    }
}
