// Stand-in for EnhancedScroller (EnhancedUI): the recycling scroller that asks the project's IEnhancedScrollerDelegate
// (src/EnhancedUI, the plug-in's delegates file, kept in the project) for its cells. It is built into the fishing game's
// assembly, beside that file. Nothing is drawn: cells are laid end to end by the sizes the delegate gives, the scroll
// position picks the first shown cell, and the cells shown are those from it that fit the view (at most ShownCellLimit, 20,
// and 20 when the view has no size). Cells leaving the view are given back and reused for the same prefab.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScroller : MonoBehaviour
    {
        public enum TweenType
        {
            immediate,
            linear
        }

        public enum LoopJumpDirectionEnum
        {
            Closest
        }

        /// <summary>The most cells shown at once.</summary>
        private const int ShownCellLimit = 20;

        public CellViewVisibilityChangedDelegate cellViewVisibilityChanged;
        public CellViewWillRecycleDelegate cellViewWillRecycle;

        private IEnhancedScrollerDelegate scrollerDelegate;
        private bool reloadPending;
        private readonly List<float> cellOffsets = new List<float>();
        private readonly List<float> cellSizes = new List<float>();
        private readonly SortedDictionary<int, EnhancedScrollerCellView> shownCells = new SortedDictionary<int, EnhancedScrollerCellView>();
        private readonly List<EnhancedScrollerCellView> recycledCells = new List<EnhancedScrollerCellView>();
        private float scrollPosition;
        private Coroutine tween;
        private Transform container;
        private ScrollRect scrollRect;

        /// <summary>The delegate that gives the cells; setting it reloads the cells on the next frame.</summary>
        public IEnhancedScrollerDelegate Delegate
        {
            get => scrollerDelegate;
            set
            {
                scrollerDelegate = value;
                reloadPending = true;
            }
        }

        /// <summary>The scroll rect on this object that the cells scroll in.</summary>
        public ScrollRect ScrollRect => scrollRect != null ? scrollRect : scrollRect = GetComponent<ScrollRect>();

        /// <summary>The cells' parent: the scroll rect's content, or a "Container" child made for them.</summary>
        public Transform Container
        {
            get
            {
                if (container == null)
                {
                    if (ScrollRect != null && ScrollRect.content != null)
                        container = ScrollRect.content;
                    else
                    {
                        var go = new GameObject("Container", typeof(RectTransform));
                        go.transform.SetParent(transform, false);
                        container = go.transform;
                    }
                }
                return container;
            }
        }

        /// <summary>How far the view is scrolled from the first cell, from 0 to ScrollSize.</summary>
        public float ScrollPosition
        {
            get => scrollPosition;
            set
            {
                scrollPosition = Mathf.Clamp(value, 0f, ScrollSize);
                ShowCells();
            }
        }

        /// <summary>How far the view can scroll: the cells' total size less the view's size.</summary>
        private float ScrollSize
        {
            get
            {
                int n = cellSizes.Count;
                float total = n == 0 ? 0f : cellOffsets[n - 1] + cellSizes[n - 1];
                return Mathf.Max(0f, total - ViewSize);
            }
        }

        /// <summary>The height of the view: the scroll rect's viewport, or this object.</summary>
        private float ViewSize
        {
            get
            {
                var view = ScrollRect != null && ScrollRect.viewport != null ? ScrollRect.viewport : transform as RectTransform;
                return view != null ? view.rect.height : 0f;
            }
        }

        private void Update()
        {
            if (reloadPending)
                ReloadData();
        }

        /// <summary>Asks the delegate again for the cell count and sizes, then for the cells shown at the given part of the scroll size.</summary>
        public void ReloadData(float scrollPositionFactor = 0f)
        {
            reloadPending = false;
            foreach (var cell in shownCells.Values)
                Recycle(cell);
            shownCells.Clear();
            cellOffsets.Clear();
            cellSizes.Clear();
            if (scrollerDelegate == null)
                return;
            int count = scrollerDelegate.GetNumberOfCells(this);
            float offset = 0f;
            for (int i = 0; i < count; i++)
            {
                float size = scrollerDelegate.GetCellViewSize(this, i);
                cellOffsets.Add(offset);
                cellSizes.Add(size);
                offset += size;
            }
            scrollPosition = Mathf.Clamp01(scrollPositionFactor) * ScrollSize;
            ShowCells();
        }

        /// <summary>A cell made from the prefab: a given-back one if there is one, else a new copy under the container.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            if (cellPrefab == null)
                throw new ArgumentNullException(nameof(cellPrefab));
            for (int i = recycledCells.Count - 1; i >= 0; i--)
            {
                var cell = recycledCells[i];
                if (cell == null)
                {
                    recycledCells.RemoveAt(i);
                    continue;
                }
                if (cell.prefab == cellPrefab)
                {
                    recycledCells.RemoveAt(i);
                    cell.gameObject.SetActive(true);
                    return cell;
                }
            }
            var made = Instantiate(cellPrefab, Container, false);
            made.prefab = cellPrefab;
            return made;
        }

        /// <summary>Scrolls so the cell of dataIndex stands at scrollerOffset (part of the view) with cellOffset (part of the cell),
        /// at once or over tweenTime, then calls jumpComplete.</summary>
        public void JumpToDataIndex(int dataIndex, float scrollerOffset = 0f, float cellOffset = 0f, bool useSpacing = true,
            TweenType tweenType = TweenType.immediate, float tweenTime = 0f, Action jumpComplete = null,
            LoopJumpDirectionEnum loopJumpDirection = LoopJumpDirectionEnum.Closest, bool forceCalculateRange = false)
        {
            if (cellSizes.Count == 0)
            {
                jumpComplete?.Invoke();
                return;
            }
            dataIndex = Mathf.Clamp(dataIndex, 0, cellSizes.Count - 1);
            float target = Mathf.Clamp(cellOffsets[dataIndex] - scrollerOffset * ViewSize + cellOffset * cellSizes[dataIndex], 0f, ScrollSize);
            if (tween != null)
            {
                StopCoroutine(tween);
                tween = null;
            }
            if (tweenType == TweenType.immediate || tweenTime <= 0f)
            {
                ScrollPosition = target;
                jumpComplete?.Invoke();
                return;
            }
            tween = StartCoroutine(Tween(scrollPosition, target, tweenTime, jumpComplete));
        }

        private IEnumerator Tween(float from, float to, float time, Action jumpComplete)
        {
            float elapsed = 0f;
            while (elapsed < time)
            {
                elapsed += Time.unscaledDeltaTime;
                ScrollPosition = Mathf.Lerp(from, to, elapsed / time);
                yield return null;
            }
            ScrollPosition = to;
            tween = null;
            jumpComplete?.Invoke();
        }

        /// <summary>Shows the cells from the one at the scroll position that fit the view, giving back those that left it.</summary>
        private void ShowCells()
        {
            int count = cellSizes.Count;
            int first = 0;
            while (first < count - 1 && cellOffsets[first] + cellSizes[first] <= scrollPosition)
                first++;
            float view = ViewSize;
            int end = first;
            while (end < count && end - first < ShownCellLimit && (view <= 0f || cellOffsets[end] < scrollPosition + view))
                end++;

            foreach (var index in new List<int>(shownCells.Keys))
            {
                if (index >= first && index < end)
                    continue;
                Recycle(shownCells[index]);
                shownCells.Remove(index);
            }
            if (scrollerDelegate == null)
                return;
            for (int index = first; index < end; index++)
            {
                if (shownCells.ContainsKey(index))
                    continue;
                var cell = scrollerDelegate.GetCellView(this, index, index);
                if (cell == null)
                    continue;
                cell.dataIndex = index;
                cell.cellIndex = index;
                cell.transform.SetParent(Container, false);
                cell.gameObject.SetActive(true);
                shownCells[index] = cell;
                cellViewVisibilityChanged?.Invoke(cell);
            }
            foreach (var cell in shownCells.Values)
                cell.transform.SetAsLastSibling();
        }

        private void Recycle(EnhancedScrollerCellView cell)
        {
            if (cell == null)
                return;
            cellViewWillRecycle?.Invoke(cell);
            cell.gameObject.SetActive(false);
            cellViewVisibilityChanged?.Invoke(cell);
            recycledCells.Add(cell);
        }
    }
}
