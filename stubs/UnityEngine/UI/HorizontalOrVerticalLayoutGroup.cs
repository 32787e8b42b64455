// Stand-in for Unity: UnityEngine.UI.HorizontalOrVerticalLayoutGroup, HorizontalLayoutGroup and VerticalLayoutGroup: children in a row or column with spacing, sized from their layout sizes when the group controls them.
namespace UnityEngine.UI
{
    public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
    {
        private float spacingValue;
        private bool forceExpandWidth = true;
        private bool forceExpandHeight = true;
        private bool controlWidth = true;
        private bool controlHeight = true;
        private bool reverse;

        public float spacing
        {
            get => spacingValue;
            set => SetProperty(ref spacingValue, value);
        }

        public bool childForceExpandWidth
        {
            get => forceExpandWidth;
            set => SetProperty(ref forceExpandWidth, value);
        }

        public bool childForceExpandHeight
        {
            get => forceExpandHeight;
            set => SetProperty(ref forceExpandHeight, value);
        }

        public bool childControlWidth
        {
            get => controlWidth;
            set => SetProperty(ref controlWidth, value);
        }

        public bool childControlHeight
        {
            get => controlHeight;
            set => SetProperty(ref controlHeight, value);
        }

        public bool reverseArrangement
        {
            get => reverse;
            set => SetProperty(ref reverse, value);
        }

        private bool Controls(int axis) => axis == 0 ? controlWidth : controlHeight;

        private bool Expands(int axis) => axis == 0 ? forceExpandWidth : forceExpandHeight;

        private void ChildSizes(RectTransform child, int axis, out float min, out float preferred, out float flexible)
        {
            if (Controls(axis))
            {
                min = LayoutUtility.GetMinSize(child, axis);
                preferred = LayoutUtility.GetPreferredSize(child, axis);
                flexible = LayoutUtility.GetFlexibleSize(child, axis);
            }
            else
            {
                // In this stub a child the group does not size reports its rect size. Unity
                // reports its sizeDelta, which differs when the child's anchors are apart.
                min = preferred = child.rect.size[axis];
                flexible = 0f;
            }
            if (Expands(axis))
                flexible = Mathf.Max(flexible, 1f);
        }

        /// <summary>The group's own sizes on the axis: along the row the children's sum with spacing, across it the largest child.</summary>
        protected void CalcAlongAxis(int axis, bool isVertical)
        {
            float pad = PaddingAlong(axis);
            bool across = isVertical != (axis == 1);
            float min = 0f, preferred = 0f, flexible = 0f;
            foreach (var child in rectChildren)
            {
                ChildSizes(child, axis, out float cMin, out float cPref, out float cFlex);
                if (across)
                {
                    min = Mathf.Max(min, cMin);
                    preferred = Mathf.Max(preferred, cPref);
                    flexible = Mathf.Max(flexible, cFlex);
                }
                else
                {
                    min += cMin;
                    preferred += cPref;
                    flexible += cFlex;
                }
            }
            if (!across && rectChildren.Count > 1)
            {
                min += spacingValue * (rectChildren.Count - 1);
                preferred += spacingValue * (rectChildren.Count - 1);
            }
            SetLayoutInputForAxis(min + pad, Mathf.Max(min, preferred) + pad, flexible, axis);
        }

        /// <summary>Sizes and places the children on the axis.</summary>
        protected void SetChildrenAlongAxis(int axis, bool isVertical)
        {
            float available = rectTransform.rect.size[axis] - PaddingAlong(axis);
            bool across = isVertical != (axis == 1);
            int count = rectChildren.Count;
            if (across)
            {
                // Each child fills the room or takes its preferred size, placed by the alignment.
                float alignment = GetAlignmentOnAxis(axis);
                foreach (var child in rectChildren)
                {
                    ChildSizes(child, axis, out float cMin, out float cPref, out float cFlex);
                    float size = Controls(axis) ? Mathf.Max(cMin, cFlex > 0f ? available : Mathf.Min(available, cPref)) : child.rect.size[axis];
                    float start = GetStartOffset(axis, size);
                    if (Controls(axis))
                        SetChildAlongAxis(child, axis, start, size);
                    else
                        SetChildAlongAxis(child, axis, start);
                }
                return;
            }

            // Along the row: preferred sizes, squeezed towards the minimum when short of room, the spare room shared by flexibility.
            var sizes = new float[count];
            var flexes = new float[count];
            float totalMin = 0f, totalPref = 0f, totalFlex = 0f;
            for (int i = 0; i < count; i++)
            {
                ChildSizes(rectChildren[i], axis, out float cMin, out float cPref, out float cFlex);
                sizes[i] = cPref;
                flexes[i] = cFlex;
                totalMin += cMin;
                totalPref += cPref;
                totalFlex += cFlex;
                if (Controls(axis) && cMin > cPref)
                    sizes[i] = cMin;
            }
            float room = available - (count > 1 ? spacingValue * (count - 1) : 0f);
            if (Controls(axis) && room < totalPref && totalPref > totalMin)
            {
                float t = Mathf.Clamp01((room - totalMin) / (totalPref - totalMin));
                for (int i = 0; i < count; i++)
                {
                    ChildSizes(rectChildren[i], axis, out float cMin, out float cPref, out _);
                    sizes[i] = Mathf.Lerp(cMin, cPref, t);
                }
            }
            float used = 0f;
            foreach (float s in sizes)
                used += s;
            float spare = Mathf.Max(0f, room - used);
            float extraSpacing = 0f;
            if (spare > 0f && totalFlex > 0f)
            {
                if (Controls(axis))
                    for (int i = 0; i < count; i++)
                        sizes[i] += spare * flexes[i] / totalFlex;
                else if (count > 0)
                    extraSpacing = spare / count;
                spare = 0f;
            }
            float total = extraSpacing * count + (count > 1 ? spacingValue * (count - 1) : 0f);
            foreach (float size in sizes)
                total += size;
            float pos = GetStartOffset(axis, total);
            for (int n = 0; n < count; n++)
            {
                int i = reverse ? count - 1 - n : n;
                var child = rectChildren[i];
                // In this stub spare room is shared equally when the group does not size the
                // children, and each child is centred in its share. Unity gives that room out by
                // flexibility and places the child in its cell by the group's child alignment.
                float offset = extraSpacing * 0.5f;
                if (Controls(axis))
                    SetChildAlongAxis(child, axis, pos + offset, sizes[i]);
                else
                    SetChildAlongAxis(child, axis, pos + offset);
                pos += sizes[i] + extraSpacing + spacingValue;
            }
        }
    }

    [AddComponentMenu("Layout/Horizontal Layout Group", 150)]
    public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            CalcAlongAxis(0, false);
        }

        public override void CalculateLayoutInputVertical() => CalcAlongAxis(1, false);

        public override void SetLayoutHorizontal() => SetChildrenAlongAxis(0, false);

        public override void SetLayoutVertical() => SetChildrenAlongAxis(1, false);
    }

    [AddComponentMenu("Layout/Vertical Layout Group", 151)]
    public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
    {
        public override void CalculateLayoutInputHorizontal()
        {
            base.CalculateLayoutInputHorizontal();
            CalcAlongAxis(0, true);
        }

        public override void CalculateLayoutInputVertical() => CalcAlongAxis(1, true);

        public override void SetLayoutHorizontal() => SetChildrenAlongAxis(0, true);

        public override void SetLayoutVertical() => SetChildrenAlongAxis(1, true);
    }
}
