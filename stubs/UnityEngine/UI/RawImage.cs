// Stand-in for Unity: UnityEngine.UI.RawImage, a texture drawn in its rect with a uv rect.
namespace UnityEngine.UI
{
    /// <summary>
    /// With no texture set, mainTexture is null in this stub, unlike Unity, which falls back to the
    /// material's texture or a white one.
    /// </summary>
    public class RawImage : MaskableGraphic
    {
        private Texture textureValue;
        private Rect uvRectValue = new Rect(0f, 0f, 1f, 1f);

        public Texture texture
        {
            get => textureValue;
            set
            {
                if (ReferenceEquals(textureValue, value))
                    return;
                textureValue = value;
                SetVerticesDirty();
                SetMaterialDirty();
            }
        }

        public Rect uvRect
        {
            get => uvRectValue;
            set
            {
                if (uvRectValue == value)
                    return;
                uvRectValue = value;
                SetVerticesDirty();
            }
        }

        public override Texture mainTexture => textureValue;

        /// <summary>Sizes the rect to the texture's pixels within the uv rect.</summary>
        public override void SetNativeSize()
        {
            var tex = mainTexture;
            if (tex == null)
                return;
            var rt = rectTransform;
            rt.anchorMax = rt.anchorMin;
            rt.sizeDelta = new Vector2(Mathf.RoundToInt(tex.width * uvRectValue.width), Mathf.RoundToInt(tex.height * uvRectValue.height));
        }
    }
}
