/// <summary>
/// Used by GameController to colour UIColorer components
/// </summary>
public enum ColorCategory
{
    BUTTON,
    BACKGROUND,
    PANEL,
    TEXT,
    TEXT_HIGHLIGHT,
    DANGER,
    INFO,
    WARNING,
    SUCCESS
}
