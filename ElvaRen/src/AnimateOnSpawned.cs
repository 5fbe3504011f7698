/*
 * Plays the attached animation each time the object is spawned, after an optional delay, and
 * despawns it to the general pool once the animation stops playing.
 */
using UnityEngine;
using ElvaRen.Framework;
using Messages = ElvaRen.Messages.Tentacles2Touch.UIMessages;

public class AnimateOnSpawned : MonoBehaviour
{
	public Animation animation;
	public float delay;
    private float timeSinceSpawn;
    private bool isDelayed = false;

	/*--------------------------------------------------------------------------------*/
	/*- Method:   Built-in calls
	/*--------------------------------------------------------------------------------*/
	private void OnSpawned()
	{
		animation.Stop();
        if (delay <= 0f)
        {
            animation.Play();
        }
        else
        {
            timeSinceSpawn = 0f;
            isDelayed = true;
        }
	}
	
	void Update()
    {
        if (isDelayed)
        {
            timeSinceSpawn += Time.deltaTime;

            // The test is strictly greater, so a 0.5 second delay plays on the first frame whose
            // accumulated time passes 0.5.
            if (timeSinceSpawn > delay)
            {
                animation.Play();
                isDelayed = false;
            }
        }
        else
        {
            // This branch also runs before the first spawn, so an object whose animation is not
            // playing despawns on its next frame.
            if (!animation.isPlaying)
            {
                PoolManager.generalPool.Despawn(transform);
            }
        }
	}
}
