/*
 * Base view for rows of the add-friend list: it keeps the panel, the row data and the click
 * callback, and gives subclasses a shrink animation plus a way to pause the panel's scrolling
 * while the animation runs.
 */
using cfg;
using DG.Tweening;
using EnhancedUI.EnhancedScroller;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace game
{
    public class FriendAddItem : EnhancedScrollerCellView
    {
        public Vector2 zoomOut = new Vector2(0.4f, 0.4f);
        public float zoomOutTime = 0.15f;

        protected Vector3 originalScale = Vector3.one;

        protected FriendAddItemData m_Data;
        protected FishingFriendAddPanel m_Panel;
        public UnityAction<FriendAddItemData> Callback;

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="data"></param>
        public virtual void SetData(FishingFriendAddPanel panel, FriendAddItemData data, UnityAction<FriendAddItemData> callback)
        {
            m_Panel = panel;
            m_Data = data;
            // The previous callback is replaced, not combined, because the scroller can rebind a
            // view to another row.
            Callback = null;
            Callback = callback;
        }

        /// <summary>
        /// 开始锁定滚动
        /// </summary>
        /// <param name="lockTime"></param>
        protected void LockScrollView(float lockTime = -1f)
        {
            if (m_Panel == null)
            {
                return;
            }

            // A negative lockTime means the default, the animation time plus 0.1 s: 0.15 + 0.1 =
            // 0.25 s with the default zoomOutTime.
            if (lockTime < 0)
            {
                lockTime = zoomOutTime + 0.1f;
            }

            m_Panel.StartLockScrollView(lockTime);
        }

        protected void ResumeScale()
        {
            // Restores the original scale, for example on a reused view that had been shrunk.
            GetComponent<RectTransform>().localScale = originalScale;
        }

        protected void StartScalingAnimation(TweenCallback onComplete)
        {
            // Running tweens on this transform are killed first, so repeated calls do not stack.
            transform.DOKill();
            var targetScale = new Vector3(zoomOut.x, zoomOut.y, originalScale.z);
            transform.DOScale(targetScale, zoomOutTime).SetEase(Ease.OutQuad).OnComplete(onComplete);
        }
    }
}
