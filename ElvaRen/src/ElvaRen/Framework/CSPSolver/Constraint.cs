namespace ElvaRen.Framework.CSPSolver
{
	/// <summary>
	/// Base abstract class of a constraint for CSP solver.
	/// </summary>
	public abstract class Constraint
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="Constraint"/> class.
		/// </summary>
		protected Constraint()
		{
		}

		protected internal Constraint(System.UIntPtr dummy)
		{
		}

		/// <summary>
		/// Narrows the domain of the variable bound to this constraint to the parameter.
		/// </summary>
		/// <param name="solver">Solver controlling this constraint.</param>
		/// <param name="variable">Narrowing variable.</param>
		/// <returns><c>true</c> if the variable in current solution should be changed; otherwise <c>false</c>.</returns>
		public virtual bool Narrow(Solver solver, Variable variable)
		{
			// By default no constraint asks for the current solution to change. Derived
			// constraints override this to narrow.
			return false;
		}
	}
}
