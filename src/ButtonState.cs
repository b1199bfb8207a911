/// <summary>
/// States of a single button
/// </summary>
public enum ButtonState
{
    DOWN,
    SUSTAIN,
    UP
}
