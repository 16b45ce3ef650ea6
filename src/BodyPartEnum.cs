/// <summary>
/// Four body regions, HEAD through ARMS, numbered 0 to 3 by default.
/// </summary>
public enum BodyPartEnum
{
    HEAD,
    BODY,
    LEGS,
    ARMS
}
