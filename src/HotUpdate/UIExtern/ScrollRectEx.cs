/*
 * Lets a ScrollRect sit inside another: each drag is judged once at its start, and if it runs
 * along an axis this list cannot scroll, the begin, drag and end calls go to the nearest
 * ScrollRect above instead, with routeToParent carrying that choice until the drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 可嵌套的滚动列表：拖动方向与自己的滚动方向不一致时，把这次拖动交给上层的 ScrollRect
    /// （如横向滚动的频道栏放在竖向滚动的面板里）。
    /// </summary>
    public class ScrollRectEx : ScrollRect
    {
        /// <summary>
        /// 本次拖动是否交给了上层
        /// </summary>
        private bool routeToParent;

        private ScrollRect ParentScroll
        {
            // The search starts at the parent because GetComponentInParent also checks the object
            // itself, which would find this list; at the hierarchy root the result is null.
            get { return transform.parent != null ? transform.parent.GetComponentInParent<ScrollRect>() : null; }
        }

        public override void OnInitializePotentialDrag(PointerEventData eventData)
        {
            ScrollRect parent = ParentScroll;
            if (parent != null) parent.OnInitializePotentialDrag(eventData);
            base.OnInitializePotentialDrag(eventData);
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            Vector2 delta = eventData.delta;
            // Ties count as vertical: a delta of (3,3) gives alongX false. With both axes enabled
            // nothing is routed; with neither, every drag is.
            bool alongX = Mathf.Abs(delta.x) > Mathf.Abs(delta.y);
            // 只能横向滚动却竖着拖，或只能竖向滚动却横着拖
            routeToParent = (!horizontal && alongX) || (!vertical && !alongX);
            ScrollRect parent = ParentScroll;
            if (routeToParent && parent != null)
            {
                parent.OnBeginDrag(eventData);
            }
            else
            {
                routeToParent = false;
                base.OnBeginDrag(eventData);
            }
        }

        public override void OnDrag(PointerEventData eventData)
        {
            if (routeToParent)
            {
                ParentScroll?.OnDrag(eventData);
            }
            else
            {
                base.OnDrag(eventData);
            }
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            if (routeToParent)
            {
                ParentScroll?.OnEndDrag(eventData);
                routeToParent = false;
            }
            else
            {
                base.OnEndDrag(eventData);
            }
        }
    }
}
