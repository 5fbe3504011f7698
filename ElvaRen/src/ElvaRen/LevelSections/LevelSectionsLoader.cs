/*
 * Loads level sections additively by scene name, tracks the sections currently in the scene, shows
 * or hides them, and destroys them on request. A load request is queued under its section ID, and
 * the section reports back through OnLevelSectionStart, which fires and clears the queued
 * callbacks. Waits for a whole group go through a CollectionOfSectionsLoader or
 * CollectionOfSectionsDestroyer, which count down as the per-section callbacks arrive. Requests
 * and reports are matched by comparing the section ID with the section GameObject's name, so the
 * two must be equal. Sections that start without a pending request are recorded as originals, and
 * those IDs are kept through Unity_Serialize/Unity_Deserialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;

namespace ElvaRen.LevelSections {
	public class LevelSectionsLoader : MonoSingleton<LevelSectionsLoader>,IUnitySerializable {
		public delegate void SectionLoadedCallback(LevelSection loadedSection);
		
		/// <summary>
		/// IDs of sections that started without being requested; UnloadCollectionOfSections never
		/// destroys these.
		/// </summary>
		public List<string> originalSectionsInScene = new List<string>();
		
		/// <summary>
		/// Keyed by the section GameObject's name; filled in OnLevelSectionStart and emptied in
		/// OnLevelSectionDestroy.
		/// </summary>
		private readonly Dictionary<string, LevelSection> sectionsInScene = new Dictionary<string, LevelSection>();
		/// <summary>
		/// Pending per-ID load waiters; an entry exists from the first request until the section
		/// reports in, so its presence means a load is in flight.
		/// </summary>
		private readonly Dictionary<string, List<SectionLoadedCallback>> sectionLoadedCallbacks = new Dictionary<string, List<SectionLoadedCallback>>();
		/// <summary>
		/// At most one collection loader per ID: the first collection to claim an ID receives that
		/// section.
		/// </summary>
		private readonly Dictionary<string, CollectionOfSectionsLoader> sectionsLoadedCallbacks = new Dictionary<string, CollectionOfSectionsLoader>();
		private readonly Dictionary<string, CollectionOfSectionsDestroyer> sectionsDestroyedCallbacks = new Dictionary<string, CollectionOfSectionsDestroyer>();
		

		protected override void Awake() {
			base.Awake();
			OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(gameObject);
		}
		
		protected override void OnDestroy() {
			base.OnDestroy();
		}
		
		/// <summary>
		/// True while any requested section has not yet reported through OnLevelSectionStart.
		/// </summary>
		public bool isLoading {
			get { return sectionLoadedCallbacks.Count > 0; }
		}
		
		public List<string> GetSectionIDsInScene(List<string> ignoreIDsList) {
			List<string> list = new List<string>();
			foreach (KeyValuePair<string, LevelSection> section in sectionsInScene) {
				if(!ignoreIDsList.Contains(section.Key)) {
					list.Add(section.Key);
				}
			}
			return list;
		}
		
		/// <summary>
		/// Sections in the list are activated and moved to the hierarchy root; every other tracked
		/// section is hidden and moved into the loaded-sections folder.
		/// </summary>
		public void SetActiveSectionsInScene(List<LevelSection> activeSections) {
			foreach (KeyValuePair<string, LevelSection> section in sectionsInScene) {
				if(activeSections.Contains(section.Value)) {
					section.Value.gameObject.SetActive(true);
					section.Value.transform.parent = null;
				}else{
					section.Value.gameObject.SetActive(false);
					OrganizeSceneHierachy.MoveToLoadedSections(section.Value.gameObject);
				}
			}
		}
		
		public void LoadSectionIntoSceneAsync(LevelSectionDatabaseEntry section, SectionLoadedCallback callback) {
			LoadSectionIntoSceneAsync(section.sectionID, callback);
		}
		
		/// <summary>
		/// If the section is already tracked, the callback runs synchronously. If a load is already
		/// pending, the callback joins its waiters, so one section is loaded only once however many
		/// callers ask. A null callback is stored but skipped when the waiters are invoked.
		/// </summary>
		public void LoadSectionIntoSceneAsync(string sectionID, SectionLoadedCallback callback) {
			if(sectionsInScene.ContainsKey(sectionID)) {
				if(callback != null) {
					callback(sectionsInScene[sectionID]);
				}
				return;
			}
			if(sectionLoadedCallbacks.ContainsKey(sectionID)) {
				sectionLoadedCallbacks[sectionID].Add(callback);
			}else{
				sectionLoadedCallbacks.Add(sectionID,new List<SectionLoadedCallback>() { callback });
				// The section ID is used directly as the scene name to load.
				Application.LoadLevelAdditiveAsync(sectionID);
			}
		}
		
		public void LoadSectionIntoScene(LevelSectionDatabaseEntry section, SectionLoadedCallback callback) {
			LoadSectionIntoScene(section.sectionID, callback);
		}
		
		/// <summary>
		/// Same bookkeeping as the async overload, but it starts a non-async additive load.
		/// </summary>
		public void LoadSectionIntoScene(string sectionID, SectionLoadedCallback callback) {
			if(sectionsInScene.ContainsKey(sectionID)) {
				if(callback != null) {
					callback(sectionsInScene[sectionID]);
				}
				return;
			}
			if(sectionLoadedCallbacks.ContainsKey(sectionID)) {
				sectionLoadedCallbacks[sectionID].Add(callback);
			}else{
				sectionLoadedCallbacks.Add(sectionID,new List<SectionLoadedCallback>() { callback });
				Application.LoadLevelAdditive(sectionID);
			}
		}
		
		public void LoadCollectionOfSectionsIntoSceneAsync(List<LevelSectionDatabaseEntry> sections,CollectionOfSectionsLoader.SectionsLoadedCallback callback) {
			List<string> ids = new List<string>();
			for(int i = 0;i < sections.Count; i++) {
				ids.Add(sections[i].sectionID);
			}
			LoadCollectionOfSectionsIntoSceneAsync(ids,callback);
		}
		
		/// <summary>
		/// An empty list answers at once with an empty result. Otherwise the loader is registered
		/// before any load starts, because IDs already in the scene call back during the second
		/// loop.
		/// </summary>
		public void LoadCollectionOfSectionsIntoSceneAsync(List<string> sectionsIDs,CollectionOfSectionsLoader.SectionsLoadedCallback callback) {
			if(sectionsIDs.Count == 0) {
				if(callback != null) {
					callback(new List<LevelSection>());
				}
				return;
			}
			CollectionOfSectionsLoader loader = new CollectionOfSectionsLoader(sectionsIDs,callback);
			for(int i = 0;i < sectionsIDs.Count; i++) {
				if(!sectionsLoadedCallbacks.ContainsKey(sectionsIDs[i])) {
					sectionsLoadedCallbacks.Add(sectionsIDs[i],loader);
				}
			}
			for(int i = 0;i < sectionsIDs.Count; i++) {
				LoadSectionIntoSceneAsync(sectionsIDs[i],SectionInCollectionLoaded);
			}			
		}
		
		public void LoadCollectionOfSectionsIntoScene(List<string> sectionsIDs,CollectionOfSectionsLoader.SectionsLoadedCallback callback) {
			if(sectionsIDs.Count == 0) {
				if(callback != null) {
					callback(new List<LevelSection>());
				}
				return;
			}
			CollectionOfSectionsLoader loader = new CollectionOfSectionsLoader(sectionsIDs,callback);
			for(int i = 0;i < sectionsIDs.Count; i++) {
				if(!sectionsLoadedCallbacks.ContainsKey(sectionsIDs[i])) {
					sectionsLoadedCallbacks.Add(sectionsIDs[i],loader);
				}
			}
			for(int i = 0;i < sectionsIDs.Count; i++) {
				LoadSectionIntoScene(sectionsIDs[i],SectionInCollectionLoaded);
			}
		}
		
		/// <summary>
		/// Routes one loaded section to the collection that claimed its ID, then frees the ID so a
		/// later collection can claim it.
		/// </summary>
		void SectionInCollectionLoaded(LevelSection section) {
			if(!sectionsLoadedCallbacks.ContainsKey(section.name)) {
				return;
			}
			sectionsLoadedCallbacks[section.name].SectionLoaded(section);
			sectionsLoadedCallbacks.Remove(section.name);
		}
		
		/// <summary>
		/// The callback runs once every section that is actually destroyed has reported through
		/// OnLevelSectionDestroy. Because Unity destroys objects at the end of the frame, that
		/// happens after this method returns.
		/// </summary>
		public void UnloadCollectionOfSections(List<string> sectionsIDs, System.Action callback) {
			if(sectionsIDs.Count == 0) {
				if(callback != null) {
					callback();
				}
				return;
			}
			List<string> idsToDestroy = new List<string>();
			for(int i = 0;i < sectionsIDs.Count; i++) {
				// Example: ["x","x","orig","gone"], where "orig" is an original and "gone" is not
				// tracked, gives idsToDestroy ["x"].
				if(!originalSectionsInScene.Contains(sectionsIDs[i]) && sectionsInScene.ContainsKey(sectionsIDs[i]) && !idsToDestroy.Contains(sectionsIDs[i])) {
					idsToDestroy.Add(sectionsIDs[i]);
				}
			}
			CollectionOfSectionsDestroyer destroyer = new CollectionOfSectionsDestroyer(idsToDestroy,callback);
			
			int countOfLoadsTriggered = 0;
			for(int i = 0;i < sectionsIDs.Count; i++) {
				if(!idsToDestroy.Contains(sectionsIDs[i])) {
					continue;
				}
				if(!sectionsDestroyedCallbacks.ContainsKey(sectionsIDs[i])) {
					sectionsDestroyedCallbacks.Add(sectionsIDs[i],destroyer);
				}
			}
			// Original sections and sections not in the scene are skipped, so if every requested
			// ID is one of these nothing gets destroyed and the callback has to be fired here instead.
			for(int i = 0;i < sectionsIDs.Count; i++) {
				if(!idsToDestroy.Contains(sectionsIDs[i])) {
					continue;
				}else{
					// Counts each entry in sectionsIDs that is in idsToDestroy, including repeated
					// ones, so the count is nonzero exactly when idsToDestroy is not empty.
					countOfLoadsTriggered++;
				}
				UnloadSection(sectionsIDs[i]);
			}
			if(countOfLoadsTriggered == 0) {
				if(callback != null) {
					callback();
				}
				return;
			}
		}
		
		public void DeactivateAllSectionsExcept(List<string> except) {
			foreach (KeyValuePair<string, LevelSection> section in sectionsInScene) {
				if(!except.Contains(section.Key)) {
					section.Value.gameObject.SetActive(false);
					OrganizeSceneHierachy.MoveToLoadedSections(section.Value.gameObject);
				}
			}
		}
		
		/// <summary>
		/// Only starts the destruction. The section leaves sectionsInScene when it reports back
		/// through OnLevelSectionDestroy.
		/// </summary>
		public void UnloadSection(string sectionID) {
			if (sectionsInScene.ContainsKey(sectionID)) {
				Destroy(sectionsInScene[sectionID].gameObject);
				//delete it
			}
			//else do nothing, section isnt in the scene.
		}
		
		/// <summary>
		/// Removes the section from tracking first, then advances any group destroyer waiting on it
		/// and frees that ID.
		/// </summary>
		internal void OnLevelSectionDestroy(LevelSection section) {
			sectionsInScene.Remove(section.name); //if its in here, remove it
			
			if(sectionsDestroyedCallbacks.ContainsKey(section.name)) {
				sectionsDestroyedCallbacks[section.name].SectionDestroyed(section.databaseReference.sectionID);
				sectionsDestroyedCallbacks.Remove(section.name);
			}
		}

		//called by the level sections when they are loaded by the loader.
		internal void OnLevelSectionStart(LevelSection section) {
			if(!sectionsInScene.ContainsKey(section.name)) {
				sectionsInScene.Add(section.name,section);
			}
			
			//deactivate the section, since it's being loaded through a callback function anyway.
			section.gameObject.SetActive(false);
			OrganizeSceneHierachy.MoveToLoadedSections(section.gameObject);
			
			if(sectionLoadedCallbacks.ContainsKey(section.name)) {
				// Runs all queued waiters in request order, then drops the entry so isLoading can
				// become false.
				for(int i = 0; i < sectionLoadedCallbacks[section.name].Count; i++) {
					if(sectionLoadedCallbacks[section.name][i] != null) {
						sectionLoadedCallbacks[section.name][i].Invoke(section);
					}
				}
				//remove the section from loaded list.
				sectionLoadedCallbacks.Remove(section.name);
			}else{
				// A section with no pending request was already part of the scene, so it is
				// recorded as an original.
				Debug.Log("originalSectionsInScene added "+section.databaseReference.sectionID,section);
				originalSectionsInScene.Add(section.databaseReference.sectionID);
			}
		}
		
		/// <summary>
		/// Writes the count, then each ID in order. A null list is written as a count of zero, so
		/// Unity_Deserialize still reads a valid stream.
		/// </summary>
		public override void Unity_Serialize() {
			if(originalSectionsInScene == null) {
				SerializedStateWriter.Instance.WriteInt32(0);
				return;
			}
			SerializedStateWriter.Instance.WriteInt32(this.originalSectionsInScene.Count);
			for(int i = 0; i < originalSectionsInScene.Count; i++) {
				SerializedStateWriter.Instance.WriteString(originalSectionsInScene[i]);
			}
		}
		
		/// <summary>
		/// Reads back in the same order as Unity_Serialize and replaces the whole list.
		/// </summary>
		public override void Unity_Deserialize() {
			int size = SerializedStateReader.Instance.ReadInt32();
			originalSectionsInScene = new List<string>(size);
			for(int i = 0; i < size; i++) {
				originalSectionsInScene.Add(SerializedStateReader.Instance.ReadString());
			}
		}
		
		public override void Unity_RemapPPtrs() {
		}
	}
	
	/// <summary>
	/// Collects the sections of one group request and fires its callback once, with the sections
	/// ordered to match the requested IDs.
	/// </summary>
	public class CollectionOfSectionsLoader {
		public delegate void SectionsLoadedCallback(List<LevelSection> loadedSections);
		
		private List<string> sectionIDsLeft;
		private List<string> sectionIDs;
		/// <summary>
		/// One slot per requested ID, in request order, filled as each section arrives.
		/// </summary>
		private LevelSection[] sectionsLoaded;
		private SectionsLoadedCallback callback;
		
		public CollectionOfSectionsLoader(List<string> sectionIDs,SectionsLoadedCallback callback) {
			this.sectionIDsLeft = new List<string>(sectionIDs);
			this.sectionIDs = new List<string>(sectionIDs);
			
			this.sectionsLoaded = new LevelSection[sectionIDs.Count];
			
			this.callback = callback;
		}
		
		/// <summary>
		/// Example: with IDs ["a","b"], "b" arriving first fills slot 1 and leaves ["a"]. When "a"
		/// then fills slot 0, the list is empty and the callback receives [a,b]. Nulling the
		/// callback keeps it from firing a second time.
		/// </summary>
		public void SectionLoaded(LevelSection section) {
			for(int i = 0; i < sectionIDs.Count; i++) {
				if(section.databaseReference.sectionID == sectionIDs[i]) {
					sectionsLoaded[i] = section;
					sectionIDsLeft.Remove(section.databaseReference.sectionID);
					
					if(sectionIDsLeft.Count == 0 && callback != null) {
						callback(new List<LevelSection>(sectionsLoaded));
						callback = null;
					}
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Counts down the IDs of a group unload and fires its callback once the last one is destroyed.
	/// </summary>
	public class CollectionOfSectionsDestroyer {
		private List<string> sectionIDsLeft;
		private Action callback;
		
		public CollectionOfSectionsDestroyer(List<string> sectionIDs, System.Action callback) {
			this.sectionIDsLeft = new List<string>(sectionIDs);
			this.callback = callback;
		}
		
		/// <summary>
		/// IDs that are not in the remaining list are ignored. Once the callback has run it is
		/// cleared, so it fires only once.
		/// </summary>
		public void SectionDestroyed(string sectionID) {
			for(int i = 0; i < sectionIDsLeft.Count; i++) {
				if(sectionID == sectionIDsLeft[i]) {
					sectionIDsLeft.Remove(sectionID);
					
					if(sectionIDsLeft.Count == 0 && callback != null) {
						callback();
						callback = null;
					}
					break;
				}
			}
		}
	}
}
