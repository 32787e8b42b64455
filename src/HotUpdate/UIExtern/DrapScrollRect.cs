/*
 * ScrollRect subclass that reports drag phases through one callback before passing each event on
 * to the base scrolling logic. Begin and end of a drag report false, and every drag movement
 * reports true.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace HotUpdate.UIExtern
{
    public class DrapScrollRect : ScrollRect, IEndDragHandler, IDragHandler, IBeginDragHandler
    {
        public Action<bool> OnDragEvent;
        public override void OnBeginDrag(PointerEventData eventData)
        {
            // The callback runs before the base call, so listeners see the drag before the content
            // moves for it.
            OnDragEvent?.Invoke(false);
            base.OnBeginDrag(eventData);
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            OnDragEvent?.Invoke(false);
            base.OnEndDrag(eventData);

        }

        public override void OnDrag(PointerEventData eventData)
        {
            OnDragEvent?.Invoke(true);
            base.OnDrag(eventData);
        }

    }
}
