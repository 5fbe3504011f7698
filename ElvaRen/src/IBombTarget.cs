/// <summary>
/// Something the power bomb destroys when its blast reaches it. Explode returns the number of
/// kills it counts for.
/// </summary>
public interface IBombTarget
{
	int Explode();
}
