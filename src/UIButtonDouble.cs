using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A button that also reports being pressed (onDown) and let go (onUp), and raises onClick only
/// on every ExecuteCount-th click (1: each click). PointerEventData is the last press's data.
/// </summary>
public class UIButtonDouble : Button
{
    public int ExecuteCount = 1;

    public UnityEvent onDown = new UnityEvent();
    public UnityEvent onUp = new UnityEvent();

    public PointerEventData PointerEventData { get; private set; }

    private int clickCount;

    public override void OnPointerDown(PointerEventData eventData)
    {
        PointerEventData = eventData;
        base.OnPointerDown(eventData);
        onDown.Invoke();
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        onUp.Invoke();
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        clickCount++;
        if (clickCount < ExecuteCount)
            return;
        clickCount = 0;
        base.OnPointerClick(eventData);
    }
}
