using UnityEngine;

/// <summary>
/// Sets the SphereCollider radius to the AudioReverbZone min distance.
/// </summary>
[RequireComponent(typeof(SphereCollider))]
[RequireComponent(typeof(AudioReverbZone))]
public class AudioReverbZoneTrigger : MonoBehaviour
{
	void Start()
	{
		((SphereCollider)collider).radius = GetComponent<AudioReverbZone>().minDistance;
	}

	#region Serialization code
	public void Unity_Serialize() {
	}
	
	public void Unity_Deserialize() {
	}
	
	public void Unity_RemapPPtrs() {
	}
	#endregion
}
