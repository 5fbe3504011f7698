using System;

namespace ElvaRen.Framework.CSPSolver
{
	/// <summary>
	/// This <see cref="Constraint"/> warrants that a summarization of previously
	/// assigned variables' values falls withing given range. Summarization
	/// can be customized by providing a custom function that for a given
	/// variable and it's value, returns the numerical interpretation of that value.
	/// </summary>
	public class SumConstraint : Constraint
	{
		private readonly int minValue;
		private readonly int maxValue;
		/// <summary>
		/// Maps a domain index and its variable to the number that is summed.
		/// </summary>
		private readonly Func<int, Variable, int> summizer;

		/// <summary>
		/// Creates a new instance of the SumConstraint class for a given exact value.
		/// </summary>
		/// <param name="exactValue"></param>
		public SumConstraint (int exactValue) : this (exactValue, exactValue)
		{
		}

		/// <summary>
		/// Creates a new instance of the SumConstraint class,
		/// </summary>
		/// <param name="minValue"></param>
		/// <param name="maxValue"></param>
		public SumConstraint (int minValue, int maxValue) : this (minValue, maxValue, GetDomainValue)
		{
		}

		/// <summary>
		/// The bounds are inclusive. For example, minValue 5 and maxValue 10 accept sums 5 through
		/// 10.
		/// </summary>
		public SumConstraint (int minValue, int maxValue, Func<int, Variable, int> summizer)
		{
			this.minValue = minValue;
			this.maxValue = maxValue;
			this.summizer = summizer;
		}

		public override bool Narrow (Solver solver, Variable variable)
		{
			int valueSum = 0;
			foreach (var v in solver.Variables) 
			{
				// break, not continue: only the leading run of assigned variables is summed. That
				// run is the stack prefix, because the solver assigns in list order. For example,
				// with A=2 and B=3 assigned and variable C, valueSum is 5.
				if (v.CurrentEnumerator == null || v == variable) 
				{
					break;
				}
				valueSum += this.summizer (v.CurrentEnumerator.Current, v);
			}

			// A null variable means check only, with no pruning.
			if (variable != null) 
			{
				// If the variable summization exceedes the maximum value, it is dissallowed:
				foreach (var val in variable) 
				{
					int newSum = valueSum + summizer (val, variable);
					// Only the upper bound prunes, because later variables can still add to a sum
					// that is below minValue. For example, with maxValue 10 and valueSum 7, a
					// value worth 4 gives 11 and is disallowed.
					if (newSum > maxValue)
					{
						// Disallowing while looping over the variable is allowed: its iterator
						// reads the bits by index and is not BitArray's own enumerator.
						variable.Disallow (val);
					}
				}
			}

			// Checks the sum of the assigned prefix only, without the candidate values of
			// variable.
			return valueSum >= minValue && valueSum <= maxValue;
		}

		/// <summary>
		/// Returns 0 when the domain is not a Domain&lt;int&gt;, because of default(T) in
		/// Variable.GetDomainValue.
		/// </summary>
		private static int GetDomainValue (int index, Variable variable)
		{
			return variable.GetDomainValue<int> (index);
		}

		[CLSCompliant(false)]
		protected internal SumConstraint(UIntPtr dummy) : base(dummy)
		{
		}
		[CLSCompliant(false)]
		public static unsafe long GetDomainValueNative(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(SumConstraint.GetDomainValue(*(int*)args, (Variable)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((IntPtr)args + 8))));
		}
		[CLSCompliant(false)]
		public static unsafe long NarrowNative(long instance, long* args)
		{
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(((SumConstraint)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Narrow((Solver)WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (Variable)WinRTBridge.GCHandledObjects.GCHandleToObject(*(long*)((IntPtr)args + 8))));
		}
	}
}
