/*
 * Keeps a FIFO queue of deactivated instances for each template, keyed by the template's
 * GetInstanceID, and Clone takes from that queue before it makes a new copy. A reused instance is
 * reparented, positioned, reactivated and sent Awake and Start messages. A new copy is wrapped in
 * a GameObjectPoolReference that carries the template ID, and the instance-to-reference map
 * records it. Destroy finds that reference, sends OnDestroy messages, deactivates the object,
 * parks it under the pool's transform and queues it for reuse.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Lift
{
	public class GameObjectPool : ManualSingleton<GameObjectPool>
	{
		protected internal GameObjectPool(System.UIntPtr dummy) : base(dummy)
		{
		}

		/// <summary>
		/// Clone adds an entry the first time it sees a template, and entries are never removed.
		/// </summary>
		private Dictionary<int, ObjectPoolEntry>			ObjectPool = new Dictionary<int,ObjectPoolEntry>();
		/// <summary>
		/// Entries stay while an instance sits in the pool, so Destroy(GameObject) also works on
		/// reused instances; only DestroyObject removes them.
		/// </summary>
		private Dictionary<GameObject, GameObjectPoolReference> ObjectInstanceToPoolReference = new Dictionary<GameObject,GameObjectPoolReference>();

		public GameObjectPool(){}

		private class ObjectPoolEntry
		{
			public int TemplateID;
			public Queue<GameObjectPoolReference> Instances = new Queue<GameObjectPoolReference>();
			
			public ObjectPoolEntry(int id)
			{
				TemplateID = id;
			}

			/// <summary>
			/// An empty queue returns null, which tells Clone to make a new copy; a dequeued
			/// reference is marked out of the pool, so its Get returns the object again.
			/// </summary>
			public GameObjectPoolReference Allocate()
			{
				if (Instances.Count > 0)
				{
					GameObjectPoolReference gameObject = Instances.Dequeue();
					gameObject.InternalSetInPool(false);
					return gameObject;
				}
				return null;
			}

			public bool CanDeallocate()
			{
				return true;
			}
			
			/// <summary>
			/// Marks the reference as pooled, so its Get returns null until the next Allocate.
			/// </summary>
			public void Deallocate(GameObjectPoolReference goRef)
			{
				goRef.InternalSetInPool(true);
				Instances.Enqueue(goRef);
			}
		}

		/////////////////////
		/// PUBLIC
		/////////////////////
		public GameObjectPoolReference Clone(GameObject go, Vector3 pos, GameObject parent, bool posIsLocal = false, bool rotIsLocal = false, bool scaleIsLocal = false)
		{
			// parent must be non-null, because parent.transform is read directly; the rotation
			// defaults to the template's world rotation.
			return Clone(go, pos, go.transform.rotation, parent.transform, posIsLocal, rotIsLocal, scaleIsLocal);
		}
		public GameObjectPoolReference Clone(GameObject go, GameObject parent, bool posIsLocal = false, bool rotIsLocal = false, bool scaleIsLocal = false)
		{
			return Clone(go, go.transform.position, go.transform.rotation, parent.transform, posIsLocal, rotIsLocal, scaleIsLocal);
		}
		public GameObjectPoolReference Clone(GameObject go, Vector3 pos, Transform parent = null, bool posIsLocal = false, bool rotIsLocal = false, bool scaleIsLocal = false)
		{
			return Clone(go, pos, go.transform.rotation, parent, posIsLocal, rotIsLocal, scaleIsLocal);
		}
		public GameObjectPoolReference Clone(GameObject go, Transform parent = null, bool posIsLocal = false, bool rotIsLocal = false, bool scaleIsLocal = false)
		{
			return Clone(go, go.transform.position, go.transform.rotation, parent, posIsLocal, rotIsLocal, scaleIsLocal);
		}
		/// <summary>
		/// Worked path: the first Clone of template T finds an empty queue and creates a copy;
		/// after Destroy returns that copy, the next Clone of T dequeues the same object.
		/// </summary>
		public GameObjectPoolReference Clone(GameObject toClone, Vector3 pos, Quaternion rotation, Transform parent = null, bool posIsLocal = false, bool rotIsLocal = false, bool scaleIsLocal = false)
		{
			ObjectPoolEntry poolEntry;

			int instID = toClone.GetInstanceID();
	
			if(!ObjectPool.TryGetValue(instID,out poolEntry))
			{
				poolEntry = new ObjectPoolEntry(instID);
				ObjectPool.Add(instID, poolEntry);
			}

			GameObjectPoolReference poolGORef = poolEntry.Allocate();
			if (poolGORef != null)
			{
				GameObject poolGO = poolGORef.InternalGet();
				
				Vector3 localScale = toClone.transform.localScale;
				
				// The object is reparented before position and rotation are set, so the
				// local-or-world choice below applies to the new parent.
				if (parent != null)
					poolGO.transform.parent = parent.transform;
				else
					poolGO.transform.parent = null;
				
				if(posIsLocal)
					poolGO.transform.localPosition = pos;
				else
					poolGO.transform.position = pos;
			
				if(rotIsLocal)
					poolGO.transform.localRotation = rotation;
				else
					poolGO.transform.rotation = rotation;
				
				// The template's local scale is copied only when scaleIsLocal is true; otherwise
				// the pooled object keeps its previous scale.
				if(scaleIsLocal)
					poolGO.transform.localScale = localScale;
				
				// Pooled objects are not freshly instantiated, so Awake and Start are replayed
				// here.
				InitObjectFromPool(poolGO);
			}
			else //Not enough instances in pool or pool entry might not exist. We spawn a new instance 
			{
				// The template's instance ID goes on the reference, so a later Destroy can find
				// this pool entry.
				poolGORef = new GameObjectPoolReference(toClone.Clone(pos, rotation, parent, posIsLocal, rotIsLocal, scaleIsLocal), instID);

				//We mark the instance with a reference to the parent such that we can return the object to it later
				ObjectInstanceToPoolReference.Add(poolGORef.InternalGet(), poolGORef);
			}

			return poolGORef;
		}

		public void Destroy(GameObject toDestroy)
		{
			// The dictionary indexer throws KeyNotFoundException for an object that Clone did not
			// create.
			GameObjectPoolReference poolGORef = ObjectInstanceToPoolReference[toDestroy];
			Destroy(poolGORef);
		}

		public void Destroy(GameObjectPoolReference toDestroyRef)
		{
			if(!ReturnObjectToPool(toDestroyRef))
				DestroyObject(toDestroyRef);
		}

		/////////////////////
		/// PRIVATE
		/////////////////////
		private void InitObjectFromPool(GameObject go)
		{
			go.SetActive(true);
			foreach(var obj in go.GetChildrenInclusive())
			{
				// DontRequireReceiver skips objects that lack these methods and raises no error.
				obj.SendMessage("Awake", null,SendMessageOptions.DontRequireReceiver);
				obj.SendMessage("Start", null,SendMessageOptions.DontRequireReceiver);
			}
		}

		// true = returned object to pool. false = object should be destroyed by caller.
		private bool ReturnObjectToPool(GameObjectPoolReference goRef)
		{
			// The entry exists, because Clone adds it before it creates any reference with this
			// ID.
			int templateID = (int)goRef.TemplateID;
			
			//Get the pool this object belongs to
			ObjectPoolEntry poolForType = ObjectPool[templateID];
			
			//If we can handle more instances of this object, we just deactivate it
			if (poolForType.CanDeallocate())
			{
				//Prepare the object
				GameObject instance = goRef.InternalGet();
				foreach(var go in instance.GetChildrenInclusive())
				{
					// Mirrors InitObjectFromPool: each object gets an OnDestroy message before it
					// is deactivated.
					go.SendMessage("OnDestroy",	null, SendMessageOptions.DontRequireReceiver);
				}
			
				//Deactivate it
				instance.SetActive(false);
				// The object stays under this pool's own transform while inactive, and Clone
				// reparents it when it is handed out again.
				instance.transform.parent = transform;
				
				poolForType.Deallocate(goRef);
				return true;
			}
			return false;
		}
		
		private void DestroyObject(GameObjectPoolReference	goRef)
		{
			//Delete for real
			ObjectInstanceToPoolReference.Remove(goRef.InternalGet());
			// The map entry is removed first, so a later Destroy(GameObject) call for this object
			// throws.
			Object.Destroy(goRef.InternalGet());
		}
	}
}
