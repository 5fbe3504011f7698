/*
 * Audio events fire when any collider on a chosen layer comes within a radius of this object. The
 * batcher's Update runs once per frame and calls BatchedUpdate on each entry in its batched list,
 * passing the scaled frame delta and the real time. Each trigger builds up the scaled delta until
 * updateRate is reached, and only then does it run the sphere overlap test. Playback is further
 * held back by a real-time cooldown, so a frame pause does not delay that cooldown.
 */
using UnityEngine;
using ElvaRen.Framework.Fabric;
using ElvaRen.Framework;

/// <summary>
/// Class attached to gameobjects to trigger events when the player is in range
/// </summary>
public class FabricProximityEventTrigger : BatchedBehavior<FabricProximityEventTriggerBatcher, FabricProximityEventTrigger> {

	public FabricAudioEventTrigger eventTrigger;
	
	/// <summary>
	/// Radius in world units of the overlap sphere, centred on this transform.
	/// </summary>
	public float radius = 5f;
	public LayerMask triggerLayer;
	/// <summary>
	/// Scaled seconds between overlap checks, so checks are not run every frame.
	/// </summary>
	public float updateRate = 1f;
	/// <summary>
	/// Minimum real seconds between two posts of the event.
	/// </summary>
	public float playbackInterval = 1f;
	
	/// <summary>
	/// Counts up scaled time toward updateRate and is reset to zero after each check.
	/// </summary>
	float counter = 0f;
	/// <summary>
	/// Real time of the last post, compared against the next real time given to BatchedUpdate.
	/// </summary>
	float lastPlayback = 0f;

	protected override void OnEnable() {
		base.OnEnable();
	}

	protected override void OnDisable() {
		base.OnDisable();
	}

	protected override void OnDestroy() {
		base.OnDestroy();
	}

	/// <summary>
    /// The batched FFWD update that is executed by the FabricProximityEventTriggerBatcher class.
    /// </summary>
    public void BatchedUpdate(float deltaTime, float realTimeSinceStartup)
	{
		counter += deltaTime;
		if(counter >= updateRate){
			// Setting the counter to zero drops any leftover time. With updateRate 1 and a counter
			// of 1.03, the extra 0.03 is lost.
			counter = 0f;
			// With playbackInterval 1 and a post at real time 10, the next post can only happen
			// after 11, even if the sphere still overlaps.
			if( Physics.CheckSphere(transform.position,radius,triggerLayer.value) &&
				realTimeSinceStartup > lastPlayback+playbackInterval){
				eventTrigger.PostEvent(gameObject);
				lastPlayback = realTimeSinceStartup;
			}
		}
	}

}





namespace ElvaRen.Framework.Fabric {
public class FabricProximityEventTriggerBatcher : BatchUpdater<FabricProximityEventTriggerBatcher, FabricProximityEventTrigger> {

    private void Update() {
        // Handle FabricProximityEventTrigger instances
        float FabricProximityEventTrigger_delta = Time.deltaTime;
        float FabricProximityEventTrigger_realTimeSinceStartup = Time.realtimeSinceStartup;
        // The count is read once before the loop, so entries added during the loop are not updated
        // until the next frame.
        for (int FabricProximityEventTrigger_batcher_i = 0, FabricProximityEventTrigger_batcher_count = batched.Count; FabricProximityEventTrigger_batcher_i < FabricProximityEventTrigger_batcher_count; FabricProximityEventTrigger_batcher_i++) {
            batched[FabricProximityEventTrigger_batcher_i].BatchedUpdate(FabricProximityEventTrigger_delta, FabricProximityEventTrigger_realTimeSinceStartup);
        }
    }
}

}
