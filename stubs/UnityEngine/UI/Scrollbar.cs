// Stand-in for Unity: UnityEngine.UI.Scrollbar; value in [0, 1] (in steps if numberOfSteps > 1) raising onValueChanged, with the handle's size.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Scrollbar : Selectable
    {
        public enum Direction
        {
            LeftToRight = 0,
            RightToLeft = 1,
            BottomToTop = 2,
            TopToBottom = 3
        }

        [Serializable]
        public class ScrollEvent : UnityEvent<float>
        {
        }

        private float valueField;
        private float sizeField = 0.2f;
        private int stepsField;
        private ScrollEvent valueChanged = new ScrollEvent();

        public RectTransform handleRect { get; set; }

        public Direction direction { get; set; }

        public ScrollEvent onValueChanged
        {
            get => valueChanged;
            set => valueChanged = value;
        }

        public float value
        {
            get
            {
                float v = valueField;
                if (stepsField > 1)
                    v = Mathf.Round(v * (stepsField - 1)) / (stepsField - 1);
                return v;
            }
            set => Set(value, true);
        }

        /// <summary>
        /// Size is only clamped and stored, and value does not move the handle either, unlike
        /// Unity's scrollbar, which sets handleRect's anchors from both.
        /// </summary>
        public float size
        {
            get => sizeField;
            set => sizeField = Mathf.Clamp01(value);
        }

        public int numberOfSteps
        {
            get => stepsField;
            set
            {
                stepsField = value;
                Set(valueField, true);
            }
        }

        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        private void Set(float input, bool sendCallback)
        {
            float old = value;
            valueField = Mathf.Clamp01(input);
            if (old == value)
                return;
            if (sendCallback)
                valueChanged.Invoke(value);
        }
    }
}
