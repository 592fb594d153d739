/// <summary>
/// Values number from zero in declaration order; add new states last so saved integers stay valid.
/// </summary>
public enum GameState
{
    // State when the game is start and selection profile
    menu,

    inMap,
    // State when player view the visual novel
    inGameVn,

    // State when player only view cutscene in the visual novel
    inCutscene,
    // State when player pause the visual novel
    pauseGameVn,

    // State when player play the card match game
    inGameCard,

    // State when player pause the card match game
    pauseGameCard,

    // State when player close the game
    exit,

    inShop,

    inMiniGame3,
}
