/*
 * Selection helpers over IEnumerable<T>. Each selection has a ref overload whose bool reports
 * whether any item qualified, and a class-constrained wrapper that returns null instead. The
 * remaining helpers filter lazily or run an action on every item.
 */
namespace Lift
{
    using System.Collections.Generic;
    using System.Linq;
    using System;

    public static class EnumerableExtensions
    {
        /// <summary>
        /// Returns whichever argument is preferred rather than an ordering int; GetBest keeps
        /// whatever it returns.
        /// </summary>
        public delegate T Comparer <T> (T obj1, T obj2);

        /// <summary>
        /// A left fold over the items that pass filter. With comparer (a, b) =&gt; a &gt; b ? a : b
        /// and items 3, 7, 5, the best goes 3, 7, 7. When nothing passes, bestItem keeps its
        /// incoming value and the result is false.
        /// </summary>
        public static bool GetBest<T>(this IEnumerable<T> items, Predicate<T> filter, Comparer<T> comparer, ref T bestItem)
        {
            bool isSet = false;

            foreach (T item in items)
            {
                if (filter(item))
                {
                    if (isSet == false)
                    {
                        bestItem = item;
                        isSet = true;
                    }
                    else
                    {
                        bestItem = comparer(bestItem, item);
                    }
                }
            }

            return isSet;
        }

        /// <summary>
        /// Returns null when the sequence is empty or nothing passes the filter.
        /// </summary>
        public static T GetBest<T>(this IEnumerable<T> items, Predicate<T> filter, Comparer<T> comparer) where T : class
        {
            T item = null;
            GetBest<T>(items, filter, comparer, ref item);
            return item;
        }

        /// <summary>
        /// Same fold with no filter, so every item takes part; false only for an empty sequence.
        /// </summary>
        public static bool GetBest<T>(this IEnumerable<T> items, Comparer<T> comparer, ref T bestItem)
        {
            bool isSet = false;

            foreach (T item in items)
            {
                if (isSet == false)
                {
                    bestItem = item;
                    isSet = true;
                }
                else
                {
                    bestItem = comparer(bestItem, item);
                }
            }

            return isSet;
        }

        public static T GetBest<T>(this IEnumerable<T> items, Comparer<T> comparer) where T : class
        {
            T item = null;
            GetBest<T>(items, comparer, ref item);
            return item;
        }

        /// <summary>
        /// Stops at the first match; foundItem is left unchanged when there is none.
        /// </summary>
        public static bool GetFirst<T>(this IEnumerable<T> items, Predicate<T> filter, ref T foundItem)
        { 
            foreach(T item in items)
            {
                if (filter(item))
                {
                    foundItem = item;
                    return true;
                }
            }

            return false;
        }

        public static T GetFirst<T>(this IEnumerable<T> items, Predicate<T> filter) where T : class
        { 
            T item = null;
            GetFirst(items, filter, ref item);
            return item;
        }

        /// <summary>
        /// Lazy: filter runs only as the result is enumerated, and again on every enumeration.
        /// </summary>
        public static IEnumerable<T> GetMatches<T>(this IEnumerable<T> items, Predicate<T> filter)
        {
            foreach(T item in items)
            {
                if (filter(item))
                {
                    yield return item;
                }
            }
        }

        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        { 
            foreach(T item in items)
            {
                action(item);
            }
        }

        /// <summary>
        /// Materializes the sequence with ToList and calls the RandomChoice overload for lists.
        /// </summary>
        public static T RandomChoice<T>(this IEnumerable<T> items)
        {
            return items.ToList().RandomChoice();
        }
    }
}
