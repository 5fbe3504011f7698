using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine; // for Random

namespace Lift
{
    public static class ListExtensions
    {
        /// <summary>
        /// Shuffle the list "in-place" using a Fisher-Yates shuffle: the list
        /// randomly.
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            // The last element has nothing left to swap with. j may equal i, so an element can
            // stay where it is.
            for (int i = 0; i < list.Count - 1; ++i)
            {
                // The upper bound of the int overload is exclusive, so j falls in [i, Count).
                int j = Random.Range(i, list.Count);

                var temp = list[i];
                list[i] = list[j];
                list[j] = temp;
            }
        }


        // Select random element from a list

        public static T RandomChoice<T>(this IList<T> list)
        {
            // An empty or null list gives default(T) instead of throwing.
            if (list == null || list.Count == 0)
                return default(T);
            return list[Random.Range(0, list.Count)];
        }

        // Resize list while being deterministic (capacity)

        public static void Resize<T>(this List<T> list, int size, T defaultValue)
        {
            int cur = list.Count;
            if (size < cur)
            {
                list.RemoveRange(size, cur - size);
            }
            else if (size > cur)
            {
                // Sets capacity to exactly size instead of letting AddRange grow it by doubling.
                if (size > list.Capacity)   // if bumping the limit, match the size to use it
                    list.Capacity = size;
                list.AddRange(Enumerable.Repeat(defaultValue, size - cur));
            }
        }

        // Utility to remove first matching element, returns whether found

        public static bool RemoveFirst<T>(this List<T> list, System.Predicate<T> match)
        {
             for (int i = list.Count, j=0; j < i; ++j)
                if (match(list[j]))
                {
                    // Only the first match is removed. Returning at once avoids using indices that
                    // shifted after the removal.
                    list.RemoveAt(j);
                    return true;
                }
            return false;
        }

    }
}
