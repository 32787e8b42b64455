/*
 * Horizontal version of LoopScrollRect. Its overrides supply the x-axis measurements that the
 * shared loop-scroll logic works with: cell extent, and conversion between vectors and a single
 * scalar. UpdateItems compares the viewport bounds with the content bounds on each side and adds
 * or removes cells at either end until the content covers the view. It reports whether anything
 * changed.
 */
using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    [AddComponentMenu("UI/Loop Horizontal Scroll Rect", 50)]
    [DisallowMultipleComponent]
    public class LoopHorizontalScrollRect : LoopScrollRect
    {

        protected override void Awake()
        {
            base.Awake();
            directionSign = 1;
            GridLayoutGroup layout = Content.GetComponent<GridLayoutGroup>();
            // Only a grid constrained to a fixed row count is expected; any other constraint is
            // logged, but Awake carries on.
            if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedRowCount)
            {
                LogUtil.LogError("[LoopHorizontalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        protected override float GetSize(RectTransform item)
        {
            // Each cell's extent includes the spacing: with spacing 10 and cellSize.x 100, every
            // cell counts as 110. Without a grid, the item's preferred width is used.
            float size = ContentSpacing;
            if (gridLayout != null)
            {
                size += gridLayout.cellSize.x;
            }
            else
            {
                size += LayoutUtility.GetPreferredWidth(item);
            }

            return size;
        }

        protected override float GetDimension(Vector2 vector)
        {
            // The x value is negated, and GetVector negates it back, so GetVector(GetDimension(v))
            // gives (v.x, 0).
            return -vector.x;
        }

        protected override Vector2 GetVector(float value)
        {
            return new Vector2(-value, 0);
        }

        protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
        {
            bool changed = false;
            // The view's right edge is past the content, so cells are appended. The loop stops
            // when a call returns 0 (nothing added) or the added width covers the gap. For
            // example, a gap of 250 with 110-wide cells adds three cells (totals 110, 220, 330).
            if (viewBounds.max.x > contentBounds.max.x)
            {
                float size = NewItemAtEnd();
                float totalSize = size;
                while (size > 0 && viewBounds.max.x > contentBounds.max.x + totalSize)
                {
                    size = NewItemAtEnd();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }
            else if (viewBounds.max.x < contentBounds.max.x - threshold)
            {
                // Cells are trimmed from the end only once the content overhangs the view by more
                // than threshold. This margin keeps small movements from removing cells that would
                // be needed again at once.
                float size = DeleteItemAtEnd();
                float totalSize = size;
                while (size > 0 && viewBounds.max.x < contentBounds.max.x - threshold - totalSize)
                {
                    size = DeleteItemAtEnd();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }

            // The start edge is checked independently of the end edge, so one call can change both
            // sides.
            if (viewBounds.min.x < contentBounds.min.x)
            {
                float size = NewItemAtStart();
                float totalSize = size;
                while (size > 0 && viewBounds.min.x < contentBounds.min.x - totalSize)
                {
                    size = NewItemAtStart();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }
            else if (viewBounds.min.x > contentBounds.min.x + threshold)
            {
                float size = DeleteItemAtStart();
                float totalSize = size;
                while (size > 0 && viewBounds.min.x > contentBounds.min.x + threshold + totalSize)
                {
                    size = DeleteItemAtStart();
                    totalSize += size;
                }
                if (totalSize > 0)
                {
                    changed = true;
                }
            }

            // True if any cell was added or removed on either side.
            return changed;
        }
    }
}
