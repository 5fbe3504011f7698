/*
 * Drives every registered condition from one component. Update hands each one this frame's
 * Time.deltaTime for BatchUpdate, then LateUpdate runs each BatchLateUpdate, so timed resets see
 * the updates made earlier in the same frame.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace ElvaRen.Framework
{
    public class BaseConditionBatcher : BatchUpdater<BaseConditionBatcher,BaseCondition>
    {
        void Update()
        {
            var deltaTime = Time.deltaTime;
            // The count is read once, so entries added during the loop wait until the next frame.
            i = 0; count = batched.Count;
            while (i < count)
            {
                batched[i].BatchUpdate(deltaTime);
                i++;
            }
        }

        void LateUpdate()
        {
            i = 0; count = batched.Count;
            while (i < count)
            {
                batched[i].BatchLateUpdate();
                i++;
            }
        }

        #region IUnitySerializable implementation
        public override void Unity_Serialize()
        {
        }

        public override void Unity_Deserialize()
        {
        }

        public override void Unity_RemapPPtrs()
        {
        }
        #endregion

    }
}
