using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lift {
    /* Search for object in sorted list 
     * 
     * Items arranged so the first item in the list is sorted as *smallest* item. 
     * https://msdn.microsoft.com/en-us/library/0d7d4ckw(v=vs.110).aspx
     * 
     * List maintains a list of items which are similar but have a unique local parameter 
     * by which they can be sorted - for instance the floating point distance to a location.
     * 
     * The assumption (made for the performance characteristics) is that the list 
     * is already sorted. - all items inside are coparable
     */
    public class SortedList<T> where T : class {
        private List<T> _List;
        private IComparer<T> _Comparer;

        public SortedList(IComparer<T> comparer, int initialCapacity) {
            _Comparer = comparer;
            _List = new List<T>(initialCapacity);
        }

        public int Count {
            get { return _List.Count; }
        }

        public T GetAt(int index) {
            return _List[index];
        }


        // Returns index if found or -1 if not found
        // method is greedy, it tries to find # - searchRange items either way of the binary result
        public int Find (T item) {

            // BinarySearch lands on any element that compares equal, so the scans below look for
            // this exact reference among its equals.
            int found = _List.BinarySearch (item, _Comparer);
            return _FindAroundBinarySearchIndex(item, found);
        }

        private int _FindAroundBinarySearchIndex(T item, int binarySearchIndex) {
            // On a hit, scan right while neighbours still compare equal or smaller, matching by
            // reference.
            if (binarySearchIndex >= 0) {
                // if the result is found in the array to the right of the index
                int n = binarySearchIndex;
                T now;
                do {
                    now = _List[n];
                    if (now == item) {
                        return n;
                    }
                    if (_Comparer.Compare(now, item) > 0) {
                        break;
                    }
                    n++;
                } while (n < _List.Count);
            }
            // Then scan left from the element before the hit until a smaller one is met; a
            // negative (miss) result skips both scans and gives -1.
            if (binarySearchIndex > 0) {
                // if the result is found in the array to the left of the index
                int z = binarySearchIndex - 1;
                T now;
                do {
                    now = _List[z];
                    if (now == item) {
                        return z;
                    }
                    if (_Comparer.Compare(now, item) < 0) {
                        break;
                    }
                    z--;
                } while (z >= 0);
            }
            return -1;
        }

        // inserts item, even if there is already an equal item in the list
        public void InsertSorted(T item) {
            // A negative result is the bitwise complement of the insertion point, so ~pos keeps
            // the list sorted; on a hit the item goes before the equal element found.
            int pos = _List.BinarySearch(item, _Comparer);
            if (pos < 0) {
                _List.Insert(~pos, item);
            }
            else {
                _List.Insert(pos, item);
            }
        }

        public void RemoveAt(int index) {
            _List.RemoveAt(index);
        }
    }

}
