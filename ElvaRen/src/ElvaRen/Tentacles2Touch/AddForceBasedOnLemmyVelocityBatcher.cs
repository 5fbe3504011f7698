/*
 * Runs physics-step updates for a batch of AddForceBasedOnLemmyVelocity components, but only while
 * a Lemmy is alive. Spawn and death messages switch isLemmySpawned on and off, and a spawn first
 * calls the static AddForceBasedOnLemmyVelocity.OnLemmySpawn. Each FixedUpdate refreshes shared
 * Lemmy data once through UpdateLemmyInfo, then calls BatchedFixedUpdate on every batched item
 * with the fixed timestep. Nothing is serialized.
 */
using UnityEngine;
using System;
using Random = UnityEngine.Random;
using ElvaRen.Framework;
using static ElvaRen.Messages.Tentacles2Touch.LemmyMessages;

namespace ElvaRen.Tentacles2Touch
{
	public class AddForceBasedOnLemmyVelocityBatcher : BatchUpdater<AddForceBasedOnLemmyVelocityBatcher, AddForceBasedOnLemmyVelocity>, IUnitySerializable
	{
		/// <summary>
		/// Gate for FixedUpdate: it is false until a spawn is seen, and LemmyDeath sets it back to
		/// false.
		/// </summary>
		bool isLemmySpawned;
		
		public AddForceBasedOnLemmyVelocityBatcher() { }
		
		void Start()
		{
			MessageSystem.Register<LemmySpawned>(LemmySpawned, gameObject);
			MessageSystem.Register<LemmyDeath>(LemmyDeath, gameObject);
			// If a Lemmy already exists when Start runs, its spawn message may have been sent
			// before registration. The handler is therefore called directly with a default
			// message, which it does not read.
			if (Lemmy.Instance != null)
				LemmySpawned(default(LemmySpawned));
		}
		
		void LemmySpawned(LemmySpawned message)
		{
			AddForceBasedOnLemmyVelocity.OnLemmySpawn();
			isLemmySpawned = true;
		}
		
		void LemmyDeath(LemmyDeath obj)
		{
			isLemmySpawned = false;
		}
				
		void FixedUpdate()
		{
			if (!isLemmySpawned)
				return;
				
			// Called once per step before the loop, so every batched item reads the same refreshed
			// Lemmy data.
			AddForceBasedOnLemmyVelocity.UpdateLemmyInfo();
			var deltaTime = Time.fixedDeltaTime;
			// The count is read once, so the loop covers the items that were batched when the step
			// began.
			count = batched.Count;
			for (i = 0; i < count ; i++)
			{
				batched[i].BatchedFixedUpdate(deltaTime);
			}
		}

        public override void Unity_Serialize()
        {
        }

        public override void Unity_Deserialize()
        {
        }

        public override void Unity_RemapPPtrs()
        {
        }

		protected internal AddForceBasedOnLemmyVelocityBatcher (UIntPtr dummy) : base(dummy) { }
	
		public static unsafe long FixedUpdateBridge(long instance, long* args)
		{
			((AddForceBasedOnLemmyVelocityBatcher)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).FixedUpdate();
			return -1;
		}

		/// <summary>
		/// The message handle sits in the first slot of args.
		/// </summary>
		public static unsafe long LemmyDeathBridge(long instance, long* args)
		{
			((AddForceBasedOnLemmyVelocityBatcher)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LemmyDeath((global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmyDeath)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*((long*)args)));
			return -1;
		}

		public static unsafe long LemmySpawnedBridge(long instance, long* args)
		{
			((AddForceBasedOnLemmyVelocityBatcher)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).LemmySpawned((global::ElvaRen.Messages.Tentacles2Touch.LemmyMessages.LemmySpawned)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(*((long*)args)));
			return -1;
		}

		public static unsafe long StartBridge(long instance, long* args)
		{
			((AddForceBasedOnLemmyVelocityBatcher)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Start();
			return -1;
		}

		public static unsafe long UnityDeserializeBridge(long instance, long* args)
		{
			((AddForceBasedOnLemmyVelocityBatcher)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
			return -1;
		}

		public static unsafe long UnityRemapPPtrsBridge(long instance, long* args)
		{
			((AddForceBasedOnLemmyVelocityBatcher)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
			return -1;
		}

		public static unsafe long UnitySerializeBridge(long instance, long* args)
		{
			((AddForceBasedOnLemmyVelocityBatcher)(object)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
			return -1;
		}
	}
}
