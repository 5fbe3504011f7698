/*
 * When OnEnemyDeath runs, spawns count score pickups through PickupSpawningHandler, all at one
 * point offset from this object's position and sharing its rotation.
 */
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
    public class SpawnScorePickupsOnEnemyDeath : MonoBehaviour
    {
        protected internal SpawnScorePickupsOnEnemyDeath(System.UIntPtr dummy) : base(dummy) { }
        public int count = 3;
        public Vector3 spawnOffset = Vector3.zero;
    
        void OnEnemyDeath()
        {
            var pos = transform.position + spawnOffset;
            var rot = transform.rotation;

            // A count of zero or less spawns nothing.
            for( int i = 0; i < count; i ++ )
            {
                PickupSpawningHandler.SpawnFlyToLemmyScorePickup( pos, rot );
            }   
        }
    }
}
