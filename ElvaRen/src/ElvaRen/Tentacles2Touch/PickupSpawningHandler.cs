/*
 * Spawns score pickups from two prefabs held by a singleton and sets the lifetime of the popping
 * kind. Awake moves the singleton into the permanent framework folder and caches the popping
 * prefab's own expirationTime as the fallback lifetime. The static spawn methods go through
 * Instance, take pooled copies from PoolManager.generalPool, and for popping pickups overwrite
 * expirationTime on the spawned copy. The Creator struct gives the resource path the singleton
 * base uses, and the serialize, deserialize and remap methods keep the two prefab references in a
 * fixed order.
 */
using System;
using ElvaRen.Framework;
using UnityEngine;

namespace ElvaRen.Tentacles2Touch
{
	public class PickupSpawningHandler : MonoRSCSingleton<PickupSpawningHandler, PickupSpawningHandler.Creator>
	{
        [SerializeField]
		protected BasePickup flyToLemmyPickup;
        [SerializeField]
		protected PoppingPickup popInSectionPickup;

		/// <summary>
		/// Copy of the prefab's expirationTime taken in Awake, used when a caller gives no positive
		/// lifetime.
		/// </summary>
		private float defaultExpirationTime;
		
		protected override void Awake()
		{
			base.Awake();
			OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(base.gameObject);
			// Reading the prefab here needs popInSectionPickup assigned before Awake runs;
			// otherwise this line throws.
			this.defaultExpirationTime = this.popInSectionPickup.expirationTime;
		}
		
		public static void SpawnFlyToLemmyScorePickup(Vector3 position, Quaternion rotation)
		{
			PoolManager.generalPool.Spawn(MonoRSCSingleton<PickupSpawningHandler, PickupSpawningHandler.Creator>.Instance.flyToLemmyPickup.transform, position, rotation);
		}
		
		public static void SpawnPopInSectionScorePickup(Vector3 position, Quaternion rotation, float expirationTime)
		{
			Transform transform = PoolManager.generalPool.Spawn(MonoRSCSingleton<PickupSpawningHandler, PickupSpawningHandler.Creator>.Instance.popInSectionPickup.transform, position, rotation);
			// Any expirationTime that is not above zero, including 0 and -1, is replaced by the
			// cached default. Example: a call with 3 gives 3, a call with -1 gives the prefab's
			// value, such as 5.
			transform.GetComponent<PoppingPickup>().expirationTime = ((expirationTime > 0f) ? expirationTime : MonoRSCSingleton<PickupSpawningHandler, PickupSpawningHandler.Creator>.Instance.defaultExpirationTime);
		}

		#region Unity_Methods
		public override void Unity_Serialize()
		{
	 		// Write order is flyToLemmyPickup then popInSectionPickup; Unity_Deserialize reads
	 		// them back in that same order.
	 		UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.flyToLemmyPickup);
 			UnityEngine.Serialization.SerializedStateWriter.Instance.WriteUnityEngineObject(this.popInSectionPickup);
		}

		public override void Unity_Deserialize()
		{
 			this.flyToLemmyPickup = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as BasePickup;
 			this.popInSectionPickup = UnityEngine.Serialization.SerializedStateReader.Instance.ReadUnityEngineObject() as ElvaRen.Tentacles2Touch.PoppingPickup;
		}

		public override void Unity_RemapPPtrs()
		{
			// Each reference is remapped only when set, so an unassigned prefab stays null.
			if (this.flyToLemmyPickup != null)
			{
				this.flyToLemmyPickup = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.flyToLemmyPickup) as BasePickup;
			}
			if (this.popInSectionPickup != null)
			{
				this.popInSectionPickup = UnityEngine.Serialization.PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(this.popInSectionPickup) as ElvaRen.Tentacles2Touch.PoppingPickup;
			}
		}
		#endregion
		
		#region RSC_Constructors
		public PickupSpawningHandler() { }
		protected internal PickupSpawningHandler(UIntPtr dummy) : base(dummy) { }
		public static unsafe long InvokeAwake(long instance, long* args)
		{
			PickupSpawningHandler @this = (PickupSpawningHandler) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Awake();
			return -1;
		}

		public static unsafe long InvokeSpawnFlyToLemmyScorePickup(long instance, long* args)
		{
			// Argument slots: a handle to the Vector3 at offset 0 and a handle to the Quaternion
			// at offset 8.
			PickupSpawningHandler.SpawnFlyToLemmyScorePickup((UnityEngine.Vector3) WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (UnityEngine.Quaternion) WinRTBridge.GCHandledObjects.GCHandleToObject(*((long*) ((byte*) args + 8))));
			return -1;
		}

		public static unsafe long InvokeSpawnPopInSectionScorePickup(long instance, long* args)
		{
			// As the fly-to-Lemmy bridge, plus the expiration time stored as a raw float at offset
			// 16 instead of a handle.
			PickupSpawningHandler.SpawnPopInSectionScorePickup((UnityEngine.Vector3) WinRTBridge.GCHandledObjects.GCHandleToObject(*args), (UnityEngine.Quaternion) WinRTBridge.GCHandledObjects.GCHandleToObject(*((long*) ((byte*) args + 8))), *((float*) ((byte*) args + 16)));
			return -1;
		}

		public static unsafe long InvokeUnityDeserialize(long instance, long* args)
		{
			PickupSpawningHandler @this = (PickupSpawningHandler) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_Deserialize();
			return -1;
		}

		public static unsafe long InvokeUnityRemapPPtrs(long instance, long* args)
		{
			PickupSpawningHandler @this = (PickupSpawningHandler) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_RemapPPtrs();
			return -1;
		}

		public static unsafe long InvokeUnitySerialize(long instance, long* args)
		{
			PickupSpawningHandler @this = (PickupSpawningHandler) WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			@this.Unity_Serialize();
			return -1;
		}
		#endregion
		
		#region RSC_Structs
		/// <summary>
		/// Gives the singleton base its resource path through an explicit interface implementation.
		/// </summary>
		public struct Creator : SingletonCreator
		{
			string SingletonCreator.ResourcePath
			{
				get
				{
					return "Gameplay/RSC_PickupSpawningHandler";
				}
			}
		}
		#endregion
	}
}
