namespace ElvaRen.Framework.CSPSolver
{
	/// <summary>
	/// Constraint that accepts any variable.
	/// </summary>
	public class AllConstraint : Constraint
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="AllConstraint"/> class.
		/// </summary>
		public AllConstraint()
		{
		}

		public override bool Narrow(Solver solver, Variable variable)
		{
			// Returns true only when no variable is given. Any real variable returns false.
			return variable == null;
		}
	}
}
