using UnityEngine;
using UnityEngine.Serialization;

/// <summary>
/// Used on a GameObject which is spawned by a Pool, it can be used to disable a GameObject
/// a specified time after it is spawned.
/// Inherits from MonoBehaviour so you can add it a GameObject in the editor.
/// </summary>
public class TimedDisable : MonoBehaviour, IUnitySerializable
{
	public bool realTime;
	private float time;
	public float disableAfterSeconds = 5f;

	void OnSpawned()
	{
		// Reset on spawn; while the object is disabled Update stops, so the old value stays until
		// then.
		time = 0f;
	}

	void Update()
	{
		// realTime keeps the delay running while scaled time is paused.
		time += realTime ? TimeUtils.deltaTimeIgnoreTimescale : Time.deltaTime;
		if (time >= disableAfterSeconds)
		{
			this.gameObject.SetActive(false);
		}
	}
}
