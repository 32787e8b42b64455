// Stand-in for DOTween: the plugins for the engine's value types (vectors, colour, rotation) and DOTween.To for them.
using System;
using DG.Tweening.Core;
using DG.Tweening.Core.Enums;
using DG.Tweening.Plugins;
using DG.Tweening.Plugins.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
    public enum AxisConstraint { None = 0, X = 2, Y = 4, Z = 8, W = 16 }

    public static partial class DOTween
    {
        public static TweenerCore<Vector2, Vector2, VectorOptions> To(DOGetter<Vector2> getter, DOSetter<Vector2> setter, Vector2 endValue, float duration)
            => Add(new TweenerCore<Vector2, Vector2, VectorOptions>(new Vector2Plugin(), getter, setter, endValue, duration));

        public static TweenerCore<Vector3, Vector3, VectorOptions> To(DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 endValue, float duration)
            => Add(new TweenerCore<Vector3, Vector3, VectorOptions>(new Vector3Plugin(), getter, setter, endValue, duration));

        public static TweenerCore<Color, Color, ColorOptions> To(DOGetter<Color> getter, DOSetter<Color> setter, Color endValue, float duration)
            => Add(new TweenerCore<Color, Color, ColorOptions>(new ColorPlugin(), getter, setter, endValue, duration));
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct VectorOptions : IPlugOptions
    {
        public AxisConstraint axisConstraint;
        public bool snapping;
        public void Reset() { axisConstraint = AxisConstraint.None; snapping = false; }
    }

    public struct ColorOptions : IPlugOptions
    {
        public bool alphaOnly;
        public void Reset() { alphaOnly = false; }
    }

    public struct QuaternionOptions : IPlugOptions
    {
        public RotateMode rotateMode;
        public AxisConstraint axisConstraint;
        public Vector3 up;
        public void Reset() { rotateMode = RotateMode.Fast; axisConstraint = AxisConstraint.None; up = Vector3.zero; }
    }
}

namespace DG.Tweening.Plugins
{
    internal class Vector2Plugin : SimplePlugin<Vector2, VectorOptions>
    {
        protected override Vector2 Add(Vector2 a, Vector2 b) => a + b;
        protected override Vector2 Sub(Vector2 a, Vector2 b) => a - b;
        protected override Vector2 Scale(Vector2 a, float k) => a * k;
        protected override float Magnitude(Vector2 a) => a.magnitude;

        public override void EvaluateAndApply(VectorOptions options, Tween t, bool isRelative, DOGetter<Vector2> getter, DOSetter<Vector2> setter,
            float elapsed, Vector2 startValue, Vector2 changeValue, float duration, bool usingInversePosition, int newCompletedSteps, UpdateNotice updateNotice)
        {
            // DOTween's plugins add changeValue times the completed loops to startValue here for
            // Incremental loops and for incremental parent sequences. This stub adds no loop
            // offset in the vector and colour plugins and relies on TweenerCore.ApplyAt moving
            // startValue instead.
            float e = t.Ease01(elapsed, duration);
            Vector2 v = options.axisConstraint == AxisConstraint.None ? startValue + changeValue * e : getter();
            if (options.axisConstraint == AxisConstraint.X) v.x = startValue.x + changeValue.x * e;
            else if (options.axisConstraint == AxisConstraint.Y) v.y = startValue.y + changeValue.y * e;
            if (options.snapping) { v.x = Mathf.Round(v.x); v.y = Mathf.Round(v.y); }
            setter(v);
        }
    }

    internal class Vector3Plugin : SimplePlugin<Vector3, VectorOptions>
    {
        protected override Vector3 Add(Vector3 a, Vector3 b) => a + b;
        protected override Vector3 Sub(Vector3 a, Vector3 b) => a - b;
        protected override Vector3 Scale(Vector3 a, float k) => a * k;
        protected override float Magnitude(Vector3 a) => a.magnitude;

        public override float GetSpeedBasedDuration(VectorOptions options, float unitsXSecond, Vector3 changeValue)
        {
            switch (options.axisConstraint)
            {
                case AxisConstraint.X: return Math.Abs(changeValue.x) / unitsXSecond;
                case AxisConstraint.Y: return Math.Abs(changeValue.y) / unitsXSecond;
                case AxisConstraint.Z: return Math.Abs(changeValue.z) / unitsXSecond;
                default: return changeValue.magnitude / unitsXSecond;
            }
        }

        public override void EvaluateAndApply(VectorOptions options, Tween t, bool isRelative, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
            float elapsed, Vector3 startValue, Vector3 changeValue, float duration, bool usingInversePosition, int newCompletedSteps, UpdateNotice updateNotice)
        {
            float e = t.Ease01(elapsed, duration);
            Vector3 v = options.axisConstraint == AxisConstraint.None ? startValue + changeValue * e : getter();
            if (options.axisConstraint == AxisConstraint.X) v.x = startValue.x + changeValue.x * e;
            else if (options.axisConstraint == AxisConstraint.Y) v.y = startValue.y + changeValue.y * e;
            else if (options.axisConstraint == AxisConstraint.Z) v.z = startValue.z + changeValue.z * e;
            if (options.snapping) { v.x = Mathf.Round(v.x); v.y = Mathf.Round(v.y); v.z = Mathf.Round(v.z); }
            setter(v);
        }
    }

    internal class ColorPlugin : SimplePlugin<Color, ColorOptions>
    {
        protected override Color Add(Color a, Color b) => a + b;
        protected override Color Sub(Color a, Color b) => a - b;
        protected override Color Scale(Color a, float k) => a * k;
        protected override float Magnitude(Color a) => (float)Math.Sqrt(a.r * a.r + a.g * a.g + a.b * a.b + a.a * a.a);

        public override void EvaluateAndApply(ColorOptions options, Tween t, bool isRelative, DOGetter<Color> getter, DOSetter<Color> setter,
            float elapsed, Color startValue, Color changeValue, float duration, bool usingInversePosition, int newCompletedSteps, UpdateNotice updateNotice)
        {
            float e = t.Ease01(elapsed, duration);
            if (options.alphaOnly)
            {
                Color c = getter();
                c.a = startValue.a + changeValue.a * e;
                setter(c);
            }
            else setter(startValue + changeValue * e);
        }
    }

    /// <summary>Rotation given as euler angles: Fast takes the short way round, FastBeyond360 the whole way, the AxisAdd modes add to the start.</summary>
    internal class QuaternionPlugin : ABSTweenPlugin<Quaternion, Vector3, QuaternionOptions>
    {
        public override void Reset(TweenerCore<Quaternion, Vector3, QuaternionOptions> t) { t.plugOptions.Reset(); }
        public override void SetFrom(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, bool isRelative)
        {
            Vector3 prevEnd = t.endValue;
            t.endValue = t.getter().eulerAngles;
            t.startValue = isRelative ? t.endValue + prevEnd : prevEnd;
            t.setter(Quaternion.Euler(t.startValue));
        }
        public override void SetFrom(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, Vector3 fromValue, bool setImmediately, bool isRelative)
        {
            t.startValue = isRelative ? t.getter().eulerAngles + fromValue : fromValue;
            if (setImmediately) t.setter(Quaternion.Euler(t.startValue));
        }
        public override Vector3 ConvertToStartValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t, Quaternion value) => value.eulerAngles;
        public override void SetRelativeEndValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t) { t.endValue += t.startValue; }
        public override void SetChangeValue(TweenerCore<Quaternion, Vector3, QuaternionOptions> t)
        {
            // In Fast mode DOTween takes the short way only for absolute tweens and uses endValue
            // minus startValue for relative ones. This stub wraps each axis into -180..180
            // whenever the mode is Fast, relative or not. Example: start (0,0,0) with a relative
            // end of (0,270,0) gives a y change of -90 here and 270 in DOTween.
            RotateMode mode = t.plugOptions.rotateMode;
            if (mode == RotateMode.WorldAxisAdd || mode == RotateMode.LocalAxisAdd)
            {
                t.changeValue = t.isRelative ? t.endValue - t.startValue : t.endValue;
                return;
            }
            Vector3 end = t.endValue;
            if (mode == RotateMode.Fast)
            {
                // The short way: each axis turns at most half a turn.
                Vector3 e = Quaternion.Euler(end).eulerAngles;
                Vector3 c = e - t.startValue;
                c.x = Wrap(c.x); c.y = Wrap(c.y); c.z = Wrap(c.z);
                t.changeValue = c;
            }
            else t.changeValue = end - t.startValue;
        }
        static float Wrap(float a)
        {
            a %= 360f;
            if (a > 180f) a -= 360f;
            else if (a < -180f) a += 360f;
            return a;
        }
        public override float GetSpeedBasedDuration(QuaternionOptions options, float unitsXSecond, Vector3 changeValue) => changeValue.magnitude / unitsXSecond;
        public override void EvaluateAndApply(QuaternionOptions options, Tween t, bool isRelative, DOGetter<Quaternion> getter, DOSetter<Quaternion> setter,
            float elapsed, Vector3 startValue, Vector3 changeValue, float duration, bool usingInversePosition, int newCompletedSteps, UpdateNotice updateNotice)
        {
            float e = t.Ease01(elapsed, duration);
            switch (options.rotateMode)
            {
                case RotateMode.LocalAxisAdd:
                    setter(Quaternion.Euler(startValue) * Quaternion.Euler(changeValue * e));
                    break;
                case RotateMode.WorldAxisAdd:
                    setter(Quaternion.Euler(changeValue * e) * Quaternion.Euler(startValue));
                    break;
                default:
                    setter(Quaternion.Euler(startValue + changeValue * e));
                    break;
            }
        }
    }

    /// <summary>Rotation from one quaternion to another along the shortest arc.</summary>
    internal class PureQuaternionPlugin : ABSTweenPlugin<Quaternion, Quaternion, NoOptions>
    {
        public override void Reset(TweenerCore<Quaternion, Quaternion, NoOptions> t) { }
        public override void SetFrom(TweenerCore<Quaternion, Quaternion, NoOptions> t, bool isRelative)
        {
            Quaternion prevEnd = t.endValue;
            t.endValue = t.getter();
            t.startValue = isRelative ? t.endValue * prevEnd : prevEnd;
            t.setter(t.startValue);
        }
        public override void SetFrom(TweenerCore<Quaternion, Quaternion, NoOptions> t, Quaternion fromValue, bool setImmediately, bool isRelative)
        {
            t.startValue = isRelative ? t.getter() * fromValue : fromValue;
            if (setImmediately) t.setter(t.startValue);
        }
        public override Quaternion ConvertToStartValue(TweenerCore<Quaternion, Quaternion, NoOptions> t, Quaternion value) => value;
        public override void SetRelativeEndValue(TweenerCore<Quaternion, Quaternion, NoOptions> t) { t.endValue = t.startValue * t.endValue; }
        public override void SetChangeValue(TweenerCore<Quaternion, Quaternion, NoOptions> t) { t.changeValue = t.endValue; }
        public override float GetSpeedBasedDuration(NoOptions options, float unitsXSecond, Quaternion changeValue) => 1f / unitsXSecond;
        public override void EvaluateAndApply(NoOptions options, Tween t, bool isRelative, DOGetter<Quaternion> getter, DOSetter<Quaternion> setter,
            float elapsed, Quaternion startValue, Quaternion changeValue, float duration, bool usingInversePosition, int newCompletedSteps, UpdateNotice updateNotice)
        {
            setter(Quaternion.SlerpUnclamped(startValue, changeValue, t.Ease01(elapsed, duration)));
        }
    }
}
