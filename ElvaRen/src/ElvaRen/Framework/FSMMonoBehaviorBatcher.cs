/*
 * Runs the per-frame update and late update for every object registered in the inherited batched
 * list, from a single component. Each registered object gets BatchUpdate in Update and
 * BatchLateUpdate in LateUpdate, in list order.
 */
using UnityEngine;
using ElvaRen;
using ElvaRen.Framework;

namespace ElvaRen.Framework {
	public class FSMMonoBehaviorBatcher : BatchUpdater<FSMMonoBehaviorBatcher, FSMMonoBehaviour> {

        void Update() {

            i = 0;
            // The count is read once before the loop, so objects appended to batched during this
            // pass are first updated on the next frame.
            count = batched.Count;
            while( i < count ) {
                batched[ i ].BatchUpdate();
                i += 1;
            }

        }

        void LateUpdate() {

            i = 0;
            count = batched.Count;
            while( i < count ) {
                batched[ i ].BatchLateUpdate();
                i += 1;
            }
        }

        #region Serialization        

        public override void Unity_Serialize() {
            
        }
        
        public override void Unity_Deserialize() {
            
        }
        
        public override void Unity_RemapPPtrs() {
        	    
        }        
        #endregion
    }
}
