using UnityEngine;
using UnityEngine.EventSystems;


/// <summary>
/// Script attached to each of the two joystick emulators, Left and Right, and handles display
/// </summary>
[RequireComponent(typeof(VirtualJoystickEventTrigger))]
public class VirtualJoystick : MonoBehaviour
{
    /// <summary>
    /// Fraction of the remaining gap closed per second; at 60 fps each frame covers 12/60 = 0.2 of
    /// it.
    /// </summary>
    public const float JOYSTICK_LERP_SPEED = 12f;

    public RectTransform HandleRT;
    public RectTransform RT;
    /// <summary>
    /// Read back from the handle, so it trails ValueAtTouch while the handle eases.
    /// </summary>
    public Vector2 CurrentJoystickValue; // current position of the joystick, or target position when released
    /// <summary>
    /// Targets from pointer events; x stays within -1..1, y only when height is at least width.
    /// </summary>
    public Vector2 ValueAtTouch; // modifiers placed on screen, position of directional movement


    /// <summary>
    /// No
    /// </summary>
    void Start()
    {
    }


    /// <summary>
    /// Animates the stick up towards the drag value
    /// <para />
    /// Reads the joystick's value into Vector2 Interprettation
    /// </summary>
    void Update()
    {
        // Convert joystick value to form readable by handle's position
        float x = ValueAtTouch.x * (RT.rect.width / 2f); // use rt, not canvas, as it handles scaling
        // With width 200, a value of 0.5 gives a local x of 50.
        float y = ValueAtTouch.y * (RT.rect.height / 2f);

        // Animate joystick
        Vector2 newPos = Vector2.Lerp(HandleRT.localPosition, new Vector2(x, y), JOYSTICK_LERP_SPEED * Time.deltaTime);
        HandleRT.localPosition = newPos;

        // Read values from the handle
        CurrentJoystickValue.x = HandleRT.localPosition.x / (RT.rect.width / 2f);
        // This reverses the conversion above; a zero-sized rect gives infinite or NaN values.
        CurrentJoystickValue.y = HandleRT.localPosition.y / (RT.rect.height / 2f);

        
        // No "Interprettation" update step - this read directly by main controller
    }


    /// <summary>
    /// Returns the current -1 to 1 position of the stick, calculated from the stick's
    /// distance and angle from center
    /// </summary>
    public Vector2 Interpret()
    {
        return CurrentJoystickValue;
    }


    /// <summary>
    /// Occurs when input begins, records first input
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        // Get distance and angle from joystick center
        Vector2 middle = RT.position;
        float distance = Vector2.Distance(middle, eventData.position);
        // Angle is unsigned, 0 to 180, so below-center touches are negated for -180 to 180.
        float angle = Vector2.Angle(eventData.position - middle, Vector2.right);

        // I don't care how long you look at my angles
        if (eventData.position.y < middle.y)
        {
            angle = -angle;
        }

        // Trim to joystick's maximum drag
        distance = Mathf.Min(distance, (RT.rect.width * Refs.obj.Canvas.scaleFactor) / 2f);

        // Convert distance and angle to cartesian values within -1 & 1
        float newX = Mathf.Cos(angle * Mathf.Deg2Rad) * (distance / ((RT.rect.width * Refs.obj.Canvas.scaleFactor) / 2f));
        // scaleFactor turns rect units into the units of eventData.position. With width 100 and
        // factor 2, a touch 50 units right gives x 0.5.
        float newY = Mathf.Sin(angle * Mathf.Deg2Rad) * (distance / ((RT.rect.height * Refs.obj.Canvas.scaleFactor) / 2f));


        // Assign drag values
        ValueAtTouch = new Vector2(newX, newY);
    }


    /// <summary>
    /// Occurs on input cancel, returns to center position
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        // Only the target is reset; Update eases the handle back to center.
        ValueAtTouch = Vector2.zero;
    }


    /// <summary>
    /// Occurs on input cancel, returns to center position
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        ValueAtTouch = Vector2.zero;
    }


    /// <summary>
    /// Occurs while dragging joystick outside of parent rectangle, returns to nearest point on axis while dragging, so that long drags still work
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        // Get distance and angle from joystick center
        Vector2 middle = RT.position;
        // This mirrors OnPointerDown exactly; change both together.
        float distance = Vector2.Distance(middle, eventData.position);
        float angle = Vector2.Angle(eventData.position - middle, Vector2.right);

        // I don't care how long you look at my angles
        if (eventData.position.y < middle.y)
        {
            angle = -angle;
        }

        // Trim to joystick's maximum drag
        distance = Mathf.Min(distance, (RT.rect.width * Refs.obj.Canvas.scaleFactor) / 2f);

        // Convert distance and angle to cartesian values within -1 or 1
        float newX = Mathf.Cos(angle * Mathf.Deg2Rad) * (distance / ((RT.rect.width * Refs.obj.Canvas.scaleFactor) / 2f));
        float newY = Mathf.Sin(angle * Mathf.Deg2Rad) * (distance / ((RT.rect.height * Refs.obj.Canvas.scaleFactor) / 2f));


        // Assign drag values
        ValueAtTouch = new Vector2(newX, newY);
    }
}
