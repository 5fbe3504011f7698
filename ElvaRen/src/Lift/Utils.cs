namespace Lift
{
	/// <summary>
	/// Home of the Lift library's general helpers; only the type registry names it.
	/// </summary>
	public static class Utils
	{
	}
}
