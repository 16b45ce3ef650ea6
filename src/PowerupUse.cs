/// <summary>
/// Pairs a power-up's name string with a float time stamp.
/// </summary>
public struct PowerupUse
{
    public string PowerUp;
    public float TimeStamp;
}
