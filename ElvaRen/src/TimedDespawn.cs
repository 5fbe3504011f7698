using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Used on a GameObject which is spawned by a Pool, it returns the GameObject to the pool
/// a specified time after it is spawned.
/// Inherits from MonoBehaviour so you can add it a GameObject in the editor.
/// </summary>
public class TimedDespawn : MonoBehaviour, IUnitySerializable
{
	private float time;
	public float despawnAfterSeconds = 5f;

	void OnSpawned()
	{
		// Reset on every spawn so a reused object gets the full delay again.
		time = 0f;
	}

	void Update()
	{
		// Counts scaled time, so the delay pauses while Time.timeScale is zero.
		time += Time.deltaTime;
		if (time >= despawnAfterSeconds)
		{
			PoolManager.generalPool.Despawn(this.transform);
		}
	}
}
