/// <summary>
/// Used by Controller to flag that stuff
/// </summary>
public enum VirtualJoystickAxis
{
    NONE,
    X,
    Y,
    None = NONE,
    Horizontal = X,
    Vertical = Y
}
