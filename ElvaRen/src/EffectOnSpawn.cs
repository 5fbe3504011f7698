/*
 * Spawns a pooled copy of the assigned particle system at this object's position and rotation on
 * the spawn message, and keeps that reference through Unity's serialization and pointer remapping.
 */
using UnityEngine;
using UnityEngine.Serialization;

public class EffectOnSpawn : MonoBehaviour, IUnitySerializable
{
	//usually a particle system that should be spawned on the Spawn Event
	public ParticleSystem particles;
	void OnSpawned ()
	{
		if ( particles != null )
			PoolManager.generalPool.Spawn ( particles, transform.position, transform.rotation);
	}


	public override void Unity_Serialize()
	{
		SerializedStateWriter.Instance.WriteUnityEngineObject((object) particles);
	}

	public override void Unity_Deserialize()
	{
		particles = SerializedStateReader.Instance.ReadUnityEngineObject() as ParticleSystem;
	}

	public override void Unity_RemapPPtrs()
	{
		// Casting to object compares the plain reference and skips Unity's overloaded null check.
		if ((object)particles != null)
		{
			particles = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance((object) particles) as ParticleSystem;
		}
	}

}
