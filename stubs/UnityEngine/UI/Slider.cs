// Stand-in for Unity: UnityEngine.UI.Slider; value is clamped to [minValue, maxValue] (whole numbers if asked), raises onValueChanged and moves the fill and handle rects.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public class Slider : Selectable, IDragHandler, IInitializePotentialDragHandler
    {
        public enum Direction
        {
            LeftToRight = 0,
            RightToLeft = 1,
            BottomToTop = 2,
            TopToBottom = 3
        }

        [Serializable]
        public class SliderEvent : UnityEvent<float>
        {
        }

        private float minValueField;
        private float maxValueField = 1f;
        private bool wholeNumbersField;
        private float valueField;
        private Direction directionField = Direction.LeftToRight;
        private RectTransform fillRectField;
        private RectTransform handleRectField;
        private SliderEvent valueChanged = new SliderEvent();

        public SliderEvent onValueChanged
        {
            get => valueChanged;
            set => valueChanged = value;
        }

        public RectTransform fillRect
        {
            get => fillRectField;
            set
            {
                fillRectField = value;
                UpdateVisuals();
            }
        }

        public RectTransform handleRect
        {
            get => handleRectField;
            set
            {
                handleRectField = value;
                UpdateVisuals();
            }
        }

        public Direction direction
        {
            get => directionField;
            set
            {
                directionField = value;
                UpdateVisuals();
            }
        }

        public float minValue
        {
            get => minValueField;
            set
            {
                if (minValueField == value)
                    return;
                minValueField = value;
                Set(valueField, true);
                UpdateVisuals();
            }
        }

        public float maxValue
        {
            get => maxValueField;
            set
            {
                if (maxValueField == value)
                    return;
                maxValueField = value;
                Set(valueField, true);
                UpdateVisuals();
            }
        }

        public bool wholeNumbers
        {
            get => wholeNumbersField;
            set
            {
                if (wholeNumbersField == value)
                    return;
                wholeNumbersField = value;
                Set(valueField, true);
                UpdateVisuals();
            }
        }

        public virtual float value
        {
            get => wholeNumbersField ? Mathf.Round(valueField) : valueField;
            set => Set(value, true);
        }

        public float normalizedValue
        {
            get => Mathf.Approximately(minValueField, maxValueField) ? 0f : Mathf.InverseLerp(minValueField, maxValueField, value);
            set => this.value = Mathf.Lerp(minValueField, maxValueField, value);
        }

        public virtual void SetValueWithoutNotify(float input) => Set(input, false);

        private float ClampValue(float input)
        {
            float v = Mathf.Clamp(input, minValueField, maxValueField);
            return wholeNumbersField ? Mathf.Round(v) : v;
        }

        protected virtual void Set(float input, bool sendCallback = true)
        {
            float newValue = ClampValue(input);
            if (valueField == newValue)
                return;
            valueField = newValue;
            UpdateVisuals();
            if (sendCallback)
                valueChanged.Invoke(newValue);
        }

        private int Axis => directionField == Direction.LeftToRight || directionField == Direction.RightToLeft ? 0 : 1;

        private bool Reversed => directionField == Direction.RightToLeft || directionField == Direction.TopToBottom;

        // The fill stretches from the start to the value; the handle sits at the value.
        private void UpdateVisuals()
        {
            // Only anchors are moved here. When the fill holds an Image of type Filled, Unity sets
            // its fillAmount instead and leaves the fill's anchors alone.
            float n = normalizedValue;
            if (fillRectField != null)
            {
                var min = Vector2.zero;
                var max = Vector2.one;
                if (Reversed)
                    min[Axis] = 1f - n;
                else
                    max[Axis] = n;
                fillRectField.anchorMin = min;
                fillRectField.anchorMax = max;
            }
            if (handleRectField != null)
            {
                var min = Vector2.zero;
                var max = Vector2.one;
                min[Axis] = max[Axis] = Reversed ? 1f - n : n;
                handleRectField.anchorMin = min;
                handleRectField.anchorMax = max;
            }
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            Set(valueField, false);
            UpdateVisuals();
        }

        /// <summary>
        /// Slider has no OnPointerDown of its own, so a click without a drag leaves the value
        /// unchanged. In Unity, pressing outside the handle moves the value to the pointer.
        /// </summary>
        public virtual void OnInitializePotentialDrag(PointerEventData eventData) => eventData.useDragThreshold = false;

        /// <summary>Dragging sets the value from the pointer's place along the slider's rect.</summary>
        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!IsActive() || !IsInteractable() || eventData.button != PointerEventData.InputButton.Left)
                return;
            // The pointer is measured against the slider's own rect, with no grab offset. Unity
            // uses the rect of the handle's or fill's parent and keeps the offset from where the
            // handle was pressed.
            var rt = transform as RectTransform;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, eventData.position, eventData.pressEventCamera, out var local))
                return;
            var r = rt.rect;
            float size = r.size[Axis];
            if (size <= 0f)
                return;
            float n = Mathf.Clamp01((local[Axis] - r.min[Axis]) / size);
            normalizedValue = Reversed ? 1f - n : n;
        }
    }
}
