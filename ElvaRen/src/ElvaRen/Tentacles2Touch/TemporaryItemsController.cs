using UnityEngine;
using UnityEngine.Serialization;
using System.Collections.Generic;

namespace ElvaRen.Tentacles2Touch
{
	/// <summary>
	/// Manages listing of current temporary items etc.
	/// </summary>
	public class TemporaryItemsController : MonoBehaviour, IUnitySerializable {
		
		/// <summary>
		/// The table the <see cref="EntryGrid"/> belongs to.
		/// </summary>
		public UITable ParentTable;
		/// <summary>
		/// The initial entry to be used/cloned for items.
		/// </summary>
		public GameObject InitialEntry;
		/// <summary>
		/// The grid the entries are aligned in.
		/// </summary>
		public UIGrid EntryGrid;
		
		/// <summary>
		/// The background that's resized depending on the number of entries (height only).
		/// </summary>
		public UISprite SpriteToResize;
		
		
		/// <summary>
		/// The initial height for the background to be resized.
		/// </summary>
		private float initialGridSize = 50f;
		
		/// <summary>
		/// The list of cloned entries current in use.
		/// </summary>
		private List<GameObject> entries = new List<GameObject>();
		
		
		
		// --------------------------------------------------	
		// MONO EVENTS
		// --------------------------------------------------
		/// <summary>
		/// <see cref="MonoBehaviour.Start"/> 
		/// </summary>
		void Start() 
		{
			// the height of the background when no entries are present
			initialGridSize = 50f;
			
		}
		
		/// <summary>
		/// <see cref="MonoBehaviour.OnEnable"/>
		/// Populates the list.
		/// </summary>
		void OnEnable() 
		{
			// At most one entry is listed, since only one temporary item is held at a time.
			int entryCount = (ItemEffectManager.Instance.TemporaryItem == null)? 0 : 1;
			
			for (int i = 0; entryCount > i; i++) 
			{
				ItemTypeTemporary itemType = ItemEffectManager.Instance.TemporaryItem;
				
				GameObject cloned = null;
				
				// Entries are cloned only when the list is shorter than needed and are reused on
				// later enables.
				if (entries.Count == i) 
				{
					cloned = Instantiate(InitialEntry) as GameObject;
					entries.Add(cloned);
					
					// Parenting to the grid is done before copying the local transform so the
					// values are taken relative to the grid.
					cloned.transform.parent = EntryGrid.transform;
					cloned.transform.localPosition = InitialEntry.transform.localPosition;
					cloned.transform.localScale = InitialEntry.transform.localScale;
					cloned.transform.localRotation = InitialEntry.transform.localRotation;
					
				} 
				else 
				{
					cloned = entries[i];
				}
				
				
				// The entry's PlayMaker FSM reads the item from its "ItemType" variable.
				cloned.GetComponent<PlayMakerFSM>().FsmVariables.FindFsmObject("ItemType").Value = itemType;
				cloned.gameObject.SetActive(true);
			}
			
			// the height depends on the number of entries
			Vector3 localScale = SpriteToResize.transform.localScale;
			// With no item the height is 50; with one it is 50 plus one grid cell height.
			localScale.y = initialGridSize + (entryCount * EntryGrid.cellHeight);
			SpriteToResize.transform.localScale = localScale;
			
			// repose to align the new changes
			EntryGrid.Reposition();
			ParentTable.Reposition();
			
		}
		
		/// <summary>
		/// <see cref="MonoBehaviour.OnDisable"/>
		/// Hide entries.
		/// </summary>
		void OnDisable() 
		{
			// Entries are hidden, not destroyed, so OnEnable can reuse them.
			for (int i = 0; entries.Count > i; i++) 
			{
				entries[i].gameObject.SetActive(false);
			}
		}

		
		
		// --------------------------------------------------	
		// SERIALIZATION
		// --------------------------------------------------

		/// <summary>
		/// <see cref="IUnitySerializable.Unity_Serialize"/> 
		/// </summary>
		public override void Unity_Serialize() 
		{
			// Same order as in Unity_Deserialize; a change in one must be made in the other.
			SerializedStateWriter.Instance.WriteUnityEngineObject(ParentTable);
			SerializedStateWriter.Instance.WriteUnityEngineObject(InitialEntry);
			SerializedStateWriter.Instance.WriteUnityEngineObject(EntryGrid);
			SerializedStateWriter.Instance.WriteUnityEngineObject(SpriteToResize);
		}

		/// <summary>
		/// <see cref="IUnitySerializable.Unity_Deserialize"/> 
		/// </summary>
		public override void Unity_Deserialize() 
		{
			ParentTable = SerializedStateReader.Instance.ReadUnityEngineObject() as UITable;
			InitialEntry = SerializedStateReader.Instance.ReadUnityEngineObject() as GameObject;
			EntryGrid = SerializedStateReader.Instance.ReadUnityEngineObject() as UIGrid;
			SpriteToResize = SerializedStateReader.Instance.ReadUnityEngineObject() as UISprite;
		}

		/// <summary>
		/// <see cref="IUnitySerializable.Unity_RemapPPtrs"/> 
		/// </summary>
		public override void Unity_RemapPPtrs() 
		{
			if (ParentTable != null)
			{
				ParentTable = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(ParentTable) as UITable;
			}
			if (InitialEntry != null)
			{
				InitialEntry = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(InitialEntry) as GameObject;
			}
			if (EntryGrid != null)
			{
				EntryGrid = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(EntryGrid) as UIGrid;
			}
			if (SpriteToResize != null)
			{
				SpriteToResize = PPtrRemapper.Instance.GetNewInstanceToReplaceOldInstance(SpriteToResize) as UISprite;
			}
		}

	}
	
}
