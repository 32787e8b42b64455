// Stand-in for Unity: UnityEngine.UI.LayoutGroup, the base of the layout groups: its padding and alignment, its laid-out children and its own layout sizes.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour, ILayoutElement, ILayoutGroup
    {
        private RectOffset paddingValue = new RectOffset();
        private TextAnchor childAlignmentValue = TextAnchor.UpperLeft;
        private readonly List<RectTransform> children = new List<RectTransform>();
        private Vector2 totalMin;
        private Vector2 totalPreferred;
        private Vector2 totalFlexible;

        public RectOffset padding
        {
            get => paddingValue;
            set
            {
                // A null padding is replaced by an empty RectOffset and the layout is marked dirty
                // even when nothing changed; Unity stores null and marks dirty only on a change.
                paddingValue = value ?? new RectOffset();
                SetDirty();
            }
        }

        public TextAnchor childAlignment
        {
            get => childAlignmentValue;
            set
            {
                if (childAlignmentValue == value)
                    return;
                childAlignmentValue = value;
                SetDirty();
            }
        }

        protected RectTransform rectTransform => transform as RectTransform;

        /// <summary>The active children that take part in the layout.</summary>
        protected List<RectTransform> rectChildren => children;

        public virtual void CalculateLayoutInputHorizontal()
        {
            children.Clear();
            foreach (Transform t in rectTransform)
            {
                if (!(t is RectTransform rt) || !t.gameObject.activeInHierarchy)
                    continue;
                bool ignored = false;
                foreach (var c in t.GetComponents<Component>())
                    if (c is ILayoutIgnorer ignorer && (!(c is Behaviour b) || b.isActiveAndEnabled) && ignorer.ignoreLayout)
                        ignored = true;
                if (!ignored)
                    children.Add(rt);
            }
        }

        public abstract void CalculateLayoutInputVertical();

        public abstract void SetLayoutHorizontal();

        public abstract void SetLayoutVertical();

        public virtual float minWidth => totalMin.x;
        public virtual float preferredWidth => totalPreferred.x;
        public virtual float flexibleWidth => totalFlexible.x;
        public virtual float minHeight => totalMin.y;
        public virtual float preferredHeight => totalPreferred.y;
        public virtual float flexibleHeight => totalFlexible.y;
        public virtual int layoutPriority => 0;

        protected float GetTotalMinSize(int axis) => totalMin[axis];
        protected float GetTotalPreferredSize(int axis) => totalPreferred[axis];
        protected float GetTotalFlexibleSize(int axis) => totalFlexible[axis];

        protected void SetLayoutInputForAxis(float totalMin, float totalPreferred, float totalFlexible, int axis)
        {
            this.totalMin[axis] = totalMin;
            this.totalPreferred[axis] = totalPreferred;
            this.totalFlexible[axis] = totalFlexible;
        }

        protected int PaddingAlong(int axis) => axis == 0 ? paddingValue.horizontal : paddingValue.vertical;

        /// <summary>0 for left/top, 0.5 for centre, 1 for right/bottom.</summary>
        protected float GetAlignmentOnAxis(int axis) => axis == 0 ? (int)childAlignmentValue % 3 * 0.5f : (int)childAlignmentValue / 3 * 0.5f;

        /// <summary>Where the children start when they need that much room: the padding plus the share of the spare room the alignment gives.</summary>
        protected float GetStartOffset(int axis, float requiredSpaceWithoutPadding)
        {
            float required = requiredSpaceWithoutPadding + PaddingAlong(axis);
            float available = rectTransform.rect.size[axis];
            float surplus = available - required;
            return (axis == 0 ? paddingValue.left : paddingValue.top) + surplus * GetAlignmentOnAxis(axis);
        }

        /// <summary>Places the child at pos from the left (axis 0) or top (axis 1) edge, keeping its size.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos) => SetChildAlongAxis(rect, axis, pos, rect.rect.size[axis]);

        /// <summary>Places the child at pos from the left (axis 0) or top (axis 1) edge with that size.</summary>
        protected void SetChildAlongAxis(RectTransform rect, int axis, float pos, float size)
        {
            if (rect == null)
                return;
            rect.SetInsetAndSizeFromParentEdge(axis == 0 ? RectTransform.Edge.Left : RectTransform.Edge.Top, pos, size);
        }

        /// <summary>
        /// Unity also marks the group dirty when its children change, when its rect is resized or
        /// when animation applies properties; this stub marks it only on enable, disable and
        /// property changes.
        /// </summary>
        protected override void OnEnable()
        {
            base.OnEnable();
            SetDirty();
        }

        protected override void OnDisable()
        {
            SetDirty();
            base.OnDisable();
        }

        protected void SetDirty()
        {
            // Unity defers a mark made while a layout rebuild is running to a coroutine; here it
            // is queued at once.
            if (IsActive())
                LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }

        protected void SetProperty<T>(ref T currentValue, T newValue)
        {
            if (EqualityComparer<T>.Default.Equals(currentValue, newValue))
                return;
            currentValue = newValue;
            SetDirty();
        }
    }
}
