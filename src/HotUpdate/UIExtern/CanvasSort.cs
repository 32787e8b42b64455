/*
 * Gives a configured list of Canvases rising sortingOrder values, starting above a base order
 * passed in. Each step is 10, and each listed canvas's child group shares one order 10 above its
 * parent. Awake turns the serialized group array into a dictionary keyed by parent canvas.
 * RefreshSortingOrder then walks the list and returns the last order used, so a caller can
 * continue numbering from it.
 */
using System.Collections.Generic;
using UnityEngine;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 用于处理 UI 层级
    /// </summary>
    public class CanvasSort : MonoBehaviour
    {
        /// <summary>
        /// Gap between successive sorting orders.
        /// </summary>
        private const int SORTING_ORDER_INTERVAL = 10;

        /// <summary>
        /// 上一个 Canvas 排序顺序
        /// </summary>
        private int lastSortingOrder = 0;

        private Dictionary<Canvas, Canvas[]> mCanvasGroup;

        public Canvas[] canvas;
        public CanvasSortGroup[] canvasGroup;

        /// <summary>
        /// 开始处理之前的 Canvas 排序顺序
        /// </summary>
        public int BeforeSortingOrder { get; private set; }

        private void Awake()
        {
            if (canvasGroup != null && canvasGroup.Length > 0)
            {
                mCanvasGroup = new Dictionary<Canvas, Canvas[]>(canvasGroup.Length);
                foreach (var d in canvasGroup)
                {
                    // Dictionary.Add throws if two groups share a parent canvas or a parent is
                    // null.
                    mCanvasGroup.Add(d.parent, d.childs);
                }
            }
        }

        /// <summary>
        /// 刷新子级渲染层级
        /// </summary>
        /// <param name="sortingOrder">当前渲染层级</param>
        /// <returns>修改后的渲染层级</returns>
        public int RefreshSortingOrder(int sortingOrder)
        {
            // Example: RefreshSortingOrder(100) with canvases A and B, where A has a group, gives
            // A = 110, A's group = 120, B = 130, and returns 130. With no canvases it returns 100.
            BeforeSortingOrder = sortingOrder;
            lastSortingOrder = sortingOrder;

            RefreshChildCanvas();
            return lastSortingOrder;
        }

        /// <summary>
        /// 刷新所有子级渲染层级
        /// </summary>
        private void RefreshChildCanvas()
        {
            if (canvas == null || canvas.Length <= 0)
            {
                return;
            }

            foreach (var c in canvas)
            {
                lastSortingOrder += SORTING_ORDER_INTERVAL;
                c.sortingOrder = lastSortingOrder;
                RefreshCanvasGroup(c);
            }
        }

        /// <summary>
        /// 刷新子级Canvas组
        /// </summary>
        /// <param name="canvas"></param>
        private void RefreshCanvasGroup(Canvas canvas)
        {
            // Groups are reached only through canvases in the canvas array; a group whose parent
            // is not listed is never sorted.
            if (mCanvasGroup == null || mCanvasGroup.Count <= 0)
                return;

            Canvas[] group;
            if (!mCanvasGroup.TryGetValue(canvas, out group))
            {
                return;
            }

            if (group == null || group.Length <= 0)
                return;
            // Every child in the group gets the same order, one step above its parent.
            lastSortingOrder += SORTING_ORDER_INTERVAL;
            foreach (var c in group)
            {
                c.sortingOrder = lastSortingOrder;
            }
        }
    }

    [System.Serializable]
    public class CanvasSortGroup
    {
        public Canvas parent;
        public Canvas[] childs;
    }
}
