// Stand-in for Unity: UnityEngine.UI.CanvasScaler, setting its root canvas's scale factor (and so its size in canvas units) from the screen size.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [ExecuteAlways]
    [RequireComponent(typeof(Canvas))]
    [DisallowMultipleComponent]
    public class CanvasScaler : UIBehaviour
    {
        public enum ScaleMode
        {
            ConstantPixelSize = 0,
            ScaleWithScreenSize = 1,
            ConstantPhysicalSize = 2
        }

        public enum ScreenMatchMode
        {
            MatchWidthOrHeight = 0,
            Expand = 1,
            Shrink = 2
        }

        public enum Unit
        {
            Centimeters = 0,
            Millimeters = 1,
            Inches = 2,
            Points = 3,
            Picas = 4
        }

        public ScaleMode uiScaleMode { get; set; } = ScaleMode.ConstantPixelSize;
        public float scaleFactor { get; set; } = 1f;
        public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
        public ScreenMatchMode screenMatchMode { get; set; } = ScreenMatchMode.MatchWidthOrHeight;
        public float matchWidthOrHeight { get; set; }
        public float referencePixelsPerUnit { get; set; } = 100f;
        public Unit physicalUnit { get; set; } = Unit.Points;
        public float fallbackScreenDPI { get; set; } = 96f;
        public float defaultSpriteDPI { get; set; } = 96f;

        protected override void OnEnable()
        {
            base.OnEnable();
            Handle();
        }

        protected virtual void Update() => Handle();

        /// <summary>The scale a root canvas gets for the current screen.</summary>
        private float ComputeScale()
        {
            switch (uiScaleMode)
            {
                case ScaleMode.ScaleWithScreenSize:
                {
                    float w = Screen.width / Mathf.Max(1f, referenceResolution.x);
                    float h = Screen.height / Mathf.Max(1f, referenceResolution.y);
                    switch (screenMatchMode)
                    {
                        case ScreenMatchMode.Expand:
                            return Mathf.Min(w, h);
                        case ScreenMatchMode.Shrink:
                            return Mathf.Max(w, h);
                        default:
                            float log = Mathf.Lerp(Mathf.Log(w, 2f), Mathf.Log(h, 2f), Mathf.Clamp01(matchWidthOrHeight));
                            return Mathf.Pow(2f, log);
                    }
                }
                case ScaleMode.ConstantPhysicalSize:
                {
                    float dpi = Screen.dpi > 0f ? Screen.dpi : fallbackScreenDPI;
                    float target = physicalUnit switch
                    {
                        Unit.Centimeters => 2.54f,
                        Unit.Millimeters => 25.4f,
                        Unit.Inches => 1f,
                        Unit.Points => 72f,
                        _ => 6f
                    };
                    return dpi / target;
                }
                default:
                    return scaleFactor;
            }
        }

        protected virtual void Handle()
        {
            var canvas = GetComponent<Canvas>();
            if (canvas == null || !canvas.isRootCanvas)
                return;
            float scale = ComputeScale();
            if (scale <= 0f || float.IsNaN(scale))
                scale = 1f;
            canvas.scaleFactor = scale;
            // defaultSpriteDPI is never read here; in Unity the constant physical size mode also
            // scales referencePixelsPerUnit by the target DPI over defaultSpriteDPI, while this
            // stub always passes referencePixelsPerUnit on unchanged.
            canvas.referencePixelsPerUnit = referencePixelsPerUnit;
            // A screen-space canvas covers the screen: its size in canvas units is the screen's over the scale.
            if (canvas.renderMode != RenderMode.WorldSpace && transform is RectTransform rt)
            {
                rt.sizeDelta = new Vector2(Screen.width / scale, Screen.height / scale);
                rt.localScale = new Vector3(scale, scale, scale);
            }
        }
    }
}
