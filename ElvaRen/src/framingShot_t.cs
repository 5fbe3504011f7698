/// <summary>
/// Shot sizes from closest to widest; framingShot.GetMaximumDistance gives each its distance.
/// NONE leaves the distance to the other framed objects.
/// </summary>
public enum framingShot_t
{
	NONE,
	EXTREME_CLOSE_UP,
	CLOSE_UP,
	MEDIUM_CLOSE_UP,
	LONG_SHOT,
	EXTREME_LONG_SHOT,
	ALL
}
