/*
 * Drives a _FillAmount shader property on a SpriteRenderer through a MaterialPropertyBlock, so
 * each renderer has its own fill while the material stays shared. Awake loads the named sprite,
 * assigns the mask material and records the sprite's horizontal UV range. A 0 to 1 fill is mapped
 * into that range when it is set and when the object is enabled.
 */
using UnityEngine;
using HotUpdate.UI;
namespace HotUpdate.Play
{
    [RequireComponent(typeof(SpriteRenderer))]
    public class SpriteRendererMask : MonoBehaviour
    {
        private static readonly int FILL_AMOUNT = Shader.PropertyToID("_FillAmount");
        [Range(0, 1)]
        private float fillAmount = 1.0f;
        private SpriteRenderer spriteRenderer;
        private MaterialPropertyBlock props;
        private Vector2 fillAmountRange = Vector2.zero;
        public string spriteName = null;
        public float FillAmount
        {
            get => fillAmount;
            set
            {
                fillAmount = value;
                SetFillAmount();
            }
        }

        void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            UIUtil.SetSpriteRenderer(spriteRenderer, spriteName);
            spriteRenderer.sharedMaterial = UIStaticTemplate.SpriteDefaultMaskMat;
            props = new MaterialPropertyBlock();
            if (spriteRenderer.sprite)
            {
                Vector2[] uv = spriteRenderer.sprite.uv;
                // Uses the first three UV vertices. For a packed sprite the range is its slice of
                // the atlas; for example, u runs from 0.25 to 0.5, so a fill of 0.5 sends 0.375.
                fillAmountRange.x = Mathf.Min(uv[0].x, uv[1].x, uv[2].x);
                fillAmountRange.y = Mathf.Max(uv[0].x, uv[1].x, uv[2].x);
            }
        }

        void OnEnable()
        {
            SetFillAmount();
        }
        void SetFillAmount()
        {
            // A value set while inactive is kept in fillAmount and applied by OnEnable.
            if (!gameObject.activeInHierarchy)
            {
                return;
            }
            spriteRenderer.GetPropertyBlock(props);
            props.SetFloat(FILL_AMOUNT, Mathf.Lerp(fillAmountRange.x, fillAmountRange.y, fillAmount));
            spriteRenderer.SetPropertyBlock(props);
        }
    }
}
