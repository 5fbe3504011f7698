/*
 * Weighted random pick over any sequence, walking cumulative weights until they reach a random
 * draw between 0 and the total.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace System.Collections.Generic
{
    public static class EnumerableExtensions
    {
        public static T SelectRandomWithWeighedIndex<T>(this IEnumerable<T> items, Func<T, float> getWeight)
        {
            float totalWeight = items.Sum(getWeight);

            float randomWeight = UnityEngine.Random.Range(0f, totalWeight);

            float sumWeight = 0.0f;

            // The sequence is enumerated twice, once by Sum and once here, so it must yield the
            // same items both times.
            foreach (var item in items)
            {
                sumWeight += getWeight(item);

                if (sumWeight >= randomWeight)
                {
                    return item;
                }
            }
            
            return default(T);
        }
    }
}
