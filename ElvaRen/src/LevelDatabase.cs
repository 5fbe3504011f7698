/*
 * Holds the scene entries for the game's core scenes in a singleton. The nested Creator supplies
 * the base class with its resource path. Each SceneAsset pairs a path string with a scene name.
 */
using UnityEngine;
using ElvaRen.Framework;

[System.Serializable]
public class LevelDatabase : MonoRSCSingleton<LevelDatabase, LevelDatabase.Creator>
{
	public LevelDatabase()
	{
	}

	protected internal LevelDatabase(System.UIntPtr dummy) : base(dummy)
	{
	}

	public SceneAsset preloaderAsset;
	public SceneAsset mainMenuAsset;
	public SceneAsset campaignAsset;
	public SceneAsset endlessAsset;
	public SceneAsset lemmyAsset;
	public SceneAsset audioManagerAsset;
	public SceneAsset introCustsceneAsset;
	public SceneAsset poolManagerAsset;
	public SceneAsset smartIAPAsset;
	
	public struct Creator : SingletonCreator
	{
		string SingletonCreator.ResourcePath {
			// Returned to the singleton base through the explicit SingletonCreator interface
			// member.
			get { return "Core/RSC_LevelDatabase"; }
		}
	}
}

[System.Serializable]
public class SceneAsset
{
	public string Path;
	public string SceneName;
}
