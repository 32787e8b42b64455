/*
 * Keeps a minimap frame in step with a large map's ScrollRect and lets the user scroll the map by
 * pressing or dragging on the minimap. UpdateContentScale sizes the frame from the
 * viewport-to-content ratio and then calls UpdateMiniMap, which places the frame from
 * scrollRect.normalizedPosition. MoveTo goes the other way, turning a pointer position into a
 * normalized position. Nothing here listens for map changes, so UpdateContentScale must be called
 * after the content size or scale changes, and UpdateMiniMap after scrolling.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 小地图：按大地图滚动视图的显示区域摆放取景框，按下或拖动小地图时把大地图滚到对应位置。
    /// 大地图内容的局部坐标按大小比例换算到小地图上。
    /// </summary>
    public class MiniMapDrag : MonoBehaviour, IPointerDownHandler, IDragHandler
    {
        /// <summary>
        /// 大地图的滚动视图
        /// </summary>
        public ScrollRect scrollRect;
        /// <summary>
        /// 取景框，表示大地图当前显示的区域
        /// </summary>
        public RectTransform frame;

        private RectTransform Rect
        {
            get { return transform as RectTransform; }
        }

        /// <summary>
        /// 大地图内容（含缩放）的大小
        /// </summary>
        private Vector2 ContentSize
        {
            get
            {
                if (scrollRect == null || scrollRect.content == null)
                {
                    return Vector2.zero;
                }
                Vector2 size = scrollRect.content.rect.size;
                Vector3 scale = scrollRect.content.localScale;
                // Multiplies by localScale so a zoomed-in map gives the frame a smaller share;
                // rect size alone would ignore zoom.
                return new Vector2(size.x * scale.x, size.y * scale.y);
            }
        }

        /// <summary>
        /// 大地图缩放后，按显示区域和内容的比例调整取景框的大小
        /// </summary>
        public void UpdateContentScale()
        {
            if (frame != null && scrollRect != null && Rect != null)
            {
                Vector2 content = ContentSize;
                RectTransform view = scrollRect.viewport != null ? scrollRect.viewport : scrollRect.transform as RectTransform;
                if (content.x > 0 && content.y > 0 && view != null)
                {
                    Vector2 mini = Rect.rect.size;
                    Vector2 viewSize = view.rect.size;
                    // Each axis is the minimap size times the visible fraction, clamped to at most
                    // 1. For example, a viewport 800 wide, scaled content 3200 wide and a minimap
                    // 200 wide give a frame 50 wide.
                    frame.sizeDelta = new Vector2(mini.x * Mathf.Clamp01(viewSize.x / content.x), mini.y * Mathf.Clamp01(viewSize.y / content.y));
                }
            }
            UpdateMiniMap();
        }

        /// <summary>
        /// 按大地图的滚动位置摆放取景框
        /// </summary>
        public void UpdateMiniMap()
        {
            if (frame == null || scrollRect == null || Rect == null)
            {
                return;
            }
            Vector2 free = Rect.rect.size - frame.rect.size;
            Vector2 normalized = scrollRect.normalizedPosition;
            // Maps normalized 0..1 to an offset either side of the anchor. With a minimap of 200
            // and a frame of 50, free is 150, so normalized 0 gives -75 and 1 gives +75. This
            // lands inside the minimap only when the frame is anchored at its centre.
            frame.anchoredPosition = new Vector2((normalized.x - 0.5f) * free.x, (normalized.y - 0.5f) * free.y);
        }

        /// <summary>
        /// 大地图内容上的位置在小地图上的位置
        /// </summary>
        public Vector2 GetPosition(Vector2 mapPosition)
        {
            if (scrollRect == null || scrollRect.content == null || Rect == null)
            {
                return Vector2.zero;
            }
            // Unlike ContentSize, this uses the unscaled rect, so mapPosition is taken in the
            // content's own local units.
            Vector2 size = scrollRect.content.rect.size;
            Vector2 mini = Rect.rect.size;
            if (size.x <= 0 || size.y <= 0)
            {
                return Vector2.zero;
            }
            return new Vector2(mapPosition.x * mini.x / size.x, mapPosition.y * mini.y / size.y);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            MoveTo(eventData);
        }

        public void OnDrag(PointerEventData eventData)
        {
            MoveTo(eventData);
        }

        private void MoveTo(PointerEventData eventData)
        {
            if (scrollRect == null || Rect == null)
            {
                return;
            }
            // Returns false when the pointer ray misses the minimap plane, and the event is then
            // ignored.
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(Rect, eventData.position, eventData.pressEventCamera, out Vector2 local))
            {
                return;
            }
            Rect rect = Rect.rect;
            // Stops inertia first so the scroll rect's velocity does not carry the map away from
            // the position set next.
            scrollRect.StopMovement();
            // The pointer becomes a 0..1 fraction of the minimap. For example, local x at
            // rect.xMin plus a quarter of the width gives normalized x 0.25. Clamping pins drags
            // outside the minimap to its edges.
            scrollRect.normalizedPosition = new Vector2(Mathf.Clamp01((local.x - rect.xMin) / rect.width), Mathf.Clamp01((local.y - rect.yMin) / rect.height));
            UpdateMiniMap();
        }
    }
}
