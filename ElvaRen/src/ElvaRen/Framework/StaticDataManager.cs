/*
 * Singleton, created from the Core/RSC_StaticDataManager resource, that maps reference IDs to the
 * ReferencedObject assets listed in its serialized array, filling the map on Awake so GetObject
 * can resolve them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ElvaRen.Framework
{
	public class StaticDataManager : MonoRSCSingleton<StaticDataManager, StaticDataManager.Creator>
	{
		public struct Creator : SingletonCreator
		{
			public string ResourcePath
			{
				get
				{
					return "Core/RSC_StaticDataManager";
				}
			}
		}

		private readonly Dictionary<long, ReferencedObject> refereces = new Dictionary<long, ReferencedObject>();

		[SerializeField] protected string[] staticDataPaths = new string[0];
		[SerializeField] protected ReferencedObject[] staticReferences = new ReferencedObject[0];

		protected override void Awake()
		{
			base.Awake();

			OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(this.gameObject);

			for (int i = 0; i < staticReferences.Length; i++)
			{
				Register(staticReferences[i]);
			}
		}

		private void Register(ReferencedObject referencedObject)
		{
			// ID 0 marks an unset reference and is logged and skipped; a repeated ID makes
			// Dictionary.Add throw.
			if (referencedObject.ReferenceID == 0)
			{
				Debug.LogError("ReferencedObject had no reference ", referencedObject);
				return;
			}
			this.refereces.Add(referencedObject.ReferenceID, referencedObject);
		}

		public T GetObject<T>(long id) where T : ReferencedObject
		{
			ReferencedObject referencedObject;
			if (!refereces.TryGetValue(id, out referencedObject))
			{
				return null;
			}
			// Returns null both for an unknown ID and for an object that is not a T.
			return referencedObject as T;
		}
	}
}
