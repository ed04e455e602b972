/// <summary>
/// The screens of the game; GameController holds the current one.
/// </summary>
public enum GameState
{
    MENU,
    LEVEL_PICK,
    TAP_TO_PLAY,
    GAMEPLAY,
    GAME_OVER,
    LUCKY_BOX,
    SETTINGS,
    SET_LANGUAGE,
    DATA_MANAGEMENT,
    SPECIAL_EVENT
}
