// Stand-in for Unity: UnityEngine.UI.Selectable, the base of the controls: interactable (with the canvas groups above), pointer state, selection.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [DisallowMultipleComponent]
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler, ISelectHandler, IDeselectHandler
    {
        private bool interactableValue = true;
        private Graphic targetGraphicValue;
        /// <summary>
        /// These flags are only tracked, unlike Unity's Selectable, which applies a colour tint,
        /// sprite swap or animation transition to targetGraphic as the state changes.
        /// </summary>
        private bool pointerInside;
        private bool pointerDown;
        private bool hasSelection;

        public bool interactable
        {
            get => interactableValue;
            set
            {
                if (interactableValue == value)
                    return;
                interactableValue = value;
                if (!value && EventSystem.current != null && EventSystem.current.currentSelectedGameObject == gameObject)
                    EventSystem.current.SetSelectedGameObject(null);
            }
        }

        public Graphic targetGraphic
        {
            get
            {
                if (targetGraphicValue == null)
                    targetGraphicValue = GetComponent<Graphic>();
                return targetGraphicValue;
            }
            set => targetGraphicValue = value;
        }

        public Image image
        {
            get => targetGraphic as Image;
            set => targetGraphicValue = value;
        }

        /// <summary>Interactable, and no enabled CanvasGroup above says otherwise.</summary>
        public virtual bool IsInteractable()
        {
            if (!interactableValue)
                return false;
            // This walk checks every CanvasGroup up to the root, whereas Unity stops at the first
            // group that has ignoreParentGroups set.
            for (var t = transform; t != null; t = t.parent)
            {
                var group = t.GetComponent<CanvasGroup>();
                if (group != null && group.enabled && !group.interactable)
                    return false;
            }
            return true;
        }

        protected bool IsPressed() => IsActive() && pointerInside && pointerDown;

        protected bool IsHighlighted() => IsActive() && pointerInside && !pointerDown;

        public virtual void Select()
        {
            var es = EventSystem.current;
            if (es == null || es.alreadySelecting)
                return;
            es.SetSelectedGameObject(gameObject);
        }

        protected override void OnDisable()
        {
            pointerInside = false;
            pointerDown = false;
            hasSelection = false;
            base.OnDisable();
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            if (IsInteractable() && EventSystem.current != null)
                EventSystem.current.SetSelectedGameObject(gameObject, eventData);
            pointerDown = true;
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            pointerDown = false;
        }

        public virtual void OnPointerEnter(PointerEventData eventData) => pointerInside = true;

        public virtual void OnPointerExit(PointerEventData eventData) => pointerInside = false;

        public virtual void OnSelect(BaseEventData eventData) => hasSelection = true;

        public virtual void OnDeselect(BaseEventData eventData) => hasSelection = false;
    }
}
