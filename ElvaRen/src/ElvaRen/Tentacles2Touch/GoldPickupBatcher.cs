/*
 * Drives every batched gold pickup once per frame and runs a range-limited collect pass whenever a
 * CollectCoinsInRange message arrives. Both loops walk the batched list inherited from
 * BatchUpdater and reuse its shared i and count members, so neither loop may be nested inside the
 * other. The static Invoke methods are bridge entry points: each turns a GC handle back into the
 * instance, calls the matching method and returns -1.
 */
using System;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.ItemMessages;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class GoldPickupBatcher : BatchUpdater<GoldPickupBatcher, GoldPickup>
	{
		protected override void Awake()
		{
			base.Awake();
			// The handler is registered against this batcher's own gameObject, so the subscription
			// is tied to it.
			MessageSystem.Register<CollectCoinsInRange>(new Action<CollectCoinsInRange>(this.CollectIfInRange), this.gameObject);
		}

		private void Update()
		{
			// Without a LemmyPowers instance the whole frame's update is skipped, and no batched
			// pickup advances.
			if (LemmyPowers.Instance != null)
			{
				// The shield state is read once and the same flag goes to every pickup this frame.
				bool useStagger = LemmyPowers.Instance.shield.IsActive;

				i = 0;
				// Count is taken before the loop, so the loop covers exactly the entries present
				// at that moment.
				count = batched.Count;
				while (i < count)
				{
					batched[i].BathUpdate(useStagger);
					i++;
				}
			}
		}

		private void CollectIfInRange(CollectCoinsInRange message)
		{
			i = 0;
			count = batched.Count;
			while (i < count)
			{
				// Inactive pickups are skipped; only ones active in the hierarchy are tested
				// against message.MaxDistance.
				if (batched[i].gameObject.activeInHierarchy)
				{
					batched[i].Pickup.CheckGrabDistance(message.MaxDistance);
				}
				i++;
			}
		}

		#region Unity_Methods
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
		
		#region RSC_Constructors
		public GoldPickupBatcher() { }
		protected internal GoldPickupBatcher(UIntPtr dummy) : base(dummy) { }
		public static unsafe long InvokeAwake(long instance, long* args)
		{
			GoldPickupBatcher @this = (GoldPickupBatcher) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Awake();
			return -1;
		}
		public static unsafe long InvokeCollectIfInRange(long instance, long* args)
		{
			GoldPickupBatcher @this = (GoldPickupBatcher) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			// The single argument slot holds a handle to the message object.
			@this.CollectIfInRange((ElvaRen.Messages.Tentacles2Touch.ItemMessages.CollectCoinsInRange) WinRTBridge.GCHandledObjects.GCHandleToObject(*args));
			return -1;
		}
		public static unsafe long InvokeUnityDeserialize(long instance, long* args)
		{
			GoldPickupBatcher @this = (GoldPickupBatcher) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_Deserialize();
			return -1;
		}
		public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
		{
			GoldPickupBatcher @this = (GoldPickupBatcher) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_RemapPPtrs();
			return -1;
		}
		public static unsafe long InvokeUnitySerialize(long instance, long* args)
		{
			GoldPickupBatcher @this = (GoldPickupBatcher) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_Serialize();
			return -1;
		}
		public static unsafe long InvokeUpdate(long instance, long* args)
		{
			GoldPickupBatcher @this = (GoldPickupBatcher) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Update();
			return -1;
		}
		#endregion
	}
}
