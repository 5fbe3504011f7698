/*
 * Moves every batched StickToTransform from one component. Each of Update, LateUpdate and
 * FixedUpdate walks the batched list and calls DoUpdate only on entries whose matching flag is
 * set, so an entry with two flags set is moved twice per frame.
 */
using UnityEngine;
using ElvaRen.Framework;

namespace ElvaRen.Framework {
	public class StickToTransformBatcher : BatchUpdater<StickToTransformBatcher, StickToTransform> {
		
		protected override void Awake () {
			base.Awake();
		}
		
		protected override void OnDestroy() {
			
		}

		void Update () {
			i = 0;
			// The count is read once before the loop, so entries added during a pass are first
			// visited in the next pass.
			count = batched.Count;
			while(i < count) {
				StickToTransform go = batched[i];
				if (go.useUpdate) {
					go.DoUpdate();
				}
				i++;
			}
		}
		
		void LateUpdate () {
			i = 0;
			count = batched.Count;
			while(i < count) {
				StickToTransform go = batched[i];
				if (go.useLateUpdate) {
					go.DoUpdate();
				}
				i++;
			}
		}
		
		void FixedUpdate () {
			i = 0;
			count = batched.Count;
			while(i < count) {
				StickToTransform go = batched[i];
				if (go.useFixedUpdate) {
					go.DoUpdate();
				}
				i++;
			}
		}

		public override void Unity_Serialize(){

		}
		
		public override void Unity_Deserialize(){
		}
		
		public override void Unity_RemapPPtrs(){
		}
	}
}
