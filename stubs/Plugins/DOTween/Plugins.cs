// Stand-in for DOTween: the plugin base that tells a tweener how to read, change and write its value, and the plugin options.
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins.Options;

namespace DG.Tweening.Plugins.Options
{
    public interface IPlugOptions
    {
        void Reset();
    }

    public struct NoOptions : IPlugOptions
    {
        public void Reset() { }
    }

    public struct FloatOptions : IPlugOptions
    {
        public bool snapping;
        public void Reset() { snapping = false; }
    }
}

namespace DG.Tweening.Plugins.Core
{
    public abstract class ABSTweenPlugin<T1, T2, TPlugOptions> where TPlugOptions : struct, IPlugOptions
    {
        public abstract void Reset(TweenerCore<T1, T2, TPlugOptions> t);
        public abstract void SetFrom(TweenerCore<T1, T2, TPlugOptions> t, bool isRelative);
        public abstract void SetFrom(TweenerCore<T1, T2, TPlugOptions> t, T2 fromValue, bool setImmediately, bool isRelative);
        public abstract T2 ConvertToStartValue(TweenerCore<T1, T2, TPlugOptions> t, T1 value);
        public abstract void SetRelativeEndValue(TweenerCore<T1, T2, TPlugOptions> t);
        public abstract void SetChangeValue(TweenerCore<T1, T2, TPlugOptions> t);
        public abstract float GetSpeedBasedDuration(TPlugOptions options, float unitsXSecond, T2 changeValue);
        public abstract void EvaluateAndApply(TPlugOptions options, Tween t, bool isRelative, DOGetter<T1> getter, DOSetter<T1> setter,
            float elapsed, T2 startValue, T2 changeValue, float duration, bool usingInversePosition, int newCompletedSteps, UpdateNotice updateNotice);
    }
}

namespace DG.Tweening.Plugins
{
    using DG.Tweening.Plugins.Core;

    /// <summary>Base for the plugins whose value and end value are of one type and need only +, - and a scale.</summary>
    internal abstract class SimplePlugin<T, TPlugOptions> : ABSTweenPlugin<T, T, TPlugOptions> where TPlugOptions : struct, IPlugOptions
    {
        protected abstract T Add(T a, T b);
        protected abstract T Sub(T a, T b);
        protected abstract T Scale(T a, float k);
        protected abstract float Magnitude(T a);
        protected virtual T Finish(TPlugOptions options, T value) => value;

        public override void Reset(TweenerCore<T, T, TPlugOptions> t) { t.plugOptions.Reset(); }
        public override void SetFrom(TweenerCore<T, T, TPlugOptions> t, bool isRelative)
        {
            T prevEnd = t.endValue;
            t.endValue = t.getter();
            t.startValue = isRelative ? Add(t.endValue, prevEnd) : prevEnd;
            // For FloatPlugin, this writes the start value unrounded even when snapping is on;
            // DOTween's float plugin rounds it here when snapping is set.
            t.setter(t.startValue);
        }
        public override void SetFrom(TweenerCore<T, T, TPlugOptions> t, T fromValue, bool setImmediately, bool isRelative)
        {
            t.startValue = isRelative ? Add(t.getter(), fromValue) : fromValue;
            if (setImmediately) t.setter(t.startValue);
        }
        public override T ConvertToStartValue(TweenerCore<T, T, TPlugOptions> t, T value) => value;
        public override void SetRelativeEndValue(TweenerCore<T, T, TPlugOptions> t) { t.endValue = Add(t.startValue, t.changeValue = t.endValue); }
        public override void SetChangeValue(TweenerCore<T, T, TPlugOptions> t) { t.changeValue = Sub(t.endValue, t.startValue); }
        public override float GetSpeedBasedDuration(TPlugOptions options, float unitsXSecond, T changeValue) => Magnitude(changeValue) / unitsXSecond;
        public override void EvaluateAndApply(TPlugOptions options, Tween t, bool isRelative, DOGetter<T> getter, DOSetter<T> setter,
            float elapsed, T startValue, T changeValue, float duration, bool usingInversePosition, int newCompletedSteps, UpdateNotice updateNotice)
        {
            // Nothing is added per completed loop, so the Incremental loop type gives no step-up
            // from one loop to the next; DOTween's plugins add the change value once for each
            // completed loop.
            setter(Finish(options, Add(startValue, Scale(changeValue, t.Ease01(elapsed, duration)))));
        }
    }

    internal class FloatPlugin : SimplePlugin<float, FloatOptions>
    {
        protected override float Add(float a, float b) => a + b;
        protected override float Sub(float a, float b) => a - b;
        protected override float Scale(float a, float k) => a * k;
        protected override float Magnitude(float a) => System.Math.Abs(a);
        protected override float Finish(FloatOptions options, float value) => options.snapping ? (float)System.Math.Round(value) : value;
    }

    internal class IntPlugin : SimplePlugin<int, NoOptions>
    {
        protected override int Add(int a, int b) => a + b;
        protected override int Sub(int a, int b) => a - b;
        protected override int Scale(int a, float k) => (int)System.Math.Round(a * (double)k);
        protected override float Magnitude(int a) => System.Math.Abs(a);
    }

    internal class LongPlugin : SimplePlugin<long, NoOptions>
    {
        protected override long Add(long a, long b) => a + b;
        protected override long Sub(long a, long b) => a - b;
        protected override long Scale(long a, float k) => (long)System.Math.Round(a * (double)k);
        protected override float Magnitude(long a) => System.Math.Abs(a);
    }

    /// <summary>ulong values: the change is kept as a wrapped difference and scaled as a signed one, so a tween down works too.</summary>
    internal class UlongPlugin : SimplePlugin<ulong, NoOptions>
    {
        protected override ulong Add(ulong a, ulong b) => unchecked(a + b);
        protected override ulong Sub(ulong a, ulong b) => unchecked(a - b);
        protected override ulong Scale(ulong a, float k) => unchecked((ulong)(long)System.Math.Round(unchecked((long)a) * (double)k));
        protected override float Magnitude(ulong a) => System.Math.Abs((float)unchecked((long)a));
    }
}
