/// <summary>
/// The side a framed object prefers to be seen from; framingAngle.GetVector turns it into a
/// direction.
/// </summary>
public enum framingAngle_t
{
	ALL,
	FRONT,
	BEHIND,
	LEFT,
	RIGHT,
	BOTTOM
}
