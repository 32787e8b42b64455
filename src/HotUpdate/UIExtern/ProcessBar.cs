/*
 * Shows a progress value by driving a fill Image, either through fillAmount or through horizontal
 * scale, and keeps the clamped value in Process.
 */
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 进度条：按进度（0~1）设置填充图（fill）的填充量，没有填充图时按进度缩放它的宽
    /// </summary>
    public class ProcessBar : MonoBehaviour
    {
        public Image fill;

        public float Process { get; private set; }

        public void SetProcess(float process)
        {
            // Clamped first so fillAmount and the x scale both stay within 0..1; for example, 1.4
            // becomes 1.
            Process = Mathf.Clamp01(process);
            if (fill == null)
            {
                // A missing fill is looked up from a child named Fill on every call until one is
                // found. If there is none, Process is still stored but nothing is drawn.
                Transform t = transform.Find("Fill");
                fill = t != null ? t.GetComponent<Image>() : null;
            }
            if (fill == null) return;
            if (fill.type == Image.Type.Filled)
            {
                fill.fillAmount = Process;
            }
            else
            {
                // Only x changes, so the bar shrinks towards its pivot while y and z keep their
                // scale.
                Vector3 scale = fill.rectTransform.localScale;
                scale.x = Process;
                fill.rectTransform.localScale = scale;
            }
        }
    }
}
