/*
 * Pickup that bursts outward in a random direction, homes onto the creature over a random
 * duration, then collects itself and returns to the pool.
 */
using UnityEngine;

public class SpawnedPickup : BasePickup
{

    private Vector3 explodeDir;
    [SerializeField]
    protected ElvaRen.Tentacles2Touch.SpawnedPickupData spawnedData;

    protected override void OnSpawned()
    {
        base.OnSpawned();

        // A unit vector plus a point inside the unit ball, so the length ranges from 0 to 2.
        explodeDir = Random.onUnitSphere + Random.insideUnitSphere;

        FlyToLemmy(Random.Range(spawnedData.DurationMin, spawnedData.DurationMax));
    }

    protected override void UpdateFlyToLemmy(float deltaTime)
    {
        toLemmyProgress += deltaTime / flyDuration;

        Vector3 explode = Vector3.zero;
        // The burst offset stops after the explode curve's last key; the curve needs at least one
        // key.
        if (toLemmyProgress < spawnedData.ExplodeCurve[(spawnedData.ExplodeCurve.length - 1)].time)
        {
            explode = explodeDir * spawnedData.ExplodeCurve.Evaluate(toLemmyProgress);
        }

        transform.position = Vector3.Lerp(flyStartPosition, Lemmy.Instance.transform.position, spawnedData.ToLemmyCurveCurve.Evaluate(toLemmyProgress)) + explode;

        if (toLemmyProgress >= 1)
        {
            DoPickup();
        }
    }

    protected override void DoPickup()
    {
        base.DoPickup();
        PoolManager.generalPool.Despawn(transform);
        // Clears flight state so the pooled object starts fresh next spawn.
        Reset();
    }

    void Reset()
    {
        isFlyingToLemmy = false;
        toLemmyProgress = 0.0f;
    }
}
