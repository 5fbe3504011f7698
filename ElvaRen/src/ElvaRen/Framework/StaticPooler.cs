using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;

namespace ElvaRen.Framework
{
	/// <summary>
	/// A class used to hold and retrieve GameObjects created from a prefab.
	/// Objects waiting in the pool are parented to the pool object.
	/// </summary>
	public class StaticPooler : MonoBehaviour, IUnitySerializable
	{
		/// <summary>
		/// The prefab which the pool was initialized with.
		/// </summary>
		public GameObject PooledPrefab { get { return _prefabToPool; } }
		private Transform PrefabTransform { get; set; }

		/// <summary>
		/// The prefab used to create members of the pool.
		/// </summary>
		[SerializeField]
		protected GameObject _prefabToPool;

		/// <summary>
		/// A GameObject used as the parent for members waiting in the pool.
		/// </summary>
		[SerializeField]
		protected GameObject _goPool;

		/// <summary>
		/// The configured size of the pool.
		/// </summary>
		[SerializeField]
		protected int _poolSize;

		/// <summary>
		/// A key used to associate the pool with a lookup key so objects from the pool can be accessed from anywhere.
		/// </summary>
		[SerializeField]
		protected string _key;
		/// <summary>
		/// A lookup to associate a pool with a key, this is so different generators can pull objects from
		/// different pools without referencing the pool template.
		/// </summary>
		private static readonly Dictionary<string, StaticPooler> pools = new Dictionary<string, StaticPooler>();
		/// <summary>
		/// A list of GameObjects waiting in the pool to be retrieved.
		/// </summary>
		[SerializeField]
		protected List<GameObject> _pool = new List<GameObject>();


		/// <summary>
		/// The method used to retrieve the requested pool object.
		/// </summary>
		public static StaticPooler GetPool(string key)
		{
			StaticPooler pool;
			// Returns null when no pool is registered under the key. A null key throws.
			pools.TryGetValue(key, out pool);
			return pool;
		}

		void Awake()
		{
			// Keys must be unique: Dictionary.Add throws if two poolers share a key or the key is
			// null.
			pools.Add(_key, this);
			PrefabTransform = _prefabToPool.transform;
		}

		void OnDestroy()
		{
			StaticPooler registered;
			if (_key != null && pools.TryGetValue(_key, out registered) && registered == this)
			{
				pools.Remove(_key);
			}
		}
		/// <summary>
		/// used to retrieve an item from the pool, this is the desired method to use. 
		/// All other methods are used to provide custom logic.
		/// </summary>
		public GameObject Pop()
		{
			// An empty pool creates one more item rather than failing, so the pool can grow past
			// _poolSize.
			if (_pool.Count == 0)
			{
				CreateItem();
			}
			var go = _pool.RemoveLast();
			return go;
		}

		/// <summary>
		/// Used to retrieve an item from the pool and parent it to a new transform.
		/// </summary>
		/// <param name="newParent">The transform which the game object will be parented to upon retrieval.</param>
		/// <returns></returns>
		public GameObject Pop(Transform newParent)
		{
			var go = Pop();
			// Setting parent keeps the world position, so local values change; use the
			// copyTransform overload to reset them.
			go.transform.parent = newParent;
			return go;
		}

		/// <summary>
		/// Used to retrieve an item from the pool and parent it to a new transform.
		/// </summary>
		/// <param name="newParent">The transform which the game object will be parented to upon retrieval.</param>
		/// <param name="copyTransform">Whether to copy the prefab's local position, scale and rotation to the item.</param>
		/// <returns></returns>
		public GameObject Pop(Transform newParent, bool copyTransform)
		{
			var go = Pop(newParent);
			if (copyTransform)
			{
				var goTransform = go.transform;
				// Applied after reparenting, so the item takes the prefab's offset relative to
				// newParent.
				goTransform.localPosition = PrefabTransform.localPosition;
				goTransform.localScale = PrefabTransform.localScale;
				goTransform.localRotation = PrefabTransform.localRotation;
			}


			return go;
		}

		/// <summary>
		/// Used to return a GameObject to the pool.
		/// </summary>
		/// <param name="item"></param>
		public void Push(GameObject item)
		{
			// Adds without checks: pushing an item twice lists it twice, and two Pops can then
			// return it.
			item.transform.parent = _goPool.transform;
			_pool.Add(item);
		}

		private void CreateItem()
		{
			var go = Instantiate(_prefabToPool) as GameObject;
			// Parked under the pool object like pushed items, until Pop hands it out.
			go.transform.parent = _goPool.transform;
			_pool.Add(go);
		}
	}
}
