using AOT;
using UnityEngine;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// Vertical version of LoopScrollRect; only a FixedColumnCount GridLayoutGroup is supported.
    /// </summary>
    [AddComponentMenu("UI/Loop Vertical Scroll Rect", 51)]
    [DisallowMultipleComponent]
    public class LoopVerticalScrollRect : LoopScrollRect
    {

        protected override void Awake()
        {
            base.Awake();
            // Sets the fill direction sign used by the base class for vertical layout.
            directionSign = -1;
            GridLayoutGroup layout = Content.GetComponent<GridLayoutGroup>();
            if (layout != null && layout.constraint != GridLayoutGroup.Constraint.FixedColumnCount)
            {
                LogUtil.LogError("[LoopVerticalScrollRect] unsupported GridLayoutGroup constraint");
            }
        }

        protected override float GetSize(RectTransform item)
        {
            // The size of each item includes spacing; a grid uses its fixed cellSize.y, otherwise
            // the item's preferred height.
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
        /// Moving content up counts as a positive scroll distance, as the axis already points up.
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
            // Adds items at the end until the content reaches the bottom edge of the view; stops
            // when a call returns 0.
            if (viewBounds.min.y < contentBounds.min.y)
            {
                float size = NewItemAtEnd();
                float totalSize = size;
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

            // The same steps for the top edge; items at the start are added or removed separately
            // from the end.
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

            return changed;
        }
    }
}
