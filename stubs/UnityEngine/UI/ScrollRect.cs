// Stand-in for Unity: UnityEngine.UI.ScrollRect; dragging and scrolling move the content within the viewport (clamped, elastic or free), inertia runs on the frame loop, a move raises onValueChanged with the normalized position.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    [RequireComponent(typeof(RectTransform))]
    public class ScrollRect : UIBehaviour, IInitializePotentialDragHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IScrollHandler
    {
        public enum MovementType
        {
            Unrestricted = 0,
            Elastic = 1,
            Clamped = 2
        }

        public enum ScrollbarVisibility
        {
            Permanent = 0,
            AutoHide = 1,
            AutoHideAndExpandViewport = 2
        }

        [Serializable]
        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        private RectTransform contentValue;
        private RectTransform viewportValue;
        private ScrollRectEvent valueChanged = new ScrollRectEvent();
        private Vector2 velocityValue;
        private bool dragging;
        private bool scrolling;
        private Vector2 pointerStartLocalCursor;
        private Vector2 contentStartPosition;
        private Vector2 prevPosition;
        private bool hasPrev;
        private Scrollbar horizontalBar;
        private Scrollbar verticalBar;

        public RectTransform content
        {
            // Unity returns the content as assigned, which is null if it was never set. Here an
            // unset content is filled from Placeholders.Grow with the path "Viewport/Content", and
            // the viewport below is filled the same way with "Viewport".
            get => contentValue ??= Placeholders.Grow<RectTransform>(this, "Viewport/Content");
            set
            {
                contentValue = value;
                RecordPosition();
            }
        }

        public RectTransform viewport
        {
            get => viewportValue ??= Placeholders.Grow<RectTransform>(this, "Viewport");
            set => viewportValue = value;
        }

        public bool horizontal { get; set; } = true;
        public bool vertical { get; set; } = true;
        public MovementType movementType { get; set; } = MovementType.Elastic;
        public float elasticity { get; set; } = 0.1f;
        public bool inertia { get; set; } = true;
        public float decelerationRate { get; set; } = 0.135f;
        public float scrollSensitivity { get; set; } = 1f;
        /// <summary>
        /// Both visibility settings are only stored, and nothing here hides the scrollbars or
        /// resizes the viewport. Unity applies AutoHide and AutoHideAndExpandViewport in its
        /// update.
        /// </summary>
        public ScrollbarVisibility horizontalScrollbarVisibility { get; set; }
        public ScrollbarVisibility verticalScrollbarVisibility { get; set; }

        public Scrollbar horizontalScrollbar
        {
            get => horizontalBar;
            set
            {
                if (horizontalBar != null)
                    horizontalBar.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
                horizontalBar = value;
                if (horizontalBar != null && isActiveAndEnabled)
                    horizontalBar.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
            }
        }

        public Scrollbar verticalScrollbar
        {
            get => verticalBar;
            set
            {
                if (verticalBar != null)
                    verticalBar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
                verticalBar = value;
                if (verticalBar != null && isActiveAndEnabled)
                    verticalBar.onValueChanged.AddListener(SetVerticalNormalizedPosition);
            }
        }

        public ScrollRectEvent onValueChanged
        {
            get => valueChanged;
            set => valueChanged = value;
        }

        public Vector2 velocity
        {
            get => velocityValue;
            set => velocityValue = value;
        }

        protected RectTransform viewRect
        {
            get
            {
                var v = viewport;
                return v != null ? v : (RectTransform)transform;
            }
        }

        private RectTransform rectTransform => (RectTransform)transform;

        // ---- bounds in the view's space ----

        protected Bounds viewBounds
        {
            get
            {
                var r = viewRect.rect;
                return new Bounds(r.center, r.size);
            }
        }

        protected Bounds contentBounds => GetBounds(content);

        private Bounds GetBounds(RectTransform rt)
        {
            if (rt == null)
                return new Bounds();
            var corners = new Vector3[4];
            rt.GetWorldCorners(corners);
            var view = viewRect;
            var min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
            var max = new Vector3(float.MinValue, float.MinValue, float.MinValue);
            foreach (var c in corners)
            {
                var p = view.InverseTransformPoint(c);
                min = Vector3.Min(min, p);
                max = Vector3.Max(max, p);
            }
            var b = new Bounds(min, Vector3.zero);
            b.Encapsulate(max);
            return b;
        }

        // How far the content must move so that it covers the view (along the axes it scrolls), after a move by delta.
        private Vector2 CalculateOffset(Vector2 delta)
        {
            var offset = Vector2.zero;
            if (movementType == MovementType.Unrestricted || content == null)
                return offset;
            var cb = contentBounds;
            var vb = viewBounds;
            Vector2 min = cb.min;
            Vector2 max = cb.max;
            for (int axis = 0; axis < 2; axis++)
            {
                if (axis == 0 ? !horizontal : !vertical)
                    continue;
                // A content smaller than the view counts as the view's size, kept at its pivot.
                float contentSize = max[axis] - min[axis];
                float viewSize = vb.size[axis];
                if (contentSize < viewSize)
                {
                    float pivot = content.pivot[axis];
                    float extra = viewSize - contentSize;
                    min[axis] -= extra * pivot;
                    max[axis] += extra * (1f - pivot);
                }
                min[axis] += delta[axis];
                max[axis] += delta[axis];
                if (min[axis] > vb.min[axis])
                    offset[axis] = vb.min[axis] - min[axis];
                else if (max[axis] < vb.max[axis])
                    offset[axis] = vb.max[axis] - max[axis];
            }
            return offset;
        }

        // ---- normalized position ----

        public Vector2 normalizedPosition
        {
            get => new Vector2(horizontalNormalizedPosition, verticalNormalizedPosition);
            set
            {
                SetNormalizedPosition(value.x, 0);
                SetNormalizedPosition(value.y, 1);
            }
        }

        public float horizontalNormalizedPosition
        {
            get => GetNormalizedPosition(0);
            set => SetNormalizedPosition(value, 0);
        }

        public float verticalNormalizedPosition
        {
            get => GetNormalizedPosition(1);
            set => SetNormalizedPosition(value, 1);
        }

        private void SetHorizontalNormalizedPosition(float value) => SetNormalizedPosition(value, 0);

        private void SetVerticalNormalizedPosition(float value) => SetNormalizedPosition(value, 1);

        private float GetNormalizedPosition(int axis)
        {
            if (content == null)
                return 0f;
            var cb = contentBounds;
            var vb = viewBounds;
            float hidden = cb.size[axis] - vb.size[axis];
            if (hidden <= 0f)
                return vb.min[axis] > cb.min[axis] ? 1f : 0f;
            return (vb.min[axis] - cb.min[axis]) / hidden;
        }

        /// <summary>Moves the content so that the given fraction of its hidden part lies before the view (0: start, 1: end).</summary>
        protected virtual void SetNormalizedPosition(float value, int axis)
        {
            if (content == null)
                return;
            var cb = contentBounds;
            var vb = viewBounds;
            float hidden = cb.size[axis] - vb.size[axis];
            float contentMin = vb.min[axis] - value * hidden;
            float delta = contentMin - cb.min[axis];
            if (Mathf.Abs(delta) > 0.01f)
            {
                var local = content.localPosition;
                local[axis] += delta;
                content.localPosition = local;
                velocityValue[axis] = 0f;
                UpdateScrollbars();
            }
        }

        /// <summary>Places the content (only along the axes the rect scrolls).</summary>
        protected virtual void SetContentAnchoredPosition(Vector2 position)
        {
            var c = content;
            if (c == null)
                return;
            if (!horizontal)
                position.x = c.anchoredPosition.x;
            if (!vertical)
                position.y = c.anchoredPosition.y;
            if (position != c.anchoredPosition)
            {
                c.anchoredPosition = position;
                UpdateScrollbars();
            }
        }

        /// <summary>
        /// Only the bars' values are set, and without their callbacks, so moving the content does
        /// not feed back into SetNormalizedPosition. Unity also sets each bar's size from the share
        /// of the content the view shows, which this stub never does.
        /// </summary>
        private void UpdateScrollbars()
        {
            if (horizontalBar != null)
                horizontalBar.SetValueWithoutNotify(horizontalNormalizedPosition);
            if (verticalBar != null)
                verticalBar.SetValueWithoutNotify(verticalNormalizedPosition);
        }

        public virtual void StopMovement() => velocityValue = Vector2.zero;

        // ---- dragging and scrolling ----

        public virtual void OnInitializePotentialDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            velocityValue = Vector2.zero;
        }

        public virtual void OnBeginDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null)
                return;
            pointerStartLocalCursor = Vector2.zero;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out pointerStartLocalCursor);
            contentStartPosition = content.anchoredPosition;
            dragging = true;
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
            if (!dragging || eventData.button != PointerEventData.InputButton.Left || !IsActive() || content == null)
                return;
            if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(viewRect, eventData.position, eventData.pressEventCamera, out var localCursor))
                return;
            var pointerDelta = localCursor - pointerStartLocalCursor;
            var position = contentStartPosition + pointerDelta;
            var offset = CalculateOffset(position - content.anchoredPosition);
            position += offset;
            if (movementType == MovementType.Elastic)
            {
                // Past the edge the content follows the pointer less and less.
                var viewSize = viewBounds.size;
                if (offset.x != 0f)
                    position.x -= RubberDelta(offset.x, viewSize.x);
                if (offset.y != 0f)
                    position.y -= RubberDelta(offset.y, viewSize.y);
            }
            SetContentAnchoredPosition(position);
        }

        private static float RubberDelta(float overStretching, float viewSize) =>
            viewSize == 0f ? 0f : (1f - 1f / (Mathf.Abs(overStretching) * 0.55f / viewSize + 1f)) * viewSize * Mathf.Sign(overStretching);

        public virtual void OnEndDrag(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            dragging = false;
        }

        public virtual void OnScroll(PointerEventData data)
        {
            if (!IsActive() || content == null)
                return;
            var delta = data.scrollDelta;
            delta.y *= -1f;
            if (vertical && !horizontal)
            {
                if (Mathf.Abs(delta.x) > Mathf.Abs(delta.y))
                    delta.y = delta.x;
                delta.x = 0f;
            }
            if (horizontal && !vertical)
            {
                if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
                    delta.x = delta.y;
                delta.y = 0f;
            }
            scrolling = true;
            var position = content.anchoredPosition + delta * scrollSensitivity;
            if (movementType == MovementType.Clamped)
                position += CalculateOffset(position - content.anchoredPosition);
            SetContentAnchoredPosition(position);
        }

        // ---- the frame loop: inertia, the elastic return, onValueChanged ----

        protected virtual void LateUpdate()
        {
            var c = content;
            if (c == null)
                return;
            float dt = Time.unscaledDeltaTime;
            var offset = CalculateOffset(Vector2.zero);
            if (!dragging && dt > 0f && (offset != Vector2.zero || velocityValue != Vector2.zero))
            {
                var position = c.anchoredPosition;
                for (int axis = 0; axis < 2; axis++)
                {
                    if (movementType == MovementType.Elastic && offset[axis] != 0f)
                    {
                        float speed = velocityValue[axis];
                        float smooth = elasticity;
                        if (scrolling)
                            smooth *= 3f;
                        position[axis] = Mathf.SmoothDamp(c.anchoredPosition[axis], c.anchoredPosition[axis] + offset[axis], ref speed, smooth, Mathf.Infinity, dt);
                        if (Mathf.Abs(speed) < 1f)
                            speed = 0f;
                        velocityValue[axis] = speed;
                    }
                    else if (inertia)
                    {
                        velocityValue[axis] *= Mathf.Pow(decelerationRate, dt);
                        if (Mathf.Abs(velocityValue[axis]) < 1f)
                            velocityValue[axis] = 0f;
                        position[axis] += velocityValue[axis] * dt;
                    }
                    else
                        velocityValue[axis] = 0f;
                }
                if (movementType == MovementType.Clamped)
                    position += CalculateOffset(position - c.anchoredPosition);
                SetContentAnchoredPosition(position);
            }
            if (dragging && inertia && dt > 0f)
            {
                var newVelocity = (c.anchoredPosition - prevPosition) / dt;
                velocityValue = Vector2.Lerp(velocityValue, newVelocity, dt * 10f);
            }
            // In this stub onValueChanged fires only when the content's anchored position differs
            // from the last frame. Unity also fires it when the view or content bounds change
            // while the position stays the same.
            if (!hasPrev || c.anchoredPosition != prevPosition)
            {
                if (hasPrev)
                    valueChanged.Invoke(normalizedPosition);
                prevPosition = c.anchoredPosition;
                hasPrev = true;
            }
            scrolling = false;
        }

        // The position onValueChanged compares with.
        private void RecordPosition()
        {
            hasPrev = contentValue != null;
            if (hasPrev)
                prevPosition = contentValue.anchoredPosition;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            RecordPosition();
            if (horizontalBar != null)
                horizontalBar.onValueChanged.AddListener(SetHorizontalNormalizedPosition);
            if (verticalBar != null)
                verticalBar.onValueChanged.AddListener(SetVerticalNormalizedPosition);
        }

        protected override void OnDisable()
        {
            if (horizontalBar != null)
                horizontalBar.onValueChanged.RemoveListener(SetHorizontalNormalizedPosition);
            if (verticalBar != null)
                verticalBar.onValueChanged.RemoveListener(SetVerticalNormalizedPosition);
            dragging = false;
            scrolling = false;
            velocityValue = Vector2.zero;
            base.OnDisable();
        }
    }
}
