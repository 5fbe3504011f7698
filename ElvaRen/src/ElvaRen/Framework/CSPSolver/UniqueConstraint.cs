/*
 * Keeps the chosen value indices of variables distinct by removing every index already taken by
 * another assigned variable from the variable being narrowed.
 */
using System;

namespace ElvaRen.Framework.CSPSolver
{
	/// <summary>
	/// This <see cref="Constraint"/> warrants that the value of given variables are all unique.
	/// </summary>
	public class UniqueConstraint : Constraint
	{
		public UniqueConstraint ()
		{
		}

		public override bool Narrow (Solver solver, Variable variable)
		{
			bool foundUnprocessed = false;
			foreach (var v in solver.Variables) {
				
				// Skip it if given variable matches:
				if (v.CurrentEnumerator == null || v == variable) 
				{
					continue;
				}
				foundUnprocessed = true;

				// A null variable, as in the solver's final check, passes as soon as any assigned
				// variable is seen.
				if (variable == null)
				{
					return true;
				}

				// Example: with A at index 2 and B at index 0, narrowing C disallows indices 2 and
				// 0.
				variable.Disallow (v.CurrentEnumerator.Current);
			}
			return foundUnprocessed;
		}

		[CLSCompliant(false)]
		protected internal UniqueConstraint(UIntPtr dummy) : base(dummy)
		{
		}
		[CLSCompliant(false)]
		public static unsafe long NarrowNative(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((UniqueConstraint)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Narrow((Solver)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (Variable)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((IntPtr)args + 8))));
		}
	}
}
