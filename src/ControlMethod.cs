/// <summary>
/// Two input choices, JOYSTICK at 0 and GYROSCOPE at 1.
/// </summary>
public enum ControlMethod
{
    JOYSTICK,
    GYROSCOPE
}
