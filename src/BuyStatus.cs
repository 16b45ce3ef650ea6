/// <summary>
/// Three purchase states: LOCKED is 0, UNLOCKED 1, EQUIPPED 2.
/// </summary>
public enum BuyStatus
{
    LOCKED,
    UNLOCKED,
    EQUIPPED
}
