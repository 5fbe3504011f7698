/*
 * Tuning asset for spawned pickups: curves for the outward burst and homing flight.
 */
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class SpawnedPickupData : ScriptableObject
	{
        protected internal SpawnedPickupData(System.UIntPtr dummy) : base(dummy) { }
        public AnimationCurve ExplodeCurve;
        public AnimationCurve ToLemmyCurveCurve;
        /// <summary>
        /// Flight duration is picked at random between this and DurationMax.
        /// </summary>
        public float DurationMin = 0.7f;
        public float DurationMax = 1.1f;
    }
}
