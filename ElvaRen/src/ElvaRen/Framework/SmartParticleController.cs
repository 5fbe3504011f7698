/*
 * Spawns a pooled particle system at this object's position and rotation, either in Start or, once
 * OnSpawned has run, only through OnSpawned. Despawn and destroy stop the particle and pass it,
 * with the pool it came from, to ListenForEmitDespawn. Each LateUpdate, the batcher calls
 * BatchLateUpdate on every batched component.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace ElvaRen.Framework
{
	public class SmartParticleDisabledBatcher : BatchUpdater<SmartParticleDisabledBatcher, SmartParticleDisabler>, IUnitySerializable
	{
		public void LateUpdate()
		{
			// i and count are members rather than locals, and count is read once before the loop
			// starts.
			for (i = 0, count = batched.Count; i < count; ++i)
			{
				batched[i].BatchLateUpdate();
			}
		}
	}

	public class SmartParticleDisabler : BatchedBehavior<SmartParticleDisabledBatcher, SmartParticleDisabler>, IUnitySerializable
	{
		public ParticleSystem PrefabSpawned;
		private ParticleSystem instance;
		private PrefabPool prefabPool;
		public bool StickToTransform;
		private bool isFromPooledTransform;

		protected override void OnEnable()
		{
			base.OnEnable();
		}

		protected override void OnDisable()
		{
			base.OnDisable();
		}

		private void Start()
		{
			if (!isFromPooledTransform)
			{
				instance = PoolManager.generalPool.Spawn(PrefabSpawned, this.transform.position, this.transform.rotation, false, out prefabPool);
			}
		}

		private void OnSpawned()
		{
			instance = PoolManager.generalPool.Spawn(PrefabSpawned, this.transform.position, this.transform.rotation, false, out prefabPool);
			isFromPooledTransform = true;
		}

		private void OnDespawned()
		{
			if (instance != null)
			{
				PoolManager.generalPool.ListenForEmitDespawn(instance, prefabPool);
				instance.Stop();
				// Clearing the reference stops OnDestroy from stopping the same particle and
				// handing it over a second time.
				instance = null;
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			if (instance != null)
			{
				PoolManager.generalPool.ListenForEmitDespawn(instance, prefabPool);
				instance.Stop();
				instance = null;
			}
		}

		public void BatchLateUpdate()
		{
			// The particle follows this object only while StickToTransform is set; otherwise it
			// stays where it was spawned.
			if (StickToTransform && instance != null)
			{
				instance.transform.position = this.transform.position;
				instance.transform.rotation = this.transform.rotation;
			}
		}
	}
}
