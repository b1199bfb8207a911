using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Handles dragging and input detection for the attached RectTransform
/// </summary>
[RequireComponent(typeof(VirtualJoystick))]
public class VirtualJoystickEventTrigger : EventTrigger
{
    VirtualJoystick Joystick;


    /// <summary>
    /// Finds local components
    /// </summary>
    void Start()
    {
        // Find virtual joystick
        Joystick = GetComponent<VirtualJoystick>();
    }


    /// <summary>
    /// Handles dragging while not attached directly to this element and calls Virtual joystick
    /// </summary>
    public override void OnEndDrag(PointerEventData eventData)
    {
        base.OnEndDrag(eventData);
        Joystick.OnEndDrag(eventData);
    }

    /// <summary>
    /// Handles dragging while not attached directly to this element and calls Virtual joystick
    /// </summary>
    public override void OnDrag(PointerEventData eventData)
    {
        base.OnDrag(eventData);
        Joystick.OnDrag(eventData);
    }

    /// <summary>
    /// Handles dragging while not attached directly to this element and calls Virtual joystick
    /// </summary>
    public override void OnPointerDown(PointerEventData eventData)
    {
        base.OnPointerDown(eventData);
        Joystick.OnPointerDown(eventData);
    }

    /// <summary>
    /// Handles dragging while not attached directly to this element and calls Virtual joystick
    /// </summary>
    public override void OnPointerUp(PointerEventData eventData)
    {
        base.OnPointerUp(eventData);
        Joystick.OnPointerUp(eventData);
    }
}
