/*
 * Sets the outline of a TextMeshPro text through its font material. Awake remembers the inspector
 * outline color and, for two font assets identified by name, replaces faceDilate and outLineWidth
 * with presets looked up by snapped font size. OnEnable writes the three fields into the
 * material's _FaceDilate, _OutlineWidth and _OutlineColor properties. The instance Modify methods
 * and SetDefault change the fields, then turn the component off and on so that OnEnable runs again
 * and pushes the new values.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// Guarantees that the GetComponent call in Awake finds a text component to drive.
    /// </summary>
    [RequireComponent(typeof(TextMeshProUGUI))]
    public class TMPOutLine : MonoBehaviour
    {
        /// <summary>
        /// 描边颜色
        /// </summary>
        [Tooltip("描边颜色")] public Color outLineColor = Color.white;
        /// <summary>
        /// 面部膨胀
        /// </summary>
        [Tooltip("面部膨胀")] public float faceDilate;
        /// <summary>
        /// 描边宽度
        /// </summary>
        [Tooltip("描边宽度")] public float outLineWidth;

        /// <summary>
        /// Presets for the first font name checked in ModifyOutLineByConfig; the keys match the
        /// sizes CalculateFontSize returns for whole-number font sizes.
        /// </summary>
        private static readonly Dictionary<float, TMPOutLineData> configs1 = new Dictionary<float, TMPOutLineData>
        {
            { 18, new TMPOutLineData() { faceDilate = 1, outLineWidth = 0.8f } },
            { 20, new TMPOutLineData() { faceDilate = 0.8f, outLineWidth = 0.6f } },
            { 22, new TMPOutLineData() { faceDilate = 0.6f, outLineWidth = 0.49f } },
            { 24, new TMPOutLineData() { faceDilate = 0.4f, outLineWidth = 0.3f } },
            { 26, new TMPOutLineData() { faceDilate = 0.4f, outLineWidth = 0.33f } },
            { 28, new TMPOutLineData() { faceDilate = 0.4f, outLineWidth = 0.29f } },
            { 30, new TMPOutLineData() { faceDilate = 0.4f, outLineWidth = 0.27f } },
            { 32, new TMPOutLineData() { faceDilate = 0.3f, outLineWidth = 0.27f } },
            { 36, new TMPOutLineData() { faceDilate = 0.3f, outLineWidth = 0.23f } },
            { 48, new TMPOutLineData() { faceDilate = 0.28f, outLineWidth = 0.17f } },
            { 60, new TMPOutLineData() { faceDilate = 0.2f, outLineWidth = 0.13f } },
            { 72, new TMPOutLineData() { faceDilate = 0.16f, outLineWidth = 0.1f } },
            { 80, new TMPOutLineData() { faceDilate = 0.14f, outLineWidth = 0.09f } },
            { 100, new TMPOutLineData() { faceDilate = 0.1f, outLineWidth = 0.07f } },
        };

        /// <summary>
        /// Presets for the second font name, using the same set of keys as configs1.
        /// </summary>
        private static readonly Dictionary<float, TMPOutLineData> configs2 = new Dictionary<float, TMPOutLineData>
        {
            { 18, new TMPOutLineData() { faceDilate = 0.2f, outLineWidth = 0.23f } },
            { 20, new TMPOutLineData() { faceDilate = 0.2f, outLineWidth = 0.23f } },
            { 22, new TMPOutLineData() { faceDilate = 0.2f, outLineWidth = 0.23f } },
            { 24, new TMPOutLineData() { faceDilate = 0.22f, outLineWidth = 0.25f } },
            { 26, new TMPOutLineData() { faceDilate = 0.22f, outLineWidth = 0.25f } },
            { 28, new TMPOutLineData() { faceDilate = 0.22f, outLineWidth = 0.25f } },
            { 30, new TMPOutLineData() { faceDilate = 0.22f, outLineWidth = 0.23f } },
            { 32, new TMPOutLineData() { faceDilate = 0.22f, outLineWidth = 0.23f } },
            { 36, new TMPOutLineData() { faceDilate = 0.22f, outLineWidth = 0.22f } },
            { 48, new TMPOutLineData() { faceDilate = 0.15f, outLineWidth = 0.2f } },
            { 60, new TMPOutLineData() { faceDilate = 0.1f, outLineWidth = 0.15f } },
            { 72, new TMPOutLineData() { faceDilate = 0.00f, outLineWidth = 0.1f } },
            { 80, new TMPOutLineData() { faceDilate = 0, outLineWidth = 0.09f } },
            { 100, new TMPOutLineData() { faceDilate = 0, outLineWidth = 0.07f } },
        };

        private TextMeshProUGUI tmp;
        /// <summary>
        /// Captured from the inspector value in Awake, so SetDefault can restore the original color
        /// after ModifyOutLineColor.
        /// </summary>
        private Color defaultOutLineColor;

        private void Awake()
        {
            tmp = GetComponent<TextMeshProUGUI>();
            defaultOutLineColor = this.outLineColor;
            // Awake runs before the first OnEnable, so any preset is already in the fields before
            // they are first written to the material.
            ModifyOutLineByConfig(tmp, this);
        }

        private void OnEnable()
        {
            // Relies on tmp having been set in Awake.
            tmp.fontMaterial.SetFloat("_FaceDilate", faceDilate);
            tmp.fontMaterial.SetFloat("_OutlineWidth", outLineWidth);
            tmp.fontMaterial.SetColor("_OutlineColor", outLineColor);
        }

        public void SetDefault()
        {
            // Recomputes the preset from the current font and size; when no preset matches, the
            // current dilate and width are kept rather than reset.
            this.enabled = false;
            ModifyOutLineByConfig(tmp, this);
            this.outLineColor = this.defaultOutLineColor;
            this.enabled = true;
        }

        public void ModifyOutLineWidth(float faceDilate, float outLineWidth)
        {
            // Disabling and re-enabling makes OnEnable run again; on an inactive object that call
            // is deferred until the object becomes active.
            this.enabled = false;
            this.faceDilate = faceDilate;
            this.outLineWidth = outLineWidth;
            this.enabled = true;
        }

        public void ModifyOutLineColor(Color outLineColor)
        {
            this.enabled = false;
            this.outLineColor = outLineColor;
            this.enabled = true;
        }

        public void ModifyOutLine(float faceDilate, float outLineWidth, Color outLineColor)
        {
            this.enabled = false;
            this.faceDilate = faceDilate;
            this.outLineWidth = outLineWidth;
            this.outLineColor = outLineColor;
            this.enabled = true;
        }

        public static void ModifyOutLineWidth(Text tmp, float faceDilate, float outLineWidth)
        {
            if (tmp != null)
            {
            }
        }

        public static void ModifyOutLineColor(Text tmp, Color outLineColor)
        {
            if (tmp != null)
            {
            }
        }

        public static void ModifyOutLine(Text tmp, float faceDilate, float outLineWidth, Color outLineColor)
        {
            if (tmp != null)
            {
            }
        }

        private static void ModifyOutLineByConfig(TextMeshProUGUI tmp, TMPOutLine outLine)
        {
            if (tmp != null)
            {
                float size = CalculateFontSize(tmp.fontSize);
                TMPOutLineData outLineData = null;
                // The font is matched by asset name; any other font gets no preset and keeps its
                // serialized values.
                if (tmp.font.name == "FangZhengZhunYuan SDF")
                {
                    configs1.TryGetValue(size, out outLineData);
                }
                else if (tmp.font.name == "SanJiBangShu SDF")
                {
                    configs2.TryGetValue(size, out outLineData);
                }

                // A missing preset leaves the outline fields unchanged.
                if (outLineData != null)
                {
                    outLine.faceDilate = outLineData.faceDilate;
                    outLine.outLineWidth = outLineData.outLineWidth;
                }
            }
        }

        /// <summary>
        /// Snaps a font size to a table key. Sizes up to 18 give 18; from 18 to 32, even values
        /// stay as they are and odd whole values move up by one (19 → 20, 25 → 26). Larger sizes
        /// round up to 36, 48, 60, 72 or 80, for example 40 → 48, and anything above 80 gives 100.
        /// </summary>
        private static float CalculateFontSize(float size)
        {
            if (size <= 18f) return 18f;
            if (size <= 32f)
            {
                if (size % 2 == 0) return size;
                // The cast drops any fraction before one is added, so 23 gives 24.
                return (int)size + 1;
            }

            if (size <= 36f) return 36;
            if (size <= 48f) return 48f;
            if (size <= 60f) return 60f;
            if (size <= 72f) return 72f;
            if (size <= 80f) return 80f;
            return 100f;
        }
    }

    /// <summary>
    /// Dilate and width pair stored in the preset tables.
    /// </summary>
    public class TMPOutLineData
    {
        public float faceDilate;
        public float outLineWidth;
    }
}
