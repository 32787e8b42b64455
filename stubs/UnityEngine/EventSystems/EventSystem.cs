// Stand-in for Unity: UnityEngine.EventSystems.EventSystem, the scene's current event system: the selected object and raycasts through the enabled raycasters.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public class EventSystem : UIBehaviour
    {
        private static readonly List<EventSystem> systems = new List<EventSystem>();

        private GameObject selected;
        private bool selecting;

        /// <summary>The first enabled event system, or null when the scene has none.</summary>
        public static EventSystem current
        {
            get => systems.Count > 0 ? systems[0] : null;
            set
            {
                int i = systems.IndexOf(value);
                if (i > 0)
                {
                    systems.RemoveAt(i);
                    systems.Insert(0, value);
                }
            }
        }

        public int pixelDragThreshold { get; set; } = 10;
        public bool sendNavigationEvents { get; set; } = true;
        public GameObject firstSelectedGameObject { get; set; }
        public GameObject currentSelectedGameObject => selected;
        public bool alreadySelecting => selecting;

        protected override void OnEnable()
        {
            base.OnEnable();
            systems.Add(this);
        }

        protected override void OnDisable()
        {
            systems.Remove(this);
            base.OnDisable();
        }

        protected override void Start()
        {
            base.Start();
            if (firstSelectedGameObject != null && selected == null)
                SetSelectedGameObject(firstSelectedGameObject);
        }

        public void SetSelectedGameObject(GameObject selected) => SetSelectedGameObject(selected, new BaseEventData(this));

        /// <summary>Deselects the current object (OnDeselect) and selects the new one (OnSelect).</summary>
        public void SetSelectedGameObject(GameObject selected, BaseEventData pointer)
        {
            if (selecting)
            {
                Debug.LogError("Attempting to select " + selected + "while already selecting an object.");
                return;
            }
            selecting = true;
            try
            {
                if (selected == this.selected)
                    return;
                ExecuteEvents.Execute(this.selected, pointer, ExecuteEvents.deselectHandler);
                this.selected = selected;
                ExecuteEvents.Execute(this.selected, pointer, ExecuteEvents.selectHandler);
            }
            finally
            {
                selecting = false;
            }
        }

        /// <summary>Every hit of every enabled raycaster at the event's position, the topmost first.</summary>
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var module in BaseRaycaster.active.ToArray())
                if (module != null && module.IsActive())
                    module.Raycast(eventData, raycastResults);
            // Orders by sortOrderPriority, then sortingOrder, depth, distance and index; Unity's
            // comparer also weighs camera depth, renderOrderPriority and sorting layer, which this
            // skips.
            raycastResults.Sort((a, b) =>
            {
                if (a.module != b.module && a.module != null && b.module != null)
                {
                    int byOrder = b.module.sortOrderPriority.CompareTo(a.module.sortOrderPriority);
                    if (byOrder != 0)
                        return byOrder;
                }
                if (a.sortingOrder != b.sortingOrder)
                    return b.sortingOrder.CompareTo(a.sortingOrder);
                if (a.depth != b.depth)
                    return b.depth.CompareTo(a.depth);
                if (a.distance != b.distance)
                    return a.distance.CompareTo(b.distance);
                return a.index.CompareTo(b.index);
            });
            // The device's finger hits the object it is pressed on, above all else.
            if (StandIn.Touchscreen.Touching && StandIn.Touchscreen.Target != null && eventData.position == StandIn.Touchscreen.Position)
                raycastResults.Insert(0, new RaycastResult { gameObject = StandIn.Touchscreen.Target, screenPosition = eventData.position });
        }

        /// <summary>Whether a UI object lies under the pointer (the mouse, or the touch with that finger id).</summary>
        public bool IsPointerOverGameObject() => IsPointerOverGameObject(-1);

        /// <summary>
        /// Raycasts afresh at Input.mousePosition or that finger's touch position, and a finger id
        /// that is not down gives false; Unity instead asks the current input module about its last
        /// pointer data.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            Vector2 position = Input.mousePosition;
            if (pointerId >= 0)
            {
                bool found = false;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    var touch = Input.GetTouch(i);
                    if (touch.fingerId == pointerId)
                    {
                        position = touch.position;
                        found = true;
                        break;
                    }
                }
                if (!found)
                    return false;
            }
            var results = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { position = position, pointerId = pointerId }, results);
            return results.Count > 0;
        }
    }
}
