// Stand-in for DOTween: the easing equations (Ease) turned into 0..1 progress.
using System;

namespace DG.Tweening.Core.Easing
{
    public static class EaseManager
    {
        const float HalfPi = (float)(Math.PI / 2);
        const float TwoPi = (float)(Math.PI * 2);

        /// <summary>Eased progress (0 at the start, 1 at the end; Back and Elastic go past) of time in duration.</summary>
        public static float Evaluate(Ease easeType, EaseFunction customEase, float time, float duration, float overshootOrAmplitude, float period)
        {
            if (duration <= 0f) return 1f;
            if (easeType == Ease.INTERNAL_Custom && customEase != null)
                return customEase(time, duration, overshootOrAmplitude, period);
            float t = time / duration;
            if (t <= 0f && easeType != Ease.INTERNAL_Zero) return 0f;
            if (t >= 1f) return 1f;
            float s = overshootOrAmplitude;
            switch (easeType)
            {
                case Ease.Linear: return t;
                case Ease.InSine: return 1f - (float)Math.Cos(t * HalfPi);
                case Ease.OutSine: return (float)Math.Sin(t * HalfPi);
                case Ease.InOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1f);
                case Ease.InQuad: return t * t;
                case Ease.OutQuad: return -t * (t - 2f);
                case Ease.InOutQuad: return t < 0.5f ? 2f * t * t : -2f * t * t + 4f * t - 1f;
                case Ease.InCubic: return t * t * t;
                case Ease.OutCubic: { float u = t - 1f; return u * u * u + 1f; }
                case Ease.InOutCubic: { if (t < 0.5f) return 4f * t * t * t; float u = 2f * t - 2f; return 0.5f * u * u * u + 1f; }
                case Ease.InQuart: return t * t * t * t;
                case Ease.OutQuart: { float u = t - 1f; return 1f - u * u * u * u; }
                case Ease.InOutQuart: { if (t < 0.5f) return 8f * t * t * t * t; float u = t - 1f; return 1f - 8f * u * u * u * u; }
                case Ease.InQuint: return t * t * t * t * t;
                case Ease.OutQuint: { float u = t - 1f; return u * u * u * u * u + 1f; }
                case Ease.InOutQuint: { if (t < 0.5f) return 16f * t * t * t * t * t; float u = 2f * t - 2f; return 0.5f * u * u * u * u * u + 1f; }
                case Ease.InExpo: return (float)Math.Pow(2, 10 * (t - 1f));
                case Ease.OutExpo: return 1f - (float)Math.Pow(2, -10 * t);
                case Ease.InOutExpo: return t < 0.5f ? 0.5f * (float)Math.Pow(2, 20 * t - 10) : 1f - 0.5f * (float)Math.Pow(2, -20 * t + 10);
                case Ease.InCirc: return 1f - (float)Math.Sqrt(1f - t * t);
                case Ease.OutCirc: { float u = t - 1f; return (float)Math.Sqrt(1f - u * u); }
                case Ease.InOutCirc:
                    if (t < 0.5f) return 0.5f * (1f - (float)Math.Sqrt(1f - 4f * t * t));
                    { float u = 2f * t - 2f; return 0.5f * ((float)Math.Sqrt(1f - u * u) + 1f); }
                case Ease.InBack: return t * t * ((s + 1f) * t - s);
                case Ease.OutBack: { float u = t - 1f; return u * u * ((s + 1f) * u + s) + 1f; }
                case Ease.InOutBack:
                {
                    float s2 = s * 1.525f;
                    if (t < 0.5f) { float u = 2f * t; return 0.5f * (u * u * ((s2 + 1f) * u - s2)); }
                    { float u = 2f * t - 2f; return 0.5f * (u * u * ((s2 + 1f) * u + s2) + 2f); }
                }
                case Ease.InElastic: return -Elastic(t - 1f, 10f, s, period, 0.3f);
                case Ease.OutElastic: return Elastic(t, -10f, s, period, 0.3f) + 1f;
                case Ease.InOutElastic:
                    if (t < 0.5f) return -0.5f * Elastic(2f * t - 1f, 10f, s, period, 0.45f);
                    return 0.5f * Elastic(2f * t - 1f, -10f, s, period, 0.45f) + 1f;
                case Ease.InBounce: return 1f - OutBounce(1f - t);
                case Ease.OutBounce: return OutBounce(t);
                case Ease.InOutBounce: return t < 0.5f ? 0.5f * (1f - OutBounce(1f - 2f * t)) : 0.5f * OutBounce(2f * t - 1f) + 0.5f;
                // DOTween's Flash eases blink back and forth, with overshootOrAmplitude setting
                // the number of flashes and period their strength over time; here all four are
                // linear.
                case Ease.Flash: case Ease.InFlash: case Ease.OutFlash: case Ease.InOutFlash: return t;
                case Ease.INTERNAL_Zero: return 1f;
                default: return -t * (t - 2f); // OutQuad, the default ease
            }
        }

        // a * 2^(k*u) * sin((u - shift) * 2pi / p): the oscillation the elastic eases share.
        static float Elastic(float u, float k, float amplitude, float period, float defaultPeriod)
        {
            float p = period > 0f ? period : defaultPeriod;
            float a = amplitude;
            float shift;
            if (a < 1f) { a = 1f; shift = p / 4f; }
            else shift = p / TwoPi * (float)Math.Asin(1f / a);
            return a * (float)Math.Pow(2, k * u) * (float)Math.Sin((u - shift) * TwoPi / p);
        }

        static float OutBounce(float t)
        {
            if (t < 1f / 2.75f) return 7.5625f * t * t;
            if (t < 2f / 2.75f) { t -= 1.5f / 2.75f; return 7.5625f * t * t + 0.75f; }
            if (t < 2.5f / 2.75f) { t -= 2.25f / 2.75f; return 7.5625f * t * t + 0.9375f; }
            t -= 2.625f / 2.75f;
            return 7.5625f * t * t + 0.984375f;
        }
    }
}
