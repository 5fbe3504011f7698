using UnityEngine;

public class DelayedSpawn : MonoBehaviour {

    public Transform objectToSpawn;
    public float spawnDelay = 1f;
    public bool despawnWhenDone = true;
    float spawnTimer = 0f;

    /// <summary>
    /// Pool callback, so a reused instance waits the full delay again.
    /// </summary>
    void OnSpawned() {
        spawnTimer = 0f;
    }

	// Update is called once per frame
	void Update () {
        spawnTimer = spawnTimer + Time.deltaTime;
        // The timer restarts after each spawn and in OnSpawned.
        if (spawnTimer >= spawnDelay) {
            spawnTimer = 0f;
            PoolManager.generalPool.Spawn(objectToSpawn, transform.position, transform.rotation);
            if (despawnWhenDone) {
                PoolManager.generalPool.Despawn(transform);
            }
        }
	}
}
