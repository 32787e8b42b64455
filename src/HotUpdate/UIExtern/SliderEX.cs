/*
 * Slider that raises the optional OnClickDownEvent and OnClickUpEvent callbacks on pointer press
 * and release; unset callbacks are skipped.
 */
using System;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 滑动条：按下、抬起时调用对应事件（比如拖动缩放条期间暂停地图的其他操作）
    /// </summary>
    public class SliderEX : Slider
    {
        public Action OnClickDownEvent { get; set; }

        public Action OnClickUpEvent { get; set; }

        public override void OnPointerDown(PointerEventData eventData)
        {
            // The base handler runs first, so callbacks see the slider after its own press
            // handling.
            base.OnPointerDown(eventData);
            OnClickDownEvent?.Invoke();
        }

        public override void OnPointerUp(PointerEventData eventData)
        {
            base.OnPointerUp(eventData);
            OnClickUpEvent?.Invoke();
        }
    }
}
