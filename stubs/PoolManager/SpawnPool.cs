// Replaces the object-pooling plug-in that the game's static PoolManager (006 src/PoolManager.cs) wraps: SpawnPool,
// PrefabPool and SpawnPoolsDict. A pool spawns clones of a prefab through the engine's Object.Instantiate, hands back
// despawned ones before making new ones, and deactivates what is despawned. Spawned objects get "OnSpawned" and
// despawned ones "OnDespawned" through BroadcastMessage.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The pools by name.</summary>
public class SpawnPoolsDict
{
	private readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public int Count
	{
		get { return pools.Count; }
	}

	public SpawnPool this[string poolName]
	{
		get { return pools[poolName]; }
	}

	internal void Add(SpawnPool pool)
	{
		pools[pool.poolName] = pool;
	}

	internal void Remove(SpawnPool pool)
	{
		if (pools.ContainsKey(pool.poolName) && pools[pool.poolName] == pool)
		{
			pools.Remove(pool.poolName);
		}
	}
}

/// <summary>The instances of one prefab: those out in the scene and those waiting for reuse.</summary>
public class PrefabPool
{
	private readonly Transform prefab;
	private readonly List<Transform> spawned = new List<Transform>();
	private readonly List<Transform> despawned = new List<Transform>();

	public PrefabPool(Transform prefab)
	{
		this.prefab = prefab;
	}

	internal Transform Prefab
	{
		get { return prefab; }
	}

	internal bool IsSpawned(Transform instance)
	{
		return spawned.Contains(instance);
	}

	/// <summary>Reuses the last despawned instance still alive, or clones the prefab when none is left.</summary>
	internal Transform SpawnInstance(Vector3 position, Quaternion rotation, Transform group)
	{
		Transform instance;
		while (despawned.Count > 0 && despawned[despawned.Count - 1] == null)
		{
			// Destroyed while waiting (with its scene, say): it cannot come back.
			despawned.RemoveAt(despawned.Count - 1);
		}
		if (despawned.Count > 0)
		{
			instance = despawned[despawned.Count - 1];
			despawned.RemoveAt(despawned.Count - 1);
		}
		else
		{
			instance = (Transform)Object.Instantiate(prefab, position, rotation);
		}
		instance.parent = group;
		instance.position = position;
		instance.rotation = rotation;
		spawned.Add(instance);
		instance.gameObject.SetActive(true);
		instance.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
		return instance;
	}

	internal void DespawnInstance(Transform instance)
	{
		spawned.Remove(instance);
		despawned.Add(instance);
		instance.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
		instance.gameObject.SetActive(false);
	}
}

/// <summary>
/// A named pool. Its instances are grouped under its object. It joins PoolManager.Pools on Awake; the
/// pool named "Pool" becomes PoolManager's general pool.
/// </summary>
public class SpawnPool : MonoBehaviour
{
	public string poolName = "Pool";

	private readonly List<PrefabPool> prefabPools = new List<PrefabPool>();

	private void Awake()
	{
		PoolManager.Pools.Add(this);
		if (poolName == "Pool")
		{
			PoolManager.Init(this);
		}
	}

	private void OnDestroy()
	{
		PoolManager.Pools.Remove(this);
	}

	private PrefabPool GetPrefabPool(Transform prefab)
	{
		foreach (PrefabPool prefabPool in prefabPools)
		{
			if (prefabPool.Prefab == prefab)
			{
				return prefabPool;
			}
		}
		PrefabPool created = new PrefabPool(prefab);
		prefabPools.Add(created);
		return created;
	}

	public Transform Spawn(Transform prefab)
	{
		return Spawn(prefab, Vector3.zero, Quaternion.identity);
	}

	public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
	{
		return GetPrefabPool(prefab).SpawnInstance(position, rotation, transform);
	}

	/// <summary>The spawned effect goes back to the pool by itself once it has finished emitting.</summary>
	public ParticleSystem Spawn(ParticleSystem prefab, Vector3 position, Quaternion rotation)
	{
		PrefabPool prefabPool;
		return Spawn(prefab, position, rotation, true, out prefabPool);
	}

	/// <summary>
	/// With listenForEmitDespawn false the caller keeps the effect and hands it back later through
	/// ListenForEmitDespawn with the prefabPool given here.
	/// </summary>
	public ParticleSystem Spawn(ParticleSystem prefab, Vector3 position, Quaternion rotation, bool listenForEmitDespawn, out PrefabPool prefabPool)
	{
		prefabPool = GetPrefabPool(prefab.transform);
		ParticleSystem instance = prefabPool.SpawnInstance(position, rotation, transform).GetComponent<ParticleSystem>();
		if (listenForEmitDespawn)
		{
			ListenForEmitDespawn(instance, prefabPool);
		}
		return instance;
	}

	/// <summary>Logs and ignores an object this pool did not spawn or already took back.</summary>
	public void Despawn(Transform instance)
	{
		foreach (PrefabPool prefabPool in prefabPools)
		{
			if (prefabPool.IsSpawned(instance))
			{
				prefabPool.DespawnInstance(instance);
				return;
			}
		}
		Debug.LogWarning(poolName + ": " + instance.name + " was not spawned by this pool");
	}

	/// <summary>Despawns the effect once none of its particles is alive any more.</summary>
	public void ListenForEmitDespawn(ParticleSystem instance, PrefabPool prefabPool)
	{
		StartCoroutine(DespawnWhenDone(instance, prefabPool));
	}

	private IEnumerator DespawnWhenDone(ParticleSystem instance, PrefabPool prefabPool)
	{
		yield return null;
		while (instance != null && instance.IsAlive(true))
		{
			yield return null;
		}
		if (instance != null && prefabPool.IsSpawned(instance.transform))
		{
			prefabPool.DespawnInstance(instance.transform);
		}
	}
}
