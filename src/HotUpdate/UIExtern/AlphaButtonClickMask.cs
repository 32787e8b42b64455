/*
 * Limits clicks on an Image to pixels whose alpha is above 0.1 by acting as an
 * ICanvasRaycastFilter. Start checks that the sprite's texture can be read and logs an error if
 * not. IsRaycastLocationValid maps the screen point into the sprite's texture coordinates and
 * samples alpha there.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;
using Debug = AOT.LogUtil;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 根据Alpha值判定点击区域,需要用到具有读写权限的透明图片
    /// 挂在button节点上,取消raycast target勾选
    /// </summary>
    public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
    {
        protected Image image;

        public void Start()
        {
            // The Image must be on the same GameObject and have a sprite.
            this.image = this.GetComponent<Image>();
            var texture2D = this.image.sprite.texture;
            bool badTexture = false;
            if (texture2D != null)
            {
                try
                {
                    // Used only as a probe: GetPixels32 throws UnityException when the texture is
                    // not readable, and the result is discarded.
                    texture2D.GetPixels32();
                }
                catch (UnityException e)
                {
                    Debug.LogError(e.Message);
                    badTexture = true;
                }
            }
            else
            {
                badTexture = true;
            }
            if (badTexture)
            {
                Debug.LogError("此脚本需要一个具有readable的Texture2D的图片才能工作");
            }
        }
        
        public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
        {
            RectTransformUtility.ScreenPointToLocalPointInRectangle(this.image.rectTransform, sp, eventCamera, out var worldPoint);
            Vector2 pivot = this.image.rectTransform.pivot;
            // Turns the pivot-relative local point into a 0–1 fraction of the rect. Example: pivot
            // x 0.5, width 200 and local x 50 give 0.75.
            Vector2 point = new Vector2(pivot.x + worldPoint.x / this.image.rectTransform.rect.width, pivot.y + worldPoint.y / this.image.rectTransform.rect.height);
            // Places the fraction inside the sprite's sub-rect of the texture in pixels, so
            // atlased sprites sample their own region. The next lines normalise this to texture
            // UV.
            Vector2 vector = new Vector2(this.image.sprite.rect.x + point.x * this.image.sprite.rect.width, this.image.sprite.rect.y + point.y * this.image.sprite.rect.height);
            vector.x /= this.image.sprite.texture.width;
            vector.y /= this.image.sprite.texture.height;
            float alpha = this.image.sprite.texture.GetPixelBilinear(vector.x, vector.y).a;
            return alpha > 0.1f;
        }
    }
}
