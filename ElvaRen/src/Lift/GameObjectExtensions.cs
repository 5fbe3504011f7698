/*
 * Extension methods for Unity GameObjects that walk a transform hierarchy. GetChildren yields
 * descendants depth-first, and GetParents climbs transform.parent to the root. The ForEach, Find,
 * layer and parent-component helpers build on these lazy enumerations. The Clone overloads all
 * funnel into one method that instantiates and then optionally reparents. The only static fields
 * are the two destroy delegates, which are never reassigned.
 */
namespace Lift
{
	using UnityEngine;
	using System;
	using System.Linq;
	using System.Collections;
	using System.Collections.Generic;


	public static class GameObjectExtensions
	{
	    public delegate void GameObjectDelegate(GameObject go);
	    
	    
	    #region ForEach Child
	    /// <summary>
	    /// Shared lambda handed to List.ForEach by DestroyChildren; Object.Destroy only marks the
	    /// object, and Unity removes it at the end of the frame.
	    /// </summary>
	    static Action<GameObject> DestroyDelegect = child => { UnityEngine.Object.Destroy(child); };
        /// <summary>
        /// Visits every descendant, not just direct children, because GetChildren recurses; go
        /// itself is not passed to func.
        /// </summary>
        public static void ForEachChild(this GameObject go, GameObjectDelegate func)
		{
			foreach (GameObject child in go.GetChildren())
			{
				func(child);
			}
		}
        
        
		public static void ForEachChildInclusive(this GameObject go, GameObjectDelegate func)
		{
			foreach (GameObject child in go.GetChildrenInclusive())
			{
				func(child);
			}
		}
	    #endregion
	    
	    
	    
	    #region destroy
		public static void DestroyChildren(this GameObject go)
		{
			// Only direct children are gathered, since grandchildren are destroyed along with
			// their parent; the list is a snapshot so destruction never runs while go.transform is
			// being enumerated.
			List<GameObject> children = new List<GameObject>();
			foreach (Transform child in go.transform)
			{
				children.Add(child.gameObject);
			}
			children.ForEach(DestroyDelegect);
		}
        
        
        static Action<GameObject> DestroyImmediateDelegect = child => { UnityEngine.Object.DestroyImmediate(child); };
		/// <summary>
		/// Same as DestroyChildren, but DestroyImmediate removes each child at once, which is why
		/// the snapshot list matters here.
		/// </summary>
		public static void DestroyImmediateChildren(this GameObject go)
		{
			List<GameObject> children = new List<GameObject>();
			foreach (Transform child in go.transform)
			{
				children.Add(child.gameObject);
			}
			children.ForEach(DestroyImmediateDelegect);
		}
	    #endregion
	    
	    
	    
	    #region Get children/parents
		/// <summary>
		/// Pre-order depth-first and lazy: for A with children B (child C) and D, this yields B, C,
		/// D, and one nested iterator is created per level of depth.
		/// </summary>
		public static IEnumerable<GameObject> GetChildren(this GameObject go)
		{
			foreach (Transform child in go.transform)
			{
				GameObject currentChild = child.gameObject;
				yield return currentChild;
				foreach (GameObject nestedChild in currentChild.GetChildren())
				{
					yield return nestedChild;
				}
			}
		}
		
		public static IEnumerable<GameObject> GetChildrenInclusive(this GameObject go)
		{
			yield return go;
			foreach (GameObject child in go.GetChildren())
			{
				yield return child;
			}
		}
		
		/// <summary>
		/// Nearest parent first, ending at the root; yields nothing when go has no parent.
		/// </summary>
		public static IEnumerable<GameObject> GetParents(this GameObject go)
		{
			Transform parent = go.transform.parent;
			while (parent != null)
			{
				yield return parent.gameObject;
				parent = parent.parent;
			}
		}
		
		/// <summary>
		/// Like GetParents but starts with go itself.
		/// </summary>
		public static IEnumerable<GameObject> GetParentsInclusive(this GameObject go)
		{
			Transform parent = go.transform;
			while (parent != null)
			{
				yield return parent.gameObject;
				parent = parent.parent;
			}
		}
		
		public static GameObject FindInChildren(this GameObject go, string name)
		{
			// Returns the first descendant in GetChildren order whose name equals name with an
			// ordinal, case-sensitive comparison; go's own name is not checked.
			return EnumerableExtensions.GetFirst(GetChildren(go), c => c.name == name);
		}

        
		public static GameObject FindInChildrenPartialName(this GameObject go, string name)
		{
			// Substring match, so the first descendant in depth-first order whose name contains
			// name is the one returned.
			return EnumerableExtensions.GetFirst(GetChildren(go), c => c.name.Contains(name));
		}

        
		public static IEnumerable<T> GetComponentsInParents<T>(this GameObject go, bool inclusive = true) where T : Component
		{
			// inclusive decides whether go's own component counts; results come nearest-first, at
			// most one per object since GetComponent returns a single component.
			if (inclusive) {
				foreach (GameObject parent in go.GetParentsInclusive()) {
					T comp = parent.GetComponent<T>();
					if (comp != null) {
						yield return comp;
					}
				}
			}
			else {
				foreach (GameObject parent in go.GetParents()) {
					T comp = parent.GetComponent<T>();
					if (comp != null) {
						yield return comp;
					}
				}
			}
		}
		
		/// <summary>
		/// Returns the nearest match walking upward, or null when none of the visited objects has a
		/// T.
		/// </summary>
		public static T GetComponentInParents<T>(this GameObject go, bool inclusive = true) where T : Component
		{
			if (inclusive) {
				foreach (GameObject parent in go.GetParentsInclusive()) {
					T comp = parent.GetComponent<T>();
					if (comp != null) {
						return comp;
					}
				}
				return null;
			}
			else {
				foreach (GameObject parent in go.GetParents()) {
					T comp = parent.GetComponent<T>();
					if (comp != null) {
						return comp;
					}
				}
				return null;
			}
		}
		
		public static T GetComponentInHierarchy<T>(this GameObject go, bool inclusive = true) where T : Component
		{
            // Unity's GetComponentInChildren already checks go itself, so parents are searched
            // only on a miss, and go is checked again when inclusive is true.
            T compResult = go.GetComponentInChildren<T>();
            if (compResult == null) {
				compResult = go.GetComponentInParents<T>(inclusive);
			}
			return compResult;
		}
		
		public static IEnumerable<T> GetComponentsInHierarchy<T>(this GameObject go, bool inclusive = true) where T : Component
		{
            IEnumerable<T> compResult = go.GetComponentsInChildren<T>();
            // Results are never merged: either everything found in children, or, only if that is
            // empty, the parent search.
            if (compResult == null || !compResult.Any()) {
				compResult = go.GetComponentsInParents<T>(inclusive);
			}
			return compResult;
		}
		
	    
		public static IEnumerable<GameObject> FindMatchesInChildren(this GameObject go, string name)
		{
			return EnumerableExtensions.GetMatches(GetChildren(go), c => c.name == name);
		}
		
		public static IEnumerable<GameObject> FindPartialMatchesInChildren(this GameObject go, string name)
		{
			return EnumerableExtensions.GetMatches(GetChildren(go), c => c.name.Contains(name));
		}
	    #endregion
	    
	    #region Clone
		public static GameObject Clone(this GameObject go, Vector3 pos, Quaternion rotation, Transform parent = null, bool posIsLocal = false, bool rotIsLocal = false, bool scaleIsLocal = false)
		{
			// Unity appends "(Clone)" to instantiated names, so the source name is copied back.
			GameObject result = UnityEngine.Object.Instantiate(go, pos, rotation) as GameObject;
			if (result != null) {
				result.name = go.name;
			}

			// Setting transform.parent keeps the world pose; each flag then reapplies the captured
			// value as local. Example: pos (5,0,0) with an unrotated, unscaled parent at (2,0,0)
			// stays at world (5,0,0) by default, but with posIsLocal lands at world (7,0,0).
			if (parent != null) {
				Vector3 temppos = result.transform.position;
				Quaternion temprot = result.transform.rotation;
				Vector3 tempscale = result.transform.localScale;
				result.transform.parent = parent.transform;
				if (posIsLocal) {
					result.transform.localPosition = temppos;
				}
				if (rotIsLocal) {
					result.transform.localRotation = temprot;
				}
				if (scaleIsLocal) {
					result.transform.localScale = tempscale;
				}
			}

			return result;
		}
        
        
		public static GameObject Clone(this GameObject go, Vector3 pos, GameObject parent, bool posIsLocal = false, bool rotIsLocal = false, bool scaleIsLocal = false)
		{
			// Keeps the source's world rotation; parent is dereferenced, so it cannot be null
			// here.
			return go.Clone(pos, go.transform.rotation, parent.transform, posIsLocal, rotIsLocal, scaleIsLocal);
		}
        
        
		public static GameObject Clone(this GameObject go, GameObject parent, bool posIsLocal = false, bool rotIsLocal = false, bool scaleIsLocal = false)
		{
			return go.Clone(go.transform.position, go.transform.rotation, parent.transform, posIsLocal, rotIsLocal, scaleIsLocal);
		}
        
        
		public static GameObject Clone(this GameObject go, Vector3 pos, Transform parent = null, bool posIsLocal = false, bool rotIsLocal = false, bool scaleIsLocal = false)
		{
			return go.Clone(pos, go.transform.rotation, parent, posIsLocal, rotIsLocal, scaleIsLocal);
        }
        
        
		/// <summary>
		/// With no parent the clone simply copies the source's world position and rotation, and all
		/// flags are ignored.
		/// </summary>
		public static GameObject Clone(this GameObject go, Transform parent = null, bool posIsLocal = false, bool rotIsLocal = false, bool scaleIsLocal = false)
		{
			return go.Clone(go.transform.position, go.transform.rotation, parent, posIsLocal, rotIsLocal, scaleIsLocal);
		}
        #endregion
		
		
		
		
	    #region Layer Utilities
		public static void SetLayerRecursive(this GameObject go, int newLayer)
		{
			// Covers go and every descendant, whether or not they have components.
			go.GetChildrenInclusive().ForEach(delegate(GameObject g) {
				g.layer = newLayer;
			});
		}
        
        
		public static void SetColliderLayerRecursive(this GameObject go, int newLayer)
		{
			// Only objects carrying a Collider change layer; an object with several colliders is
			// assigned once per collider.
			foreach (Collider c in go.GetComponentsInChildren<Collider>()) {
				c.gameObject.layer = newLayer;
			}
		}
	    #endregion
	    
	    
	    #region Volume Utilities
		/// <summary>
		/// World-space box enclosing renderers on go and its children; with no qualifying renderer
		/// it returns the default Bounds, centered at zero with zero size.
		/// </summary>
		public static Bounds GetBoundsInclusive(this GameObject go, bool includeParticles = true)
		{
		    bool firstBoundsFound = false;
		    Bounds result = new Bounds();
		    foreach(Renderer rend in go.GetComponentsInChildren<Renderer>())
		    {
		        if(!includeParticles)
		        {
		            var isAssignableFrom = true;
                    // When includeParticles is false, any renderer whose type passes this check is
                    // left out of the combined bounds.
                    isAssignableFrom = rend.GetType().IsAssignableFrom(typeof(ParticleSystemRenderer));
                    if (isAssignableFrom) continue;

		        }
			    // The first renderer seeds the result, because encapsulating into the default
			    // Bounds would wrongly stretch the box to include the origin.
			    if(!firstBoundsFound)
			    {
					result = rend.bounds;
					firstBoundsFound = true;
			    }
			    else
			    {
					result.Encapsulate(rend.bounds);
			    }
		    }
		    
			return result;
		}
	    #endregion
	    
	    
	    
		// Just as easy as GameObject.FindGameObjectWithTag, except this finds inactive gameobjects as well
		public static GameObject FindObjectInSceneIncludingDisabled(string tag)
		{
			// FindObjectsOfTypeAll returns every loaded GameObject, inactive ones included, and
			// the first whose tag equals the argument is returned.
			GameObject[] results = (GameObject[])Resources.FindObjectsOfTypeAll(typeof(GameObject));
			return EnumerableExtensions.GetFirst(results, o => o.tag == tag);
		}
	}
}
