/*
 * Keeps the given values in an array fixed at construction and exposes them by zero-based index.
 */
using System.Linq;
using System.Collections.Generic;

namespace ElvaRen.Framework.CSPSolver {
	public class Domain<T> : Domain {
		private readonly T[] values;
		public Domain(IEnumerable<T> allowedValues) {
			values = allowedValues.ToArray();
		}
		/// <summary>
		/// Values here are indexes, allowed only within 0 to Count-1.
		/// </summary>
		public override bool IsAllowedValue(int value) {
			return value >= 0 && value < values.Length;
		}
		public override int Count {
			get { return values.Length; }
		}
		public T this[int index]
		{
			get { return values[index]; }
		}
		#region Object overrides
		public override string ToString() {
			return values.ToCsvString();
		}
		#endregion
	}
}
