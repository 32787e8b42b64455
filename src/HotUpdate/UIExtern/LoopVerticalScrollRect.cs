/*
 * Specializes the loop scroll rect for vertical scrolling. It gives the base class the vertical
 * axis through GetDimension and GetVector, and measures a cell as its height plus ContentSpacing.
 * UpdateItems adds or removes cells at both ends so the content just covers the viewport. Each
 * edge is handled on its own: a cell is added as soon as the view passes the content edge, but
 * cells are removed only after the content overhangs by more than threshold. The gap between those
 * two conditions keeps the same cell from being added and removed back and forth.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// Vertical version of LoopScrollRect; cells run top to bottom, and a GridLayoutGroup must use
    /// FixedColumnCount.
    /// </summary>
    [AddComponentMenu("UI/Loop Vertical Scroll Rect", 51)]
    [DisallowMultipleComponent]
    public class LoopVerticalScrollRect : LoopScrollRect
    {
        protected override void Awake()
        {
            base.Awake();
            // Assigned after base.Awake, so it overrides whatever the base leaves in
            // directionSign.
            directionSign = -1;
            if (gridLayout != null && gridLayout.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
            {
                LogUtil.LogError("[LoopVerticalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        protected override float GetSize(RectTransform item)
        {
            // Spacing is counted once per cell, so a cell 100 high with spacing 10 reports 110.
            // With a grid, every cell uses cellSize.y; otherwise the item's preferred height is
            // used.
            float size = ContentSpacing;
            if (gridLayout != null)
            {
                size += gridLayout.cellSize.y;
            }
            else
            {
                size += LayoutUtility.GetPreferredHeight(item);
            }
            return size;
        }

        /// <summary>
        /// Moving the content up counts as a positive scroll distance.
        /// </summary>
        protected override float GetDimension(Vector2 vector)
        {
            return vector.y;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(0, value);
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            // The bottom edge: add cells while the view reaches below the content, remove them
            // once they are more than threshold below the view.
            if (viewBounds.min.y < contentBounds.min.y)
            {
                float size = NewItemAtEnd();
                float totalSize = size;
                // Keeps adding while the view still reaches below the grown content. For example,
                // with view min -500, content min -400 and a first cell of 100, the test -500 <
                // -500 is false, so only one cell is added. A size of 0 ends the loop.
                while (size > 0 && viewBounds.min.y < contentBounds.min.y - totalSize)
                {
                    size = NewItemAtEnd();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }
            else if (viewBounds.min.y > contentBounds.min.y + threshold)
            {
                float size = DeleteItemAtEnd();
                float totalSize = size;
                // threshold widens the removal test, so a cell is deleted only while the content
                // overhangs the view bottom by more than threshold plus what has already been
                // removed.
                while (size > 0 && viewBounds.min.y > contentBounds.min.y + threshold + totalSize)
                {
                    size = DeleteItemAtEnd();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }

            // The top edge, the same way.
            if (viewBounds.max.y > contentBounds.max.y)
            {
                float size = NewItemAtStart();
                float totalSize = size;
                while (size > 0 && viewBounds.max.y > contentBounds.max.y + totalSize)
                {
                    size = NewItemAtStart();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }
            else if (viewBounds.max.y < contentBounds.max.y - threshold)
            {
                float size = DeleteItemAtStart();
                float totalSize = size;
                while (size > 0 && viewBounds.max.y < contentBounds.max.y - threshold - totalSize)
                {
                    size = DeleteItemAtStart();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }

            // True if any of the four branches added or removed a cell of nonzero size.
            return changed;
        }
    }
}
