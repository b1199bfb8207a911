/// <summary>
/// Game states used by GameController
/// </summary>
public enum GameStates
{
    INSTRUCTIONS,
    PLAYING,
    PAUSED,
    WIN,
    GAME_OVER
}
