/*
 * Passes the screen position of each pointer press to onPointDown, a public field that may stay
 * null.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

namespace HotUpdate.UIExtern
{
    /// <summary>
    /// 按下时用按下的屏幕位置调用 onPointDown
    /// </summary>
    public class PointPos : MonoBehaviour, IPointerDownHandler
    {
        public Action<Vector2> onPointDown;

        public void OnPointerDown(PointerEventData eventData)
        {
            // The position is in screen pixels, not local coordinates.
            onPointDown?.Invoke(eventData.position);
        }
    }
}
