using System;
using System.Collections.Generic;
using System.Linq;

namespace ElvaRen.Framework.CSPSolver
{
	/// <summary>
	/// This class is a solver of Constraint Satisfaction Problems (CSP).
	/// Problems are composed of variables that have specific domains (values
	/// they can take) and constraints, that defined relation between the
	/// variables. The solver will search for a solution, being one and
	/// assignement of values to variables from their domains that doesn't
	/// break any constraints.
	/// </summary>
	/// <remarks>
	/// This class does not support multithreading. If it's used from multiple
	/// threads at the same time, the results are undefined.
	/// </remarks>
	public class Solver
	{
		/// <summary>
		/// Order matters: the search assigns variables in this list order, and constraints scan it
		/// in the same order.
		/// </summary>
		private readonly List<Variable> variables = new List<Variable>();
		private readonly List<Constraint> constraints = new List<Constraint>();

		/// <summary>
		/// Creates a new instance of the Solver class.
		/// </summary>
		public Solver()
		{
		}

		/// <summary>
		/// Creates a new instance of the Solver class and initializes it with a set variables.
		/// </summary>
		/// <param name="vars">Variables to start the solver with.</param>
		public Solver(IEnumerable<Variable> vars)
		{
			variables.AddRange(vars);
		}

		/// <summary>
		/// Adds a variable to the problem.
		/// </summary>
		/// <param name="name">
		/// The name of the variable to add. This can be used to identify the variable.
		/// </param>
		/// <param name="domain">
		/// The domain of values the variable can take.
		/// </param>
		public void AddVariable (string name, Domain domain)
		{
			// Numbers from this overload start at 1. Variable.CreateVariables numbers from 0.
			variables.Add (new Variable (name, variables.Count + 1, domain));
		}

		public void AddVariable (string name, Domain domain, int presetValue)
		{
			// A preset variable starts with every domain index disallowed except the preset one.
			var v = new Variable(name, variables.Count + 1, domain, presetValue);
			variables.Add (v);
		}

		// An internal method that pushes the given variable to the stack and
		// initializes it's current enumerator.
		private void PushVariable (Stack<Variable> stack, Variable variable)
		{
			// ResetEnumerator keeps the disallowed bits, so any narrowing done just before the
			// push still applies to the fresh enumerator.
			variable.ResetEnumerator ();
			stack.Push (variable);
		}

		/// <summary>
		/// Gets all the solutions for this CSP.
		/// </summary>
		public IEnumerable<Solution> Solutions()
		{
			// The search starts at variables[0], so at least one variable must be added first;
			// indexing an empty list throws.
			var stack = new Stack<Variable> ();
			try
			{

			// Start from the first variable and start iterating and backtracking:

			PushVariable (stack, variables[0]);

			// The loop ends once the first variable has run out of values and been popped.
			while (stack.Count > 0) 
			{
				// If current value enumerator of the variable on the top has a next value,
				// we haven't reached the backtrack point yet.
				if (stack.Peek ().CurrentEnumerator.MoveNext ()) 
				{
					// If we have values for all variables, we've got a solution.
					if (stack.Count == variables.Count())
					{
						// Check constraints for this and every remaining value of the last variable
						do
						{
							// Runs as a pure check with a null variable. Using & instead of &&
							// runs every constraint even after one fails. With no constraints, the
							// true seed accepts every full assignment.
							if (constraints.Aggregate (true, (current, c) => current & c.Narrow (this, null))) 
							{
								// Reverse lists values from the bottom of the stack, so the result
								// is in variable order. Each entry is a domain index, not a domain
								// value.
								yield return new Solution (stack.Reverse().Select(v => v.CurrentEnumerator.Current).ToArray());
							}
						}
						while (stack.Peek().CurrentEnumerator.MoveNext());
						// Popping clears the last variable's disallows, so the next loop pass
						// advances the variable below it.
						stack.Pop().RemoveEnumerator();
					} 
					else
					{
						// If we don't have a value for all variables yet, we push a next
						// variable to the current state.

						var nextVariable = variables[stack.Count];
						
						// Narrowing before the push removes values the constraints rule out, given
						// the values already on the stack.
						if (nextVariable.Narrow (this))
						{
							yield return new Solution (stack.Reverse().Select(v => v.CurrentEnumerator.Current).ToArray());
						}
						// The pushed variable's first value is taken by MoveNext on the next loop
						// pass.
						PushVariable (stack, nextVariable);
					}
				}
				else 
				{
					// The current variable has no more values left, we need to backtrack.
					stack.Pop ().RemoveEnumerator();
				}
			}
			}
			finally
			{
				// Clears enumerators and disallows of every variable, including one narrowed for a
				// partial solution, when the enumeration stops early.
				foreach (var v in variables)
					v.RemoveEnumerator();
			}
		}

		//Return first solution
		/// <summary>
		/// Returns the first solution, if any.
		/// </summary>
		public Solution FirstSolution()
		{
			// Returns null when there is no solution. The search stops after the first yield, and
			// the enumerators and disallows left by that point are cleared on disposal.
			return Solutions().FirstOrDefault();
		}

		/// <summary>
		/// Returns a collection of variables already added to the solver.
		/// </summary>
		public IEnumerable<Variable> Variables
		{
			// Returns the live list, not a copy. Constraints rely on its order.
			get { return variables; }
		}

		/// <summary>
		/// Returns a collection of constraints already added to the solver.
		/// </summary>
		public IEnumerable<Constraint> Constraints
		{
			get { return constraints;}
		}

		/// <summary>
		/// Adds a new contraint to the solver.
		/// </summary>
		public void AddConstraint (Constraint constraint)
		{
			// Constraints run in the order they are added. During narrowing each one may disallow
			// values even when an earlier one already failed.
			constraints.Add (constraint);
		}


		/// <summary>
		/// Field initializers still run here, so both lists exist, but they are empty.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Solver(UIntPtr dummy)
		{
		}
		/// <summary>
		/// args holds one GC handle, to the constraint. Methods that return nothing return -1.
		/// </summary>
		[CLSCompliant(false)]
		public static unsafe long AddConstraintNative(long instance, long* args)
		{
			((Solver)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).AddConstraint((Constraint)WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
			return -1;
		}
		/// <summary>
		/// args layout: a UTF-16 string pointer at offset 0, then a Domain GC handle at offset 8.
		/// </summary>
		[CLSCompliant(false)]
		public static unsafe long AddVariableNative(long instance, long* args)
		{
			((Solver)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).AddVariable(System.Runtime.InteropServices.Marshal.PtrToStringUni(*(IntPtr*)args), (Domain)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((IntPtr)args + 8)));
			return -1;
		}
		/// <summary>
		/// Same layout as AddVariableNative, plus the preset domain index as an int at offset 16.
		/// </summary>
		[CLSCompliant(false)]
		public static unsafe long AddPresetVariableNative(long instance, long* args)
		{
			((Solver)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).AddVariable(System.Runtime.InteropServices.Marshal.PtrToStringUni(*(IntPtr*)args), (Domain)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((IntPtr)args + 8)), *(int*)((IntPtr)args + 16));
			return -1;
		}
		[CLSCompliant(false)]
		public static unsafe long FirstSolutionNative(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((Solver)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).FirstSolution());
		}
	}
}
