/*
 * Scales a SpriteRenderer on a RectTransform so that the sprite fills the rect. Each frame, in
 * edit mode too, it finds the nearest Canvas up the hierarchy. When that canvas's scale factor has
 * changed by more than 0.01 since the last resize, it sets localScale from the rect size, the
 * sprite size and the canvas's reference pixels per unit.
 */
using UnityEngine;
namespace HotUpdate.Play
{
    [RequireComponent(typeof(SpriteRenderer))]
    [ExecuteInEditMode]
    public class SpriteRendererScaler : MonoBehaviour
    {
        public Vector3 spriteLocalScale = Vector3.one;

        private Canvas rootCanvas;
        private SpriteRenderer sprite;
        /// <summary>
        /// Starting at 0 makes the first pass with a canvas resize. A change in the rect size alone
        /// does not trigger a resize.
        /// </summary>
        private float lastScale = 0;

        void Update()
        {
            UpdateLocalScale();
        }

        void UpdateLocalScale()
        {
            if (!rootCanvas)
            {
                rootCanvas = GetParentCanvas();
            }
            if (!sprite)
            {
                sprite = GetComponent<SpriteRenderer>();
            }
            RectTransform rtr = transform as RectTransform;
            if (rootCanvas && rtr && sprite)
            {
                float scaleFactor = rootCanvas.scaleFactor;
                if (Mathf.Abs(lastScale - scaleFactor) > 0.01f)
                {
                    Rect rect = rtr.rect;
                    float pixelsPerUnit = rootCanvas.referencePixelsPerUnit;
                    Vector2 spriteSize = sprite.size * pixelsPerUnit;
                    Vector3 tempScale = spriteLocalScale;
                    lastScale = scaleFactor;
                    // For example, with 100 pixels per unit, a 1×1 sprite (100 px) in a 200×100
                    // rect gives x 2 and y 1, which the final multiply turns into 200 and 100.
                    tempScale.x *= (rect.width / spriteSize.x);
                    tempScale.y *= (rect.height / spriteSize.y);
                    tempScale *= pixelsPerUnit;
                    rtr.localScale = tempScale;
                }
            }
        }
        Canvas GetParentCanvas()
        {
            Transform t = transform;
            while (t)
            {
                Canvas canvas = t.GetComponent<Canvas>();
                if (canvas)
                {
                    return canvas;
                }
                t = t.parent;
            }
            return null;
        }
    }
}
