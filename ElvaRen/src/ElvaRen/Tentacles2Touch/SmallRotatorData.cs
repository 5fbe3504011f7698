/*
 * Asset holding the settings a SmallRotator reads on each update: direction, axis and space,
 * seconds per full turn, whether to wrap, and whether to start at a random time.
 */
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
    public class SmallRotatorData : ScriptableObject
    {
        protected internal SmallRotatorData(System.UIntPtr dummy) : base(dummy) { }
        #region settings
        public Rotator.RotationDir rotationDir;

        public Axis rotationAxis = Axis.Z;
        public Space axisSpace = Space.Self;

        public float period = 5f;

        public bool loop = true;
        public bool randomizeStart;
        #endregion

    }
}
