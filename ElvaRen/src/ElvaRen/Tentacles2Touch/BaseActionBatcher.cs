using ElvaRen.Framework;
using UnityEngine;
namespace ElvaRen.Tentacles2Touch
{
	public class BaseActionBatcher : BatchUpdater<BaseActionBatcher,BaseAction> {
		
		void Update () {
            float deltaTime = Time.deltaTime;
            // The count is taken before the loop, so actions added during this frame are first
            // updated next frame.
            i=0;
            count = batched.Count;
            while (i < count) {
                batched[i].BatchUpdate(deltaTime);
				++i;
			}
		}

        /* Unity Serialization doesn't do inheritance well so I've had to implement it for subclasses as well */
        public override void Unity_Serialize()
        {
            
        }

        public override void Unity_Deserialize()
        {
            
        }

        public override void Unity_RemapPPtrs()
        {
           
        }
    }
}
