// Stand-in for Unity: UnityEngine.UI.Toggle; isOn raises onValueChanged, a click flips it, and within a ToggleGroup switching one on switches the others off.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Toggle : Selectable, IPointerClickHandler, ISubmitHandler
    {
        public enum ToggleTransition
        {
            None = 0,
            Fade = 1
        }

        [Serializable]
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool isOnValue;
        private ToggleGroup groupValue;
        private ToggleEvent valueChanged = new ToggleEvent();

        public ToggleTransition toggleTransition { get; set; } = ToggleTransition.Fade;

        /// <summary>The check mark shown while on.</summary>
        public Graphic graphic { get; set; }

        public ToggleEvent onValueChanged
        {
            get => valueChanged;
            set => valueChanged = value;
        }

        public ToggleGroup group
        {
            get => groupValue;
            set
            {
                SetToggleGroup(value, true);
                PlayEffect();
            }
        }

        public bool isOn
        {
            get => isOnValue;
            set => Set(value, true);
        }

        public void SetIsOnWithoutNotify(bool value) => Set(value, false);

        private void SetToggleGroup(ToggleGroup newGroup, bool setMemberValue)
        {
            if (groupValue != null)
                groupValue.UnregisterToggle(this);
            if (setMemberValue)
                groupValue = newGroup;
            if (newGroup != null && IsActive())
                newGroup.RegisterToggle(this);
            // A toggle that joins a group while on becomes the group's one toggle on.
            if (newGroup != null && isOnValue && IsActive())
                newGroup.NotifyToggleOn(this);
        }

        private void Set(bool value, bool sendCallback)
        {
            if (isOnValue == value)
                return;
            isOnValue = value;
            if (groupValue != null && groupValue.isActiveAndEnabled && IsActive())
            {
                // In a group that doesn't allow none on, the last one on stays on.
                if (isOnValue || (!groupValue.AnyTogglesOn() && !groupValue.allowSwitchOff))
                {
                    isOnValue = true;
                    groupValue.NotifyToggleOn(this, sendCallback);
                }
            }
            PlayEffect();
            if (sendCallback)
                valueChanged.Invoke(isOnValue);
        }

        /// <summary>
        /// Always instant here: Unity fades the check mark over a short time unless
        /// toggleTransition is None, and this stub never reads toggleTransition.
        /// </summary>
        private void PlayEffect()
        {
            if (graphic != null)
                graphic.CrossFadeAlpha(isOnValue ? 1f : 0f, 0f, true);
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            SetToggleGroup(groupValue, false);
            PlayEffect();
        }

        protected override void OnDisable()
        {
            if (groupValue != null)
                groupValue.UnregisterToggle(this);
            base.OnDisable();
        }

        private void InternalToggle()
        {
            if (!IsActive() || !IsInteractable())
                return;
            isOn = !isOn;
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (eventData.button != PointerEventData.InputButton.Left)
                return;
            InternalToggle();
        }

        public virtual void OnSubmit(BaseEventData eventData) => InternalToggle();
    }
}
