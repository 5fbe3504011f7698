/// <summary>
/// The gear slots on Lemmy. The values index ItemLibrary.DefaultGear and the vanity slots, so the
/// order is fixed.
/// </summary>
public enum VanityType
{
	Body,
	Eye,
	Tentacle,
	Trail
}
