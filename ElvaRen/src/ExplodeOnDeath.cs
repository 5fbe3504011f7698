/*
 * When OnEnemyDeath runs, posts the audio event on this object, spawns each non-null entry of
 * spawnOnDeath from the general pool at this transform's position and rotation, then destroys or
 * deactivates the object according to deathAction.
 */
using UnityEngine;

public class ExplodeOnDeath : MonoBehaviour
{
	public FabricAudioEventTrigger audioEvent;
	public Transform[] spawnOnDeath;
	public DeathAction deathAction;

	public enum DeathAction { Destroy, Disable }

	void OnEnemyDeath()
	{
		audioEvent.PostEvent(gameObject);
		
		for (int i = 0; i < spawnOnDeath.Length; i++)
		{
			if (spawnOnDeath[i] != null)
			{
				// An entry with a particle system component is spawned as that particle system;
				// any other entry is spawned as its transform.
				var particleSystemBurst = spawnOnDeath[i].particleSystem;
				
				if (particleSystemBurst != null)
				{
					PoolManager.generalPool.Spawn(particleSystemBurst, transform.position, transform.rotation);
				}
				else
				{
					PoolManager.generalPool.Spawn(spawnOnDeath[i], transform.position, transform.rotation);
				}
			}
		}
		
		switch (deathAction)
		{
			case DeathAction.Destroy:
				Destroy(gameObject);
				break;
			case DeathAction.Disable:
				gameObject.SetActive(false);
				break;
		}
	}
}
