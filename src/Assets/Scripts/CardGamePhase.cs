/// <summary>
/// Enumerates nine phase values, including the win and lose outcomes.
/// </summary>
public enum CardGamePhase
{
    set, change, init, selectSkill, selectTarget, order, interact, win, lose
}
