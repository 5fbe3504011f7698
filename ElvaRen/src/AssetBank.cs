/*
 * Keeps lists of Unity objects grouped by category string in one component that is created on
 * demand and persists across scene loads. Any static call reaches it through Create. Create builds
 * a host GameObject only when no instance is recorded, and Awake then stores the instance. Adding
 * skips objects a category already holds.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssetBank : MonoBehaviour
{
	// Singleton instance
	private static AssetBank _instance;
	private static AssetBank Instance
	{
		get {
			// Create sets _instance indirectly, through the Awake that AddComponent triggers on
			// the new component.
			if (_instance == null) Create();
			
			return _instance;
		}
	}
	
	private Dictionary<string, List<Object> > assets = new Dictionary<string, List<Object> >();
	
	public static void Create()
	{
		if (_instance != null)	return;
		
		GameObject go = new GameObject();
		go.AddComponent<AssetBank>();
		go.name = "_AssetBank";
		
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(go);
	}
	
	void Awake()
	{
		_instance = this;
		GameObject.DontDestroyOnLoad(gameObject);
	}
	
	public static void AddAsset(Object asset, string category)
	{
		Create();
		
		if (!Instance.assets.ContainsKey(category))		Instance.assets.Add(category, new List<Object>());
		// The Contains check makes a repeated add a no-op, so each object appears once per
		// category.
		if (!Instance.assets[category].Contains(asset))	Instance.assets[category].Add(asset);
	}
	
	public static void AddAssets(Object[] assets, string category)
	{
		Create();
		
		if (!Instance.assets.ContainsKey(category))		Instance.assets.Add(category, new List<Object>());
		
		for (int i = 0; i < assets.Length; i++) {
			if (!Instance.assets[category].Contains(assets[i]))	Instance.assets[category].Add(assets[i]);
		}
	}
	
	public static void ClearBank()
	{
		Create();
		
		// Removes the category keys themselves, not just their contents.
		Instance.assets.Clear();
	}
	
	public static void ClearBank(string category)
	{
		Create();
		
		// Keeps the category key with an empty list; an unknown category is ignored.
		if (Instance.assets.ContainsKey(category)) Instance.assets[category].Clear();
	}
}
