/*
 * Weighted random picking for lists and arrays, plus a test for whether an array holds a value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PPLinqEnumerable = System.Linq.Enumerable;
using UnityEngine;

namespace System.Collections
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Draws a number from 0 to the total weight and returns the first item whose running
        /// weight sum reaches it; e.g. weights 1 and 3 with a draw of 2.5 give sums 1 then 4, so
        /// the second item. getWeight runs twice for each item visited.
        /// </summary>
        public static T SelectRandomWithWeighedIndex<T>(this List<T> items, Func<T, float> getWeight)
        {
            float totalWeight = items.Sum(getWeight);

            float randomWeight = UnityEngine.Random.Range(0f, totalWeight);

            float sumWeight = 0.0f;

            for (int i = 0; i < items.Count; i++)
            {
                sumWeight += getWeight(items[i]);

                if (sumWeight >= randomWeight)
                {
                    return items[i];
                }
            }

            // Reached when no running sum reaches the draw, as with an empty list.
            return default(T);
        }


        /// <summary>
        /// Same cumulative walk as the List version, over an array.
        /// </summary>
        public static T SelectRandomWithWeighedIndex<T>(this T[] items, Func<T, float> getWeight)
        {
            float totalWeight = items.Sum(getWeight);

            float randomWeight = UnityEngine.Random.Range(0f, totalWeight);

            float sumWeight = 0.0f;

            for (int i = 0; i < items.Length; i++)
            {
                sumWeight += getWeight(items[i]);

                if (sumWeight >= randomWeight)
                {
                    return items[i];
                }
            }

            return default(T);
        }

        /// <summary>
        /// Linear scan using each element's Equals; a null element in a reference-type array
        /// throws.
        /// </summary>
        public static bool Any<T>(this T[] array, T value)
        {
            for (int i = 0; i < array.Length; i++)
            {
                if (array[i].Equals(value))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
