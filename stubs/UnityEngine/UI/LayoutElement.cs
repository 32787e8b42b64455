// Stand-in for Unity: UnityEngine.UI.LayoutElement, sizes set by hand for the layout (a negative size sets nothing), or left out of it.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class LayoutElement : UIBehaviour, ILayoutElement, ILayoutIgnorer
    {
        private bool ignoreLayoutValue;
        private float minWidthValue = -1f;
        private float minHeightValue = -1f;
        private float preferredWidthValue = -1f;
        private float preferredHeightValue = -1f;
        private float flexibleWidthValue = -1f;
        private float flexibleHeightValue = -1f;
        private int layoutPriorityValue = 1;

        public virtual bool ignoreLayout
        {
            get => ignoreLayoutValue;
            set => Set(ref ignoreLayoutValue, value);
        }

        public virtual float minWidth
        {
            get => minWidthValue;
            set => Set(ref minWidthValue, value);
        }

        public virtual float minHeight
        {
            get => minHeightValue;
            set => Set(ref minHeightValue, value);
        }

        public virtual float preferredWidth
        {
            get => preferredWidthValue;
            set => Set(ref preferredWidthValue, value);
        }

        public virtual float preferredHeight
        {
            get => preferredHeightValue;
            set => Set(ref preferredHeightValue, value);
        }

        public virtual float flexibleWidth
        {
            get => flexibleWidthValue;
            set => Set(ref flexibleWidthValue, value);
        }

        public virtual float flexibleHeight
        {
            get => flexibleHeightValue;
            set => Set(ref flexibleHeightValue, value);
        }

        public virtual int layoutPriority
        {
            get => layoutPriorityValue;
            set => Set(ref layoutPriorityValue, value);
        }

        private void Set<T>(ref T field, T value)
        {
            if (System.Collections.Generic.EqualityComparer<T>.Default.Equals(field, value))
                return;
            field = value;
            SetDirty();
        }

        public virtual void CalculateLayoutInputHorizontal()
        {
        }

        public virtual void CalculateLayoutInputVertical()
        {
        }

        /// <summary>
        /// Unity also marks the layout dirty when the parent changes or when animation applies
        /// properties; here only enabling, disabling and changed properties do.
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
            if (IsActive())
                LayoutRebuilder.MarkLayoutForRebuild(transform as RectTransform);
        }
    }
}
