// Stand-in for DOTween: the hidden object whose MonoBehaviour steps every tween on the engine's frame loop, and the engine-facing settings and waits.
using System.Collections;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
    /// <summary>Lives on the "[DOTween]" object (kept across scene loads); its updates step the tweens.</summary>
    internal class DOTweenComponent : MonoBehaviour
    {
        void Update() => DOTween.Step(UpdateType.Normal, Time.deltaTime, Time.unscaledDeltaTime);
        void LateUpdate() => DOTween.Step(UpdateType.Late, Time.deltaTime, Time.unscaledDeltaTime);
        void FixedUpdate() => DOTween.Step(UpdateType.Fixed, Time.fixedDeltaTime, Time.fixedDeltaTime);
    }
}

namespace DG.Tweening
{
    public static partial class DOTween
    {
        static DOTweenComponent driver;

        static partial void EnsureDriver()
        {
            if (driver != null) return;
            var go = new GameObject("[DOTween]");
            Object.DontDestroyOnLoad(go);
            driver = go.AddComponent<DOTweenComponent>();
            logException = Debug.LogException;
        }

        static partial void TargetGone(Tween t, ref bool gone)
        {
            gone = t.target is Object o && o == null;
        }

        internal static Coroutine WaitFor(Tween t)
        {
            EnsureDriver();
            return driver.StartCoroutine(WaitRoutine(t));
        }

        static IEnumerator WaitRoutine(Tween t)
        {
            while (t != null && t.active && !t.isComplete) yield return null;
        }
    }

    public static partial class TweenSettingsExtensions
    {
        /// <summary>Eases by the curve: its value at the part of the duration that has passed.</summary>
        public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween
        {
            if (t == null || !t.active) return t;
            if (animCurve == null) return SetEase(t, Ease.Linear);
            t.easeType = Ease.INTERNAL_Custom;
            t.customEase = (time, duration, a, p) => duration > 0f ? animCurve.Evaluate(time / duration) : 1f;
            return t;
        }
    }

    public static partial class TweenExtensions
    {
        /// <summary>For a coroutine: waits until the tween completes or is killed.</summary>
        public static YieldInstruction WaitForCompletion(this Tween t)
        {
            return DOTween.WaitFor(t);
        }
    }
}
