/*
 * Toggle group whose marker slides over slideTime seconds to the x of the toggle just turned on;
 * OnChildChanged records start and target, and Update moves it.
 */
using UnityEngine;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 带滑块的开关组：打开的开关下方由滑块（slider）标出，滑块在 slideTime 秒内移到它的位置
    /// </summary>
    public class SliderToggleGroupEX : ToggleGroupEX
    {
        /// <summary>
        /// 滑块
        /// </summary>
        public RectTransform slider;

        public float slideTime = 0.15f;

        private Vector3 from, to;
        private float startTime = -1f;

        internal override void OnChildChanged(ToggleEX toggle, bool isOn)
        {
            if (isOn && slider != null)
            {
                // Starts at the marker's current spot, so a switch made mid-slide continues from
                // there; only x changes.
                from = slider.position;
                to = new Vector3(toggle.transform.position.x, from.y, from.z);
                startTime = Time.unscaledTime;
            }
            base.OnChildChanged(toggle, isOn);
        }

        private void Update()
        {
            if (startTime < 0f || slider == null) return;
            // Unscaled time keeps it moving at timeScale 0; with slideTime 0.15, 0.075 s in gives
            // t = 0.5; a slideTime of 0 or less jumps at once.
            float t = slideTime > 0f ? Mathf.Clamp01((Time.unscaledTime - startTime) / slideTime) : 1f;
            slider.position = Vector3.Lerp(from, to, t);
            if (t >= 1f)
            {
                startTime = -1f;
            }
        }
    }
}
