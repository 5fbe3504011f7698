/*
 * Drives every batched BasePickup from one Update, passing all of them the same deltaTime; the
 * serialization hooks are empty.
 */
using UnityEngine;
using ElvaRen.Tentacles2Touch;
using ElvaRen.Framework;
using UnityEngine.Serialization;

namespace ElvaRen.Tentacles2Touch
{
	public class BasePickupBatcher : BatchUpdater<BasePickupBatcher, BasePickup>, IUnitySerializable
	{
		public override void Unity_Serialize()
		{
		}

		public override void Unity_Deserialize()
		{
		}

		public override void Unity_RemapPPtrs()
		{
		}

		void Update()
		{
			float deltaTime = Time.deltaTime;
			// Count is read once, so items added during this pass wait until the next frame.
			for (i = 0, count = batched.Count; i < count; i++)
			{
				batched[i].BatchUpdate(deltaTime);
			}
		}
	}
}
