/*
 * Sprays splashObject copies onto surfaces below. Each frame adds elapsed time, and for every
 * whole 1/splashObjectSpawnsPerSec interval it casts a ray downward from raycastHeight above a
 * random point within width along the right axis. A hit on layers spawns the object from the
 * general pool at the hit point. The object faces this object's forward, with an up direction
 * halfway between the surface normal and this object's up. Subclasses can override Update and
 * PlaceObject.
 */
using UnityEngine;
using UnityEngine.Serialization;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class SpawnOnWall : MonoBehaviour
{
    public float damageRadius = 10f;

    /// <summary>
    /// How wide should the spray be?
    /// </summary>
    public float width = 5f;

    /// <summary>
    /// How far (in the UP direction) from the transform is the raycast triggered?
    /// </summary>
    public float raycastHeight = 10f;

    public float raycastDistance = 30f;

    /// <summary>
    /// Number of spawns per second
    /// </summary>
    public float splashObjectSpawnsPerSec = 15f;
    public float splashObjectCountWidth = 10f;

    public float normalRandomizer;

    public float forwardRandomizer;

    public GameObject splashObject;

    protected float timeSinceSpawn;

    protected Vector3 position;
    protected Vector3 forward;
    protected Vector3 up;
    protected Vector3 down;
    protected Vector3 right;
    public LayerMask layers;

    RaycastHit rh;

    protected virtual void Update()
    {
        timeSinceSpawn += Time.deltaTime;

        // A rate of zero gives an infinite interval, so nothing spawns.
        var timeToSpawn = 1f / splashObjectSpawnsPerSec;

        position = transform.position;

        forward = transform.forward;
        up = transform.up;
        down = -up;
        right = transform.right;

        // Catches up on missed spawns in long frames; at 15 per second, a 0.25 s frame spawns 3
        // and carries about 0.05 s over.
        while( timeSinceSpawn > timeToSpawn )
        {
            // Starting position of the ray
            var start = position + right * width * Random.Range( -0.5f, 0.5f ) + up * raycastHeight;

            RaycastAndPlace( start, down, forward );

            timeSinceSpawn -= timeToSpawn;
        }
    }

    protected void RaycastAndPlace( Vector3 position, Vector3 down, Vector3 forward )
    {
        if( Physics.Raycast( position, down, out rh, raycastDistance, layers ) )
        {
            PlaceObject( splashObject, rh.point, ( rh.normal - down ) * 0.5f, forward );
        }
    }

    protected virtual void PlaceObject( GameObject obj,  Vector3 origin, Vector3 normal, Vector3 forward )
    {
        PoolManager.generalPool.Spawn( obj.transform, origin, Quaternion.LookRotation( forward, normal ));
    }
}
