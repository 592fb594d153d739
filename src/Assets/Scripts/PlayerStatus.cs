/// <summary>
/// Reflects the current player status regarding having chosen a unit to play or not
/// </summary>
public enum PlayerStatus
{
    /// <summary>
    /// waiting is value zero, so a new or unset status reads as waiting.
    /// </summary>
    waiting, ready
}
