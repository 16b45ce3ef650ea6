/// <summary>
/// Center is -1, so Left and Right are 0 and 1, and Count is 2.
/// </summary>
public enum OVREye
{
    Center = -1,
    Left,
    Right,
    Count
}
