/*
 * Copies a sequence into an array once, then yields its items in a shuffled order on each
 * enumeration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ElvaRen.Framework.CSPSolver {
	public class RandomizeEnumerator<T> : IEnumerable, IEnumerable<T> {
		private readonly T[] values;
		private readonly int seed;

		public RandomizeEnumerator(IEnumerable<T> enumerable, int seed = -1) {
			values = enumerable.ToArray();
			this.seed = seed;
		}

		#region IEnumerable
		IEnumerator IEnumerable.GetEnumerator() {
			return this.GetEnumerator();
		}
		#endregion

		#region IEnumerable<T>
		private static readonly Random seedRandomizer = new Random();
		/// <summary>
		/// Returns an <see cref="IEnumerator{T}"/> containing all items in random order.
		/// </summary>
		public IEnumerator<T> GetEnumerator() {
			if (values.Length == 0) {
				yield break;
			}
			if (values.Length == 1) {
				yield return values[0];
				yield break;
			}

			var rndValues = (T[]) values.Clone();
			// A seed of -1 takes a new seed from the shared generator on each enumeration; any
			// other seed repeats the same order.
			var rnd = seed == -1 ? new Random(seedRandomizer.Next()) : new Random(seed);

			// Fisher–Yates from the end: each step swaps slot i with a random slot in 0..i, then
			// yields slot i.
			for (int i = values.Length - 1; i >= 0; --i) {
				int swapIndex = rnd.Next(i + 1);

				if (swapIndex != i) {
					var tmp = rndValues[i];
					rndValues[i] = rndValues[swapIndex];
					rndValues[swapIndex] = tmp;
				}

				yield return rndValues[i];
			}
		}
		#endregion
	}
}
