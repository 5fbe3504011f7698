/*
 * Unity ScriptableObject carrying a serialized integer objectID, exposed read-only as ReferenceID
 * and left out of JsonFx serialization.
 */
using UnityEngine;
using JsonFx.Json;

namespace ElvaRen.Framework
{
	public class ReferencedObject : ScriptableObject
	{
		public ReferencedObject()
		{
		}

		protected internal ReferencedObject(System.UIntPtr dummy) : base(dummy)
		{
		}

		[SerializeField] protected int objectID;

		[JsonIgnore]
		public int ReferenceID
		{
			get
			{
				return objectID;
			}
		}

		protected virtual void OnEnable()
		{
		}
	}
}
