/*
 * Sets Time.timeScale either persistently or for a stretch of real time, using coroutines on the
 * Launcher instance. normalScale remembers the scale to return to. It is captured only when no
 * temporary scale is running, so overlapping Scale calls still restore the original value.
 */
using System.Collections;
using UnityEngine;

namespace AOT
{
    /// <summary>
    /// 时间缩放：SetTimeScale 设置并记住当前缩放，Scale 临时缩放一段真实时间后自动还原，Stop 立即还原
    /// </summary>
    public static class TimeScaleUtil
    {
        /// <summary>
        /// 正常（非临时）缩放
        /// </summary>
        private static float normalScale = 1f;

        private static Coroutine scaleRoutine;

        /// <summary>
        /// 当前使用的缩放
        /// </summary>
        public static float TimeScale { get; private set; } = 1f;

        public static void SetTimeScale(float timeScale)
        {
            TimeScale = timeScale;
            Time.timeScale = timeScale;
        }

        /// <summary>
        /// 临时缩放，duration 秒（真实时间）后还原
        /// </summary>
        public static void Scale(float timeScale, float duration)
        {
            if (scaleRoutine == null)
            {
                // Example: starting at 1, Scale(0.2, 1) then Scale(0, 2) stops the first timer,
                // and after 2 real seconds restores 1, not 0.2.
                normalScale = TimeScale;
            }
            else
            {
                Launcher.Ins.StopCoroutine(scaleRoutine);
            }
            SetTimeScale(timeScale);
            scaleRoutine = Launcher.Ins.StartCoroutine(RestoreAfter(duration));
        }

        /// <summary>
        /// 结束临时缩放
        /// </summary>
        public static void Stop()
        {
            if (scaleRoutine != null)
            {
                Launcher.Ins.StopCoroutine(scaleRoutine);
                scaleRoutine = null;
            }
            SetTimeScale(normalScale);
        }

        private static IEnumerator RestoreAfter(float duration)
        {
            // The wait uses real time, so a scale of 0 does not freeze the timer.
            yield return new WaitForSecondsRealtime(duration);
            scaleRoutine = null;
            SetTimeScale(normalScale);
        }
    }
}
