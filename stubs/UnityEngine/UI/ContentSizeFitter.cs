// Stand-in for Unity: UnityEngine.UI.ContentSizeFitter, sizing its own rect to its layout's minimum or preferred size.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [ExecuteAlways]
    [RequireComponent(typeof(RectTransform))]
    public class ContentSizeFitter : UIBehaviour, ILayoutSelfController
    {
        public enum FitMode
        {
            Unconstrained = 0,
            MinSize = 1,
            PreferredSize = 2
        }

        private FitMode horizontalFitValue = FitMode.Unconstrained;
        private FitMode verticalFitValue = FitMode.Unconstrained;

        public FitMode horizontalFit
        {
            get => horizontalFitValue;
            set
            {
                if (horizontalFitValue == value)
                    return;
                horizontalFitValue = value;
                SetDirty();
            }
        }

        public FitMode verticalFit
        {
            get => verticalFitValue;
            set
            {
                if (verticalFitValue == value)
                    return;
                verticalFitValue = value;
                SetDirty();
            }
        }

        private RectTransform rectTransform => transform as RectTransform;

        private void Fit(int axis)
        {
            var fit = axis == 0 ? horizontalFitValue : verticalFitValue;
            // Unlike Unity, no driven-properties tracker locks the rect's size here, and a change
            // of the rect's dimensions does not mark the layout for rebuild.
            if (fit == FitMode.Unconstrained)
                return;
            float size = fit == FitMode.MinSize ? LayoutUtility.GetMinSize(rectTransform, axis) : LayoutUtility.GetPreferredSize(rectTransform, axis);
            rectTransform.SetSizeWithCurrentAnchors((RectTransform.Axis)axis, size);
        }

        public virtual void SetLayoutHorizontal() => Fit(0);

        public virtual void SetLayoutVertical() => Fit(1);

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
            if (IsActive())
                LayoutRebuilder.MarkLayoutForRebuild(rectTransform);
        }
    }
}
