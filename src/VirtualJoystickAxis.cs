/// <summary>
/// Used by Controller to flag that stuff
/// </summary>
public enum VirtualJoystickAxis
{
    /// <summary>
    /// None is 0, the default for unassigned fields.
    /// </summary>
    None,
    Horizontal,
    Vertical
}
