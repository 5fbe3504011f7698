/*
 * Holds a tombstone record (id, owner id, level, position and orientation) and resolves its owner
 * lazily. Unity_Serialize and Unity_Deserialize write and read the fields in the same fixed order
 * through shared writer and reader singletons, so the two must change together. The static proxies
 * turn a GC handle back into the Tombstone and forward to the Person property or the serialization
 * methods.
 */
using System;
using ElvaRen.Framework;
using UnityEngine;
using UnityEngine.Serialization;
using Microsoft.Lift.Services;
using JsonFx.Json;

namespace ElvaRen.Tentacles2Touch
{
    [Serializable]
    public class Tombstone : IUnitySerializable
    {
		
		public string Id;
		
		public string PersonId;
		
		public string level;
		
		public UnityEngine.Vector3 position;
		
		
		public UnityEngine.Quaternion orientation;
		
		private Assets.Code.Framework.Social.Person _person;
		
		public Tombstone ()
		{
		}
		
		[JsonIgnore]
		public Assets.Code.Framework.Social.Person Person {
			get {
				if (_person == null) {
					// Falls back from lookup by id, to lookup by name, to the local user, and
					// caches the result, so later direct edits to PersonId are ignored until
					// Person is set again.
					_person = Assets.Code.Framework.Social.Person.GetPerson(PersonId)
						?? Assets.Code.Framework.Social.Person.GetPersonByName(PersonId)
						?? MonoSingleton<IdentityHandler>.Instance.Me;
				}
				return _person;
			}
			set {
				_person = value;
				if (_person != null) {
					// Keeps PersonId in step with the cached object; assigning null clears both,
					// so the next get reruns the lookup.
					PersonId = _person.Id;
				} else {
					PersonId = string.Empty;
				}
			}
		}
		
		public virtual void Unity_Serialize ()
		{
			SerializedStateWriter.Instance.WriteString(Id);
			SerializedStateWriter.Instance.WriteString(PersonId);
			SerializedStateWriter.Instance.WriteString(level);
			this.position.Unity_Serialize();
			// Aligning after the vector and again after the quaternion must match the two Align
			// calls in Unity_Deserialize, or later reads shift.
			SerializedStateWriter.Instance.Align();
			this.orientation.Unity_Serialize();
			SerializedStateWriter.Instance.Align();
		}
		
		public virtual void Unity_Deserialize ()
		{
			Id = SerializedStateReader.Instance.ReadString();
			PersonId = SerializedStateReader.Instance.ReadString();
			level = SerializedStateReader.Instance.ReadString();
			this.position.Unity_Deserialize();
			SerializedStateReader.Instance.Align();
			this.orientation.Unity_Deserialize();
			SerializedStateReader.Instance.Align();
		}
		
		public virtual void Unity_RemapPPtrs ()
		{
		}
		
		protected internal Tombstone (UIntPtr dummy)
		{
		}
		
		public static unsafe long ProxyGetPerson (long instance, long* args)
		{
			Tombstone tombstone = (Tombstone)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			return WinRTBridge.GCHandledObjects.ObjectToGCHandle(tombstone.Person);
		}
		
		public static unsafe long ProxySetPerson (long instance, long* args)
		{
			Tombstone tombstone = (Tombstone)WinRTBridge.GCHandledObjects.GCHandleToObject(instance);
			// args[0] holds the GC handle of the Person to assign.
			tombstone.Person = (Assets.Code.Framework.Social.Person)WinRTBridge.GCHandledObjects.GCHandleToObject(*args);
			return -1L;
		}
		
		public static unsafe long ProxyUnityDeserialize (long instance, long* args)
		{
			((Tombstone)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Deserialize();
			return -1L;
		}
		
		public static unsafe long ProxyUnityRemapPPtrs (long instance, long* args)
		{
			((Tombstone)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_RemapPPtrs();
			return -1L;
		}
		
		public static unsafe long ProxyUnitySerialize (long instance, long* args)
		{
			((Tombstone)WinRTBridge.GCHandledObjects.GCHandleToObject(instance)).Unity_Serialize();
			return -1L;
		}
		
    }
}
