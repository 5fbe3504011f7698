/*
 * Loads the audio manager scene additively, but only when no FabricAudioManager exists yet, either
 * at once or as a coroutine.
 */
using UnityEngine;
using System.Collections;
using ElvaRen.Framework.Fabric;

namespace ElvaRen.Framework.Fabric {

public static class FabricSceneTools {
	public const string SceneName = "AudioManagerScene";
	public const string FabricAssetLocalLocation = "Assets/Scenes/Core/AudioManagerScene.unity";
	public const string FabricSceneLocalLocation = "Scenes/Core/AudioManagerScene.unity";
	public const string FabricAudioManagerName = "RSC_FabricAudioManager";
	
	/// <summary>
	/// Absolute path made by joining the application data folder and the relative scene path.
	/// </summary>
	public static string FabricSceneLocation {get{return Application.dataPath+"/"+FabricSceneLocalLocation;}}
	
	
	public static void LoadFabricScene(){
		if(Object.FindObjectsOfType(typeof(FabricAudioManager)).Length == 0){
			Application.LoadLevelAdditive(FabricSceneTools.SceneName);	
		}else{
			Debug.Log("Fabric Manager already exists, skipping scene load");
		}
	}
	
	/// <summary>
	/// Asynchronously loads the fabric scene and sets the initialized callback
	/// FabricAudioManager.initDoneCallback
	/// </summary>
	/// <param name='callback'>Initialized Callback</param>
	public static IEnumerator LoadFabricSceneAsync(System.Action callback){
		// The callback is set before the check, so it is replaced even when loading is skipped.
		FabricAudioManager.initDoneCallback = callback;
		if(Object.FindObjectsOfType(typeof(FabricAudioManager)).Length == 0){
			AsyncOperation operation = 	Application.LoadLevelAdditiveAsync(FabricSceneTools.SceneName);
			// This only moves forward if the caller runs the enumerator as a coroutine. It yields
			// once per frame until the additive load is done.
			while(!operation.isDone)
				yield return null;
		}else{
			Debug.Log("Fabric Manager already exists, skipping scene load");
		}
	}
    

}

}
