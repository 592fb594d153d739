/// <summary>
/// Holds three state values, wait, aim and shoot.
/// </summary>
public enum Mechanic_001_shoot_state
{
    wait, aim, shoot
}
