/*
 * Each frame, advances every registered SmallRotator by the frame delta, using the shared static
 * index and count that UnRegister adjusts when a rotator leaves mid-loop.
 */
using ElvaRen.Framework;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
    public class SmallRotatorBatcher : BatchUpdater<SmallRotatorBatcher, SmallRotator>
    {
        protected internal SmallRotatorBatcher(System.UIntPtr dummy) : base(dummy) { }
        private void Update()
        {
            // Scaled delta, so rotators stop while time scale is 0.
            float time = Time.deltaTime;
            i = 0;
            // Register leaves count unchanged, so rotators added during this loop first update
            // next frame.
            count = batched.Count;

            while (i < count) {
                batched[i].BatchUpdate(time);
                ++i;
            }
        }
    }
}
