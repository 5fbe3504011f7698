/*
 * Returns this object to the general pool when a BeforeLemmySpawned message arrives, if
 * despawnBeforeLemmySpawned was set at Start.
 */
using UnityEngine;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;

public class Despawner : MonoBehaviour {

	public bool despawnBeforeLemmySpawned = true;
	
	// Use this for initialization
	void Start () {
		if(despawnBeforeLemmySpawned)
		{
			MessageSystem.Register<BeforeLemmySpawned>(BeforeLemmySpawned,gameObject);
		}
	}
	
	void OnDestroy(){
		// Runs even when Start skipped registration.
		MessageSystem.UnRegister<BeforeLemmySpawned>(BeforeLemmySpawned);
	}
	
	void BeforeLemmySpawned(BeforeLemmySpawned message)
	{
		PoolManager.generalPool.Despawn(this.transform);
	}
}
