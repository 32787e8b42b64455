/*
 * Base for pooled UI elements, holding their RectTransform and tag; InitFromPool re-parents the
 * element and resets its scale, rotation, pivot and anchors.
 */
using UnityEngine;

namespace HotUpdate.UIExtern.Emoji
{
    /// <summary>
    /// 对象池回调 基类
    /// </summary>
    public class CacheBase
    {
        public RectTransform rectTrans;
        public TagData tg;
        /// <summary>
        /// 取出时重置其属性
        /// </summary>
        public virtual void InitFromPool(Transform parent)
        {
            rectTrans.SetParent(parent);
            rectTrans.localScale = Vector3.one;
            rectTrans.localRotation = Quaternion.identity;
            // A zero pivot and zero anchors make positions relative to the parent's bottom-left
            // corner.
            rectTrans.pivot = Vector2.zero;
            rectTrans.anchorMax = rectTrans.anchorMin = Vector2.zero;
        }
    }
}
