/*
 * Keeps a global registry of spawn pools, filled by loading the PoolManager scene additively,
 * either at once or in a coroutine that calls back when done; Init then caches the entry keyed
 * "Pool" as the general pool.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public static class PoolManager
{
	public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	
	public static SpawnPool generalPool { get; private set; }

	public static void LoadPools()
	{
		// A registry that already has entries means the pools are loaded, so a second load is
		// refused with an error.
		if (Pools.Count == 0)
		{
			Application.LoadLevelAdditive("PoolManager");
		}
		else
		{
			Debug.LogError("Pools already loaded");
		}
	}

	public static IEnumerator LoadPoolsAsync(Action callback)
	{
		AsyncOperation operation = Application.LoadLevelAdditiveAsync("PoolManager");
		while (!operation.isDone)
			yield return null;

		callback();
	}

	internal static void Init (SpawnPool spawnPool)
	{
		generalPool = Pools["Pool"];
        OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(generalPool.gameObject);
		//Make sure the permanent spawner always exists
	}

}
