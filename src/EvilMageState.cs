/// <summary>
/// Thirteen states with default values, from NONE at 0 to STUNNED at 12.
/// </summary>
public enum EvilMageState
{
    NONE,
    SPAWN,
    SPAWNING,
    HIDING,
    BEFORE_HIDING,
    BEFORE_HIDDEN,
    HIDDEN,
    BEFORE_CYCLE,
    CYCLING,
    BEFORE_CASTING,
    CASTING,
    BEFORE_STUN,
    STUNNED
}
