namespace ElvaRen.Framework.CSPSolver
{
	/// <summary>
	/// Base domain of variables.
	/// </summary>
	public abstract class Domain
	{
		/// <summary>
		/// When overridden in derived class, gets the variable count.
		/// </summary>
		public abstract int Count { get; }
		/// <summary>
		/// Determines whether the specified value is allowed or not.
		/// </summary>
		/// <param name="value">The value to determine if it is allowed.</param>
		/// <returns>
		///   <c>true</c> if the specified value is allowed; otherwise, <c>false</c>.
		/// </returns>
		public abstract bool IsAllowedValue(int value);
	}
}
