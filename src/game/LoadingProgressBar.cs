/*
 * Drives a UI progress bar: a value is clamped to 0..1, written to the image fill and an optional
 * percent label, and can be tweened there over seconds by a coroutine on unscaled real time. When
 * a tween ends, or when the target already equals the current value, SetProgressDone fires
 * OnComplete and, if the bar is at 1, OnBarFull, clearing each after calling it. The fill is
 * written only once Start has run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

using TMPro;

namespace Game
{
    public class LoadingProgressBar : MonoBehaviour
    {
        public float progress { get; private set; }

        public Image BarRecTrans;

        public TMP_Text ProgressLabel;

        public System.Action OnComplete;
        public System.Action OnBarFull;

        /// <summary>
        /// False until Start; before then only the label and progress change, and Start copies the
        /// latest progress into the fill.
        /// </summary>
        private bool _isInited;

        private void Start()
        {
            _isInited = true;

            BarRecTrans.fillAmount = progress;
        }

        /// <summary>
        /// 过渡改变进度
        /// </summary>
        /// <param name="value">要去到的值【0~1】</param>
        /// <param name="tween_sec">持续秒数</param>
        public void SetProgressValue(float value, float tween_sec)
        {
            value = Mathf.Clamp01(value);

            // An equal target counts as reached, so the callbacks fire at once without a tween.
            if (!Mathf.Approximately(progress, value))
            {
                if (tween_sec > Mathf.Epsilon)
                {
                    StopAllCoroutines();

                    // On an inactive object no tween starts, so progress stays where it was and
                    // neither callback fires.
                    if (gameObject.activeInHierarchy)
                    {
                        StartCoroutine(TweenProgressValue(value, tween_sec));
                    }
                }
                else
                {
                    // The instant path does not call SetProgressDone, so no callback fires here.
                    StopAllCoroutines();
                    SetProgressValue(value);
                }

            }
            else
            {
                SetProgressDone();
            }

        }

        private IEnumerator TweenProgressValue(float value, float tween_sec)
        {
            //记录数据
            float tween_target = Mathf.Clamp01(value);
            float start_value = progress;

            float start_time = Time.realtimeSinceStartup;
            float end_time = Time.realtimeSinceStartup + tween_sec;

            //等待一帧
            yield return null;

            while (Time.realtimeSinceStartup < end_time)
            {
                // Example: tweening 0.2 to 0.8 over 2 s, after 0.5 s the ratio is 0.25 and the bar
                // shows 0.2 + 0.6 × 0.25 = 0.35.
                float passed_ratio = (Time.realtimeSinceStartup - start_time) / tween_sec;
                float fraction = Mathf.Lerp(start_value, tween_target, passed_ratio);

                SetProgressValue(fraction);

                yield return new WaitForEndOfFrame();
            }

            // The last step inside the loop stops short of the target, so the exact value is set
            // here.
            SetProgressValue(tween_target);

            SetProgressDone();
        }

        public void SetProgressValue(float value)
        {
            value = Mathf.Clamp01(value);

            if (_isInited)
            {
                BarRecTrans.fillAmount = value;
            }

            if (ProgressLabel != null)
            {
                // Truncates, so 0.999 shows 99% until the value reaches exactly 1.
                int progressPercent = (int)(value * 100);
                ProgressLabel.text = string.Format("{0}%", progressPercent);
            }

            progress = value;
        }

        public void SetProgressValue(float value, string text)
        {
            value = Mathf.Clamp01(value);

            if (_isInited)
            {
                BarRecTrans.fillAmount = value;
            }

            if (ProgressLabel != null)
            {
                int progressPercent = (int)(value * 100);
                ProgressLabel.text = string.Format("[{0}] {1}%", text, progressPercent);
            }

            progress = value;
        }

        private void SetProgressDone()
        {
            // Each callback is cleared after it fires, so it runs at most once per assignment.
            if (OnComplete!=null)
            {
                OnComplete();
                OnComplete = null;
            }

            if (Mathf.Approximately(progress, 1))
            {
                if (OnBarFull != null)
                {
                    OnBarFull();
                    OnBarFull = null;
                }
            }

            StopAllCoroutines();
        }
    }
}
