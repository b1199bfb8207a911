/// <summary>
/// Used by AudioController to identify sound groupings
/// </summary>
public enum SoundCategory
{
    /// <summary>
    /// Unity stores enum fields as integers, so reordering changes saved values.
    /// </summary>
    BEEP,
    BOOP
}
