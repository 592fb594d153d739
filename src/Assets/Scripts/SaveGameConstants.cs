/// <summary>
/// Named accesors instead "magic numbers"
/// </summary>
public enum SaveGameConstants
{
    /// <summary>
    /// Numbers follow declaration order, 0 to 6, matching each name's prefix. Reordering changes
    /// every later number.
    /// </summary>
    SAVE_GAME_0_NAME,
    SAVE_GAME_1_MONEY,
    SAVE_GAME_2_CARDS,
    SAVE_GAME_3_ITEMS,
    SAVE_GAME_4_RECORD,
    SAVE_GAME_5_COMPLETION,
    SAVE_GAME_6_CURRENT_CHAPTER,
}

/// <summary>
/// Named accesors instead "magic numbers"
/// </summary>
public enum card_attributes
{
    fire, thunder, aqua, rock, skull, star
}

/// <summary>
/// Named accesors instead "magic numbers"
/// </summary>
public enum mechanic_types
{
    mechanic_fire_bs, mechanic_fire_sk, mechanic_fire_as, mechanic_fire_in, mechanic_fire_ss, mechanic_fire_ms, mechanic_001
}
