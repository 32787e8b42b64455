using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A button that also reports being pressed (onDown), held for longPressTime seconds
/// (onLongPress, once a press) and let go (onUp). A press that became a long press raises no
/// onClick. Up() ends a press from code, as if the finger were lifted.
/// </summary>
public class UIButton : Button
{
    public float longPressTime = 1f;

    public UnityEvent onDown = new UnityEvent();
    public UnityEvent onUp = new UnityEvent();
    public UnityEvent onLongPress = new UnityEvent();

    private bool isDown;
    private bool longPressed;
    private float downTime;

    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        if (!IsInteractable())
            return;
        isDown = true;
        longPressed = false;
        downTime = Time.unscaledTime;
        onDown.Invoke();
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        Up();
    }

    public override void OnPointerClick(PointerEventData eventData)
    {
        if (longPressed)
            return;
        base.OnPointerClick(eventData);
    }

    /// <summary>Ends the current press (onUp); nothing when the button is not pressed.</summary>
    public void Up()
    {
        if (!isDown)
            return;
        isDown = false;
        onUp.Invoke();
    }

    private void Update()
    {
        if (isDown && !longPressed && Time.unscaledTime - downTime >= longPressTime)
        {
            longPressed = true;
            onLongPress.Invoke();
        }
    }

    protected override void OnDisable()
    {
        Up();
        base.OnDisable();
    }
}
