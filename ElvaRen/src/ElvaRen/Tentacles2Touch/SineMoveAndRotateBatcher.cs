/*
 * Each frame it advances every registered SineMoveAndRotate. It uses the shared static i and
 * count, so an UnRegister during the walk can adjust them.
 */
using ElvaRen.Framework;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
    public class SineMoveAndRotateBatcher : BatchUpdater<SineMoveAndRotateBatcher, SineMoveAndRotate>
    {
        protected internal SineMoveAndRotateBatcher(System.UIntPtr dummy) : base(dummy) { }
        private void Update()
        {

            float realDeltaTime = Time.deltaTime;
            float deltaTime = Time.unscaledDeltaTime;
            // Setting count once per frame means behaviours registered during the walk are first
            // updated on the next frame.
            i = 0;
            count = batched.Count;

            while (i < count) {
                SineMoveAndRotate sineAnim = batched[i];

                // When useRealDeltaTime is true, the local named deltaTime holds the unscaled time
                // and is passed. Otherwise the scaled Time.deltaTime, held in realDeltaTime, is
                // passed.
                if (sineAnim.useRealDeltaTime)
                {
                    sineAnim.BatchUpdate(deltaTime);
                }
                else
                {
                    sineAnim.BatchUpdate(realDeltaTime);
                }
                
                ++i;
            }
        }
    }
}
