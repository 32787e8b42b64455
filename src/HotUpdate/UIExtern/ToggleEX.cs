/*
 * Toggle that forwards value changes to OnValueChangeEvent and then to its ToggleGroupEX, and can
 * be locked: while locked, clicks never reach the base Toggle, and a change that turns it on
 * through onValueChanged is reverted silently. Listen hooks the internal handler into
 * onValueChanged at most once, whoever calls it first.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 开关：带一份数据（data），状态变化调用 OnValueChangeEvent，点击、按下、抬起调用对应事件。
    /// ToggleStateChange(false, ...) 锁住开关：点它不会打开，只调用锁定时的点击回调。
    /// </summary>
    public class ToggleEX : Toggle, IClickEvent
    {
        /// <summary>
        /// 附带数据，所在组切换时传给 onChildSwitch
        /// </summary>
        public object data;

        private bool listening;
        private bool locked;
        private bool clickWhenLocked;
        private Action onLockedClick;
        private Action<bool> onValueChangeEvent;

        /// <summary>
        /// 所在的扩展组
        /// </summary>
        internal ToggleGroupEX groupEX;

        public Action<bool> OnValueChangeEvent
        {
            get { return onValueChangeEvent; }
            set
            {
                onValueChangeEvent = value;
                Listen();
            }
        }

        public Action OnClickEvent { get; set; }

        public Action OnClickDownEvent { get; set; }

        public Action OnClickUpEvent { get; set; }

        internal void Listen()
        {
            if (!listening)
            {
                listening = true;
                onValueChanged.AddListener(OnValueChanged);
            }
        }

        /// <summary>
        /// Reverting without notify means a locked toggle set on by code or by its group raises no
        /// callback and no group change; otherwise the user callback runs before the group's
        /// handler.
        /// </summary>
        private void OnValueChanged(bool value)
        {
            if (locked && value)
            {
                SetIsOnWithoutNotify(false);
                return;
            }
            onValueChangeEvent?.Invoke(value);
            if (groupEX != null)
            {
                groupEX.OnChildChanged(this, value);
            }
        }

        public override void OnPointerClick(PointerEventData eventData)
        {
            // Returning before the base call keeps the value unchanged; onLockedClick runs only
            // when clickWhenLocked was set.
            if (locked)
            {
                if (clickWhenLocked)
                {
                    onLockedClick?.Invoke();
                }
                return;
            }
            // Any value change from the base handler happens before OnClickEvent, so value
            // callbacks run first.
            base.OnPointerClick(eventData);
            OnClickEvent?.Invoke();
        }

        public override void OnPointerDown(PointerEventData eventData)
        {
            base.OnPointerDown(eventData);
            OnClickDownEvent?.Invoke();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            OnClickUpEvent?.Invoke();
        }

        public void ClearClickEvent()
        {
            OnClickEvent = null;
            OnClickDownEvent = null;
            OnClickUpEvent = null;
        }

        /// <summary>
        /// 开放/锁定开关。锁定时关掉并不能打开；clickWhenLocked 时点击调用 onLockedClick（比如提示未开放）
        /// </summary>
        public void ToggleStateChange(bool open, bool clickWhenLocked, Action onLockedClick)
        {
            locked = !open;
            this.clickWhenLocked = clickWhenLocked;
            this.onLockedClick = onLockedClick;
            // Listen here so the lock check in OnValueChanged applies even if no value callback
            // was ever set. Locking a toggle that is on turns it off with full notification;
            // unlocking never turns it back on.
            Listen();
            if (locked && isOn)
            {
                isOn = false;
            }
        }

        public void SetActive(bool active)
        {
            gameObject.SetActive(active);
        }
    }
}
