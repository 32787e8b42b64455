/*
 * Adds repeating press events. PressDown schedules the first OnPressEvent pressDelay seconds
 * ahead, and Update fires it and reschedules every pressInterval seconds while IsPress and Respond
 * both hold.
 */
using System;
using UnityEngine;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 长按按钮：按住超过 pressDelay 秒后，每 pressInterval 秒调用一次 OnPressEvent，直到抬起
    /// </summary>
    public class S3PressButton : S3Button
    {
        public float pressDelay = 0.5f;
        public float pressInterval = 0.1f;

        public Action OnPressEvent { get; set; }

        /// <summary>
        /// 设置长按时连续触发的间隔（秒）
        /// </summary>
        public void SetInterval(float interval)
        {
            pressInterval = interval;
        }

        private float nextPressTime;

        protected override void PressDown()
        {
            base.PressDown();
            // Uses unscaled time so repeats continue when Time.timeScale is 0. With the defaults,
            // a press at 10.0 fires at 10.5, 10.6, 10.7 and so on.
            nextPressTime = Time.unscaledTime + pressDelay;
        }

        private void Update()
        {
            if (!IsPress || !Respond) return;
            if (Time.unscaledTime >= nextPressTime)
            {
                // Scheduling from the current time instead of adding to nextPressTime means a long
                // frame fires once rather than catching up on missed repeats.
                nextPressTime = Time.unscaledTime + pressInterval;
                OnPressEvent?.Invoke();
            }
        }
    }
}
