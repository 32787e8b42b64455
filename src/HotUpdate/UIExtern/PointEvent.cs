/*
 * Forwards Unity's click, down and up pointer events to three assignable callbacks, and
 * ClearClickEvent drops all three at once. It has no visual state and no interactable check, so
 * every event is forwarded.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 无按钮外观的点击区域：点击、按下、抬起分别调用 OnClickEvent、OnClickDownEvent、OnClickUpEvent。
    /// </summary>
    public class PointEvent : MonoBehaviour, IClickEvent, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler
    {
        public Action OnClickEvent { get; set; }
        public Action OnClickDownEvent { get; set; }
        public Action OnClickUpEvent { get; set; }

        public void OnPointerClick(PointerEventData eventData)
        {
            // Unity sends a click only on release over the same object that was pressed, so this
            // follows the up event.
            OnClickEvent?.Invoke();
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            OnClickDownEvent?.Invoke();
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            OnClickUpEvent?.Invoke();
        }

        public void ClearClickEvent()
        {
            OnClickEvent = null;
            OnClickDownEvent = null;
            OnClickUpEvent = null;
        }
    }
}
