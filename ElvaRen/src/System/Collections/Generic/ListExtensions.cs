/*
 * List helpers that remove in constant time by moving the last element into the gap, which changes
 * order, plus last-element access and comma joining.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace System.Collections.Generic
{
    public static class ListExtensions
    {
        /// <summary>
        /// Removes only the first match found by Equals; does nothing if none matches.
        /// </summary>
        public static void RemoveSwapLast<T>(this List<T> list, T itemToRemove)
        {
            int listLength = list.Count;
            for (int i = 0; i < listLength; i++)
            {
                if (list[i].Equals(itemToRemove))
                {
                    //if it's not the last item, swap with last item and then remove the last item, 
                    if (i < listLength - 1)
                    {
                        // E.g. removing a from [a,b,c]: c is copied to index 0, then the tail is
                        // dropped, giving [c,b].
                        list[i] = list[listLength - 1];
                        list.RemoveAt(listLength - 1);
                    }
                    else//just remove if it's the last item
                    {
                        list.RemoveAt(i);
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// Has no range check of its own; a bad index throws from the indexer or RemoveAt.
        /// </summary>
        public static void RemoveSwapLastAt<T>(this List<T> list, int index)
        {
            if (index < list.Count - 1)
            {
                list[index] = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
            }
            else
            {
                list.RemoveAt(index);
            }
        }

        public static T RemoveLast<T>(this List<T> list)
        {
            // On an empty list the index is -1, so this throws ArgumentOutOfRangeException.
            var retVal = list[list.Count - 1];
            list.RemoveAt(list.Count - 1);
            return retVal;
        }

        public static T Last<T>(this List<T> list)
        {
            return list[list.Count - 1];
        }

        public static string ToCsvString<T>(this IEnumerable<T> list)
        {
            StringBuilder stringList = new StringBuilder(string.Empty);

            // Every item, including the last, gets a trailing comma, so [1,2] gives "1,2,"; an
            // empty sequence gives an empty string.
            foreach (T item in list)
            {
                stringList.Append(item.ToString() + ",");
            }

            return stringList.ToString();
        }
    }
}
