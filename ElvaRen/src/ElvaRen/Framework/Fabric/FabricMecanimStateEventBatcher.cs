/*
 * Drives every registered FabricMecanimStateEvent from one Unity Update, reading the real-time
 * clock once per frame so that all batched items receive the same timestamp.
 */
using UnityEngine;

using ElvaRen.Framework;
using ElvaRen.Framework.Fabric;

using ElvaRen.Messages.Fabric;


namespace ElvaRen.Framework.Fabric
{
	public class FabricMecanimStateEventBatcher : BatchUpdater<FabricMecanimStateEventBatcher, FabricMecanimStateEvent>
	{
		
		#region IUnitySerializable implementation
		
		public override void Unity_Serialize ()
		{
			
		}
		
		public override void Unity_Deserialize ()
		{
			
		}
		
		public override void Unity_RemapPPtrs ()
		{
			
		}
		
		#endregion
		
		private void Update()
		{
			float realTimeSinceStartup = Time.realtimeSinceStartup;
			
			i = 0;
			
			// count is read before the loop, so an item appended to batched during the loop waits
			// until the next frame.
			count = batched.Count;
			
			while(i < count)
			{
				batched[i].BatchUpdate(realTimeSinceStartup);
				
				++i;
			}
		}
	}
}
