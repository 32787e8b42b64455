using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A UI area that reports presses and drags on it through callbacks (turning a model shown in a
/// raw image, moving the camera over the home screen...).
/// </summary>
public class UIDrag : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Action OnPointerDownCall;
    public Action OnPointerUpCall;
    public Action OnBeginDragCall;
    public Action<PointerEventData> OnDragCall;
    public Action OnEndDragCall;

    public void OnPointerDown(PointerEventData eventData) => OnPointerDownCall?.Invoke();

    public void OnPointerUp(PointerEventData eventData) => OnPointerUpCall?.Invoke();

    public void OnBeginDrag(PointerEventData eventData) => OnBeginDragCall?.Invoke();

    public void OnDrag(PointerEventData eventData) => OnDragCall?.Invoke(eventData);

    public void OnEndDrag(PointerEventData eventData) => OnEndDragCall?.Invoke();
}
