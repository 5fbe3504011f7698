/// <summary>
/// Camera tilt preference of the framing system. No value is named by the code.
/// </summary>
public enum framingTilt_t
{
}
