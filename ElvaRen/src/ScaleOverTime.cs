/*
 * Each frame it sets the object's scale to a curve value, evaluated at time divided by duration,
 * times scale, times the local scale captured in Awake. OnSpawned restarts the timer for reuse.
 */
using UnityEngine;

public class ScaleOverTime : MonoBehaviour
{
    public AnimationCurve scaleOverTime;
    public float duration = 1.0f;
    public float scale = 1.0f;
	public bool despawnAtEnd = true;
	
	private float time;
    public bool UseRealTime;

	private Vector3 startScale;
	private bool wasDespawned;

	void Awake()
	{
		startScale = transform.localScale;
	}
	
	// Update is called once per frame
	void Update()
	{
        if (UseRealTime) {
            time += TimeUtils.deltaTimeIgnoreTimescale;
        } else {
            time += Time.deltaTime;
        }
		
		UpdateScale();

		// The object returns to the pool once, after twice the duration; with a duration of 1 that
		// is just past 2 seconds. wasDespawned blocks any repeat until OnSpawned.
		if (wasDespawned == false && despawnAtEnd == true && time > duration*2.0f)
		{
			PoolManager.generalPool.Despawn(transform);
			wasDespawned = true;
		}
	}
	
	public void OnSpawned()
	{
		time = 0.0f;
		wasDespawned = false;
		
		UpdateScale();
	}
	
	void UpdateScale()
	{
        transform.localScale = scaleOverTime.Evaluate(time/duration)*scale*startScale;
	}
}
