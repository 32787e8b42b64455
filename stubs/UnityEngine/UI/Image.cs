// Stand-in for Unity: UnityEngine.UI.Image, a sprite drawn in its rect (simple, sliced, tiled or filled), with its native size and layout sizes.
using System;

namespace UnityEngine.UI
{
    public class Image : MaskableGraphic, ILayoutElement
    {
        public enum Type
        {
            Simple = 0,
            Sliced = 1,
            Tiled = 2,
            Filled = 3
        }

        public enum FillMethod
        {
            Horizontal = 0,
            Vertical = 1,
            Radial90 = 2,
            Radial180 = 3,
            Radial360 = 4
        }

        public enum OriginHorizontal
        {
            Left = 0,
            Right = 1
        }

        public enum OriginVertical
        {
            Bottom = 0,
            Top = 1
        }

        public enum Origin90
        {
            BottomLeft = 0,
            TopLeft = 1,
            TopRight = 2,
            BottomRight = 3
        }

        public enum Origin180
        {
            Bottom = 0,
            Left = 1,
            Top = 2,
            Right = 3
        }

        public enum Origin360
        {
            Bottom = 0,
            Right = 1,
            Top = 2,
            Left = 3
        }

        private Sprite spriteValue;
        private Sprite overrideSpriteValue;
        private Type typeValue = Type.Simple;
        private FillMethod fillMethodValue = FillMethod.Radial360;
        private float fillAmountValue = 1f;
        private bool fillClockwiseValue = true;
        private int fillOriginValue;
        private bool fillCenterValue = true;
        private bool preserveAspectValue;
        private float pixelsPerUnitMultiplierValue = 1f;

        public Sprite sprite
        {
            get => spriteValue;
            set
            {
                if (ReferenceEquals(spriteValue, value))
                    return;
                spriteValue = value;
                SetAllDirty();
            }
        }

        public Sprite overrideSprite
        {
            get => activeSprite;
            set
            {
                if (ReferenceEquals(overrideSpriteValue, value))
                    return;
                overrideSpriteValue = value;
                SetAllDirty();
            }
        }

        private Sprite activeSprite => overrideSpriteValue != null ? overrideSpriteValue : spriteValue;

        public Type type
        {
            get => typeValue;
            set
            {
                if (typeValue == value)
                    return;
                typeValue = value;
                SetVerticesDirty();
            }
        }

        public FillMethod fillMethod
        {
            get => fillMethodValue;
            set
            {
                if (fillMethodValue == value)
                    return;
                fillMethodValue = value;
                fillOriginValue = 0;
                SetVerticesDirty();
            }
        }

        public float fillAmount
        {
            get => fillAmountValue;
            set
            {
                float v = Mathf.Clamp01(value);
                if (fillAmountValue == v)
                    return;
                fillAmountValue = v;
                SetVerticesDirty();
            }
        }

        public bool fillClockwise
        {
            get => fillClockwiseValue;
            set
            {
                fillClockwiseValue = value;
                SetVerticesDirty();
            }
        }

        public int fillOrigin
        {
            get => fillOriginValue;
            set
            {
                fillOriginValue = value;
                SetVerticesDirty();
            }
        }

        public bool fillCenter
        {
            get => fillCenterValue;
            set
            {
                fillCenterValue = value;
                SetVerticesDirty();
            }
        }

        public bool preserveAspect
        {
            get => preserveAspectValue;
            set
            {
                preserveAspectValue = value;
                SetVerticesDirty();
            }
        }

        public bool useSpriteMesh { get; set; }

        /// <summary>
        /// In this stub the threshold is only stored: this Image is no ICanvasRaycastFilter, so it
        /// never affects raycasts. Unity's Image rejects hits on sprite pixels whose alpha is below
        /// it.
        /// </summary>
        public float alphaHitTestMinimumThreshold { get; set; }

        public float pixelsPerUnitMultiplier
        {
            get => pixelsPerUnitMultiplierValue;
            set => pixelsPerUnitMultiplierValue = Math.Max(0.01f, value);
        }

        public bool hasBorder => activeSprite != null && activeSprite.border.sqrMagnitude > 0f;

        public override Texture mainTexture => activeSprite != null ? activeSprite.texture : null;

        // Pixels of the sprite per canvas unit.
        public float pixelsPerUnit
        {
            get
            {
                float spritePpu = activeSprite != null ? activeSprite.pixelsPerUnit : 100f;
                var c = canvas;
                float referencePpu = c != null ? c.referencePixelsPerUnit : 100f;
                // In this stub the multiplier is folded in, so it also scales SetNativeSize and
                // the preferred sizes. For example, a 200 ppu sprite on a 100 ppu canvas with
                // multiplier 2 gives 4 here. Unity's pixelsPerUnit gives 2 and applies the
                // multiplier only to sliced and tiled meshes.
                return spritePpu / referencePpu * pixelsPerUnitMultiplierValue;
            }
        }

        /// <summary>Sizes the rect to the sprite's pixel size (anchors drawn together), as Unity does for a simple or filled image.</summary>
        public override void SetNativeSize()
        {
            var s = activeSprite;
            if (s == null)
                return;
            float ppu = pixelsPerUnit;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(s.rect.width / ppu, s.rect.height / ppu);
            SetAllDirty();
        }

        protected override void OnPopulateMesh(VertexHelper toFill)
        {
            // In this stub sliced and tiled images get the base single quad with 0 to 1 UVs, and
            // preserveAspect, fillCenter and useSpriteMesh are never read. Unity builds nine-slice
            // and tiled meshes, keeps the aspect when asked and uses the sprite's own UV rect.
            if (activeSprite == null || typeValue != Type.Filled)
            {
                base.OnPopulateMesh(toFill);
                return;
            }
            // A filled image: the quad cut to the filled part along its fill direction (radial fills are cut as horizontal).
            var r = rectTransform.rect;
            Color32 c = color;
            toFill.Clear();
            if (fillAmountValue <= 0f)
                return;
            float xMax = r.xMax, yMax = r.yMax, xMin = r.xMin, yMin = r.yMin;
            if (fillMethodValue == FillMethod.Vertical)
            {
                if (fillOriginValue == (int)OriginVertical.Top)
                    yMin = r.yMax - r.height * fillAmountValue;
                else
                    yMax = r.yMin + r.height * fillAmountValue;
            }
            else if (fillOriginValue == (int)OriginHorizontal.Right && fillMethodValue == FillMethod.Horizontal)
                xMin = r.xMax - r.width * fillAmountValue;
            else
                xMax = r.xMin + r.width * fillAmountValue;
            toFill.AddVert(new Vector3(xMin, yMin), c, new Vector2((xMin - r.xMin) / r.width, (yMin - r.yMin) / r.height));
            toFill.AddVert(new Vector3(xMin, yMax), c, new Vector2((xMin - r.xMin) / r.width, (yMax - r.yMin) / r.height));
            toFill.AddVert(new Vector3(xMax, yMax), c, new Vector2((xMax - r.xMin) / r.width, (yMax - r.yMin) / r.height));
            toFill.AddVert(new Vector3(xMax, yMin), c, new Vector2((xMax - r.xMin) / r.width, (yMin - r.yMin) / r.height));
            toFill.AddTriangle(0, 1, 2);
            toFill.AddTriangle(2, 3, 0);
        }

        // ---- layout: the sprite's size ----

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }

        public virtual float minWidth => 0f;

        public virtual float preferredWidth
        {
            get
            {
                var s = activeSprite;
                if (s == null)
                    return 0f;
                if (typeValue == Type.Sliced || typeValue == Type.Tiled)
                    return (s.border.x + s.border.z) / pixelsPerUnit;
                return s.rect.width / pixelsPerUnit;
            }
        }

        public virtual float flexibleWidth => -1f;

        public virtual float minHeight => 0f;

        public virtual float preferredHeight
        {
            get
            {
                var s = activeSprite;
                if (s == null)
                    return 0f;
                if (typeValue == Type.Sliced || typeValue == Type.Tiled)
                    return (s.border.y + s.border.w) / pixelsPerUnit;
                return s.rect.height / pixelsPerUnit;
            }
        }

        public virtual float flexibleHeight => -1f;

        public virtual int layoutPriority => 0;
    }
}
