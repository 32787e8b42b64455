using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A button that tells a press from a long press: onDown when it is pressed, onLongPress once it
/// has been held durationThreshold seconds, onUp when it is let go, and onClick when it is let go
/// before that.
/// </summary>
public class LongPressOrClickEventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public float durationThreshold = 1f;

    public UnityEvent onDown = new UnityEvent();
    public UnityEvent onUp = new UnityEvent();
    public UnityEvent onLongPress = new UnityEvent();
    public UnityEvent onClick = new UnityEvent();

    private bool isPointerDown;
    private bool longPressTriggered;
    private float timePressStarted;

    private void Update()
    {
        if (isPointerDown && !longPressTriggered && Time.time - timePressStarted >= durationThreshold)
        {
            longPressTriggered = true;
            onLongPress.Invoke();
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        isPointerDown = true;
        longPressTriggered = false;
        timePressStarted = Time.time;
        onDown.Invoke();
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!isPointerDown)
            return;
        isPointerDown = false;
        onUp.Invoke();
        if (!longPressTriggered)
            onClick.Invoke();
    }

    private void OnDisable()
    {
        isPointerDown = false;
    }
}
