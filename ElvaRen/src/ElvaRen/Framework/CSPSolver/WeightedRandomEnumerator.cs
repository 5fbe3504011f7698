using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using PPLinqEnumerable = System.Linq.Enumerable;

namespace ElvaRen.Framework.CSPSolver
{
    /// <summary>
    /// Sorts a collection of values based on their weights.
    /// </summary>
    public class WeightedRandomEnumerator<T> : IEnumerable<T>
    {
        private readonly IEnumerable<T> values;
        private readonly Func<T, double> weight;
        private readonly Random random;

        /// <summary>
        /// Creates a new instance of the WeightedRandomEnumerator.
        /// </summary>
        /// <param name="values">The values which are being enumerated.</param>
        /// <param name="weight">A function used to determine the weight of each value.</param>
        /// <param name="random"> An option instance of a random numer generator to use for the weighted random enumeration.
        /// If omitted, an instance of Random will be created.
        /// </param>
        public WeightedRandomEnumerator(IEnumerable<T> values, Func<T, double> weight, Random random = null)
        {
            this.values = values;
            this.weight = weight;
            // new Random() is seeded from the clock. Pass an instance to repeat an order.
            // System.Random is not thread-safe, so a shared instance needs outside locking.
            this.random = random ?? new Random();
        }

        /// <summary>
        /// Gets the random number generator used to enumerate the values.
        /// </summary>
        public Random Random
        {
            get { return this.random; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            // New keys are drawn on every enumeration, so each pass can give a different order.
            // Key = weight × uniform[0,1). For weights 3 and 1, the first comes earlier with
            // probability 5/6. Weight 0 always gets key 0, so it sorts after every positive
            // weight.
            return PPLinqEnumerable.OrderByDescending(this.values, arg => this.weight(arg) * this.random.NextDouble())
                .GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
