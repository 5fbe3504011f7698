/*
 * Keeps at most MaxItems key/value pairs in a Dictionary. A parallel List records the order of
 * use, with the oldest key at index 0 and the newest at the end. When a new key arrives at
 * capacity, the oldest entries are evicted first. Mode gates each operation: Disabled blocks reads
 * and writes, ReadOnly allows only GetItem, and ReadWrite allows everything. The dictionary and
 * the list must hold the same keys, so each mutating method updates both.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Lift;

namespace Lift {
    /*
     * Cache for fixed durations only - also backed by Dictionary.
     */
    public class SimpleCache<K, V>
		where K : class, IEquatable<K>
		where V : class  
	{
		public string Name;
        public enum CacheMode { Disabled, ReadOnly, ReadWrite };
		public CacheMode Mode = CacheMode.ReadWrite;

        protected int _MaxItems;
        protected Dictionary<K, V> Items;
		protected List<K> LruList;  // LRU List

		public SimpleCache(string name, int maxItems) {
			Name = name;
			MaxItems = maxItems;
		}

		public int MaxItems {
			get { return _MaxItems;	}
            set {
	            if (Mode != CacheMode.ReadWrite) {
		            return;
	            }
				if (Items == null) {
					// Both containers are created on the first set, which the constructor
					// performs. This relies on Mode still being ReadWrite at that point, as the
					// field initializer ensures.
					Items = new Dictionary<K, V>(value); // value comes from property set
					LruList = new List<K>(value);
				} else {
					// Shrinking evicts the oldest keys until LruList holds value entries; for
					// example, 5 items set to 3 drops the first 2.
					TrimCache(value);
					LruList.Capacity = value;
				}
				_MaxItems = value;
            }
        }

		public void Clear() {
			Items.Clear();
			LruList.Clear();
		}

		public void AddItem(K key, V value) {
			if (Mode != CacheMode.ReadWrite) {
				return;
			}
			if (Items.ContainsKey(key)) {
				Items[key] = value;
				TouchItem(key);
			} else { 
				// Example: MaxItems 3 holding a,b,c; adding d trims to 2 (dropping a) and then
				// appends d, giving b,c,d.
				if (Items.Count >= MaxItems) {
					TrimCache(MaxItems - 1, logEviction: true);
				}
				Items.Add(key, value);
				LruList.Add(key);
			}
		}

		public bool RemoveItem(K key) {
			if (Mode != CacheMode.ReadWrite) {
				return false;
			}
			if (Items.Remove(key)) {
				LruList.RemoveFirst((i) => i.Equals(key));
				return true;
			}
			return false;
		}

		public int RemoveItems(Predicate<K> match) {
			if (Mode != CacheMode.ReadWrite) {
				return 0;
			}
			int numRemoved = 0;
			// Walking backwards keeps the indices of unvisited entries stable after RemoveAt.
			for (int dex = LruList.Count - 1; dex >= 0; dex--) {
				var key = LruList[dex];
				if (match(key)) {
					LruList.RemoveAt(dex);
					Items.Remove(key);
					numRemoved++;
				}
			}
			return numRemoved;
		}

		public bool TouchItem(K key) {
			if (Mode != CacheMode.ReadWrite) {
				return false;
			}
			// The key is re-appended only if it was found, so an unknown key never enters the
			// list.
			if (LruList.RemoveFirst((i) => i.Equals(key))) {
				LruList.Add(key);
				return true;
			}
			return false;
		}

		public V GetItem(K key) {
			// Reads work in both ReadOnly and ReadWrite, and they do not reorder LruList.
			if (Mode < CacheMode.ReadOnly) {
				return null;
			}
			V v = null;
			if (Items.TryGetValue(key, out v)) {
				return v;
			}
			return null;
		}

        protected void TrimCache(int newCount, bool logEviction=false) {
			if (Mode != CacheMode.ReadWrite) {
				return;
			}
			// The loop runs Count - newCount times; a zero or negative difference evicts nothing.
			for (int n = LruList.Count - newCount; n > 0; n--) {
				var key = LruList[0];
				Items.Remove(key);  // must be ordered first, so the key is valid for removal from both containers
				LruList.RemoveAt(0);
			}
		}
	}
}
