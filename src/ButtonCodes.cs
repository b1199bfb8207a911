/// <summary>
/// Reserved Unity Input button codes
/// </summary>
public static class ButtonCodes
{
    /// <summary>
    /// Each value is a plain string that must match, in spelling and case, whatever name it is
    /// compared with. Because these are const, their values are copied into the code that uses them
    /// when it is built, so a change needs that code rebuilt.
    /// </summary>
    public const string MOUSE_LEFT = "LMB";
    public const string MOUSE_RIGHT = "RMB";
    public const string MOUSE_MIDDLE = "MMB";
    public const string SPACE = "SpaceButton";
    public const string MOUSE_SCROLL = "MouseScroll";
    public const string NUMBER_1 = "Number1";
    public const string NUMBER_2 = "Number2";
    public const string NUMBER_3 = "Number3";
    public const string NUMBER_4 = "Number4";
    public const string HORIZONTAL = "Horizontal";
    public const string VERTICAL = "Vertical";
    public const string MOUSE_HORIZONTAL = "MouseHorizontal";
    public const string MOUSE_VERTICAL = "MouseVertical";

    /// <summary>
    /// From here on each value is spelled exactly like its constant's name, unlike the group above
    /// where, for example, SPACE holds "SpaceButton".
    /// </summary>
    public const string PRIMARY_ACTION = "PRIMARY";
    public const string SECONDARY_ACTION = "SECONDARY";
    public const string TERTIARY_ACTION = "TERTIARY";
    public const string QUATERNARY_ACTION = "QUATERNARY";
    public const string SELECT_1 = "SELECT_1";
    public const string SELECT_2 = "SELECT_2";
    public const string SELECT_3 = "SELECT_3";
    public const string SELECT_4 = "SELECT_4";
    public const string TRIGGER_LEFT = "TRIGGER_LEFT";
    public const string TRIGGER_RIGHT = "TRIGGER_RIGHT";
    public const string SHOULDER_LEFT = "SHOULDER_LEFT";
    public const string SHOULDER_RIGHT = "SHOULDER_RIGHT";
    public const string CATCH_ALL = "CATCH_ALL";
}
