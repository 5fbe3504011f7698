using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ElvaRen.Framework.CSPSolver
{
	/// <summary>
	/// Solution of CSP solver, represents a variable assignment.
	/// </summary>
	public class Solution
	{
		private readonly int[] values;

		internal Solution(int[] values)
		{
			// The given array is stored itself, and Values exposes that same array.
			this.values = values;
		}

		/// <summary>
		/// Gets the assigned values.
		/// </summary>
		public IEnumerable<int> Values { get { return values; } }
		/// <summary>
		/// Returns a <see cref="System.String"/> that represents assigned values.
		/// </summary>
		public override string ToString()
		{
			if (values.Length == 0)
				return string.Empty;
			// The capacity is only a starting size.
			StringBuilder sb = new StringBuilder(values.Length * 3);
			for (int i = 0; i < values.Length; i++)
				sb.Append(values[i] + ",");
			// This drops the trailing comma, so {1,2,3} becomes "1,2,3".
			return sb.ToString(0, sb.Length - 1);
		}
	}
}
