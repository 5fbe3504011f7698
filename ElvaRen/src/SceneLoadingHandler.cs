/*
 * Loads scenes asynchronously from a persistent singleton object. LoadScene stores the target
 * scene by name or by index, sets the pending flags and activates the object. On its first frame,
 * LateUpdate unloads unused assets. After that it starts the load coroutine when no load is
 * running and polls the AsyncOperation each frame. When the load finishes, it runs the stored
 * callback, resets render settings and deactivates the object. firstUpdateInLoadingScreen is never
 * set back to true, so the asset unload happens only once in the component's life.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Serialization;
using ElvaRen.Framework;
using Assets.Code.Tentacles2Touch.Core;

public class SceneLoadingHandler : MonoSingleton<SceneLoadingHandler>, IUnitySerializable
{

     /// <summary>
     /// Copied to Application.backgroundLoadingPriority only in Start, so changes made after Start
     /// are not applied.
     /// </summary>
     public ThreadPriority sceneLoadPriority = ThreadPriority.High;
     public enum SceneNameOrIndex {byName,	byIndex}

     /// <summary>
     /// Set when the load is requested, not when it completes; it is also serialized.
     /// </summary>
     public string lastLoadedSceneName = string.Empty;
     
	public delegate void OnLoadComplete();
	/// <summary>
	/// There is a single callback slot, so a second LoadScene call before completion replaces the
	/// first caller's callback.
	/// </summary>
	private OnLoadComplete onLoadComplete;

	protected override void Awake()
	{
		base.Awake();
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder(this.gameObject);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	void Start() {
		Application.backgroundLoadingPriority = sceneLoadPriority;
	}

	private bool loadSceneLoaderAtNextLateUpdate;
	private bool doActualLoadNextUpdate;

	public void LoadScene(string sceneName)
	{
        LoadScene(sceneName, (OnLoadComplete)null);
	}

	public void LoadScene(string sceneName, OnLoadComplete onLoadComplete)
	{
		this.onLoadComplete = onLoadComplete;
		nameOrIndex = SceneNameOrIndex.byName;
		sceneNameToLoad = sceneName;
		loadSceneLoaderAtNextLateUpdate = true;
		doActualLoadNextUpdate = true;
		loadingLevelDone = false;
		lastLoadedSceneName = sceneName;
		// Activating the object is what lets LateUpdate run, and the handler deactivates itself
		// once a load completes.
		this.gameObject.SetActive(true);		
	}

	public void LoadScene(int sceneIndex, string name)
	{
		LoadScene(sceneIndex, name, null);
	}
	
	public void LoadScene(int sceneIndex, string name, OnLoadComplete onLoadComplete)
	{
		this.onLoadComplete = onLoadComplete;
		nameOrIndex = SceneNameOrIndex.byIndex;
		sceneIndexToLoad = sceneIndex;
		doActualLoadNextUpdate = true;
		loadSceneLoaderAtNextLateUpdate = true;
		loadingLevelDone = false;
		lastLoadedSceneName = name;
		this.gameObject.SetActive(true);
	}

	public float GetLoadingProgressFraction()
	{
		// Reports 1 when idle, after completion, or before the coroutine has created the
		// operation; otherwise it reports the operation's 0-to-1 progress.
		if (IsLoadingLevel && !loadingLevelDone && loadOperation != null)
		{
			return loadOperation.progress;
		}
		
		return 1;
	}
	private bool firstUpdateInLoadingScreen = true;

	void LateUpdate()
	{
		if (loadSceneLoaderAtNextLateUpdate)
		{
			loadSceneLoaderAtNextLateUpdate = false;
		}

		// Asset cleanup takes the whole first frame; loading can begin only on a later LateUpdate.
		if (firstUpdateInLoadingScreen)
		{
			firstUpdateInLoadingScreen = false;
			//clean up of old scene
			Resources.UnloadUnusedAssets();
		}
		else
		{
			// A load is started only when none is running, so a request made mid-load begins on a
			// frame after the current load finishes.
			if ( !isLoadingLevel && doActualLoadNextUpdate)
			{
				doActualLoadNextUpdate = false;
				// StartCoroutine runs StartLoadAsync up to its yield at once, so loadOperation is
				// already set when isLoadingLevel is tested below in the same frame.
				StartCoroutine(StartLoadAsync());
			}

			if (isLoadingLevel)
			{
			    	// Counts tenths of progress passed, one step per frame at most; for example,
			    	// progress 0.35 with a count of 3 gives 0.35 > 0.3, so the count becomes 4.
			    	if (loadOperation.progress > lastLoadMessage * 0.1f)
			   		++lastLoadMessage;
				    
			   	if (loadOperation.isDone)
			    	{
					// If another LoadScene arrived during this load, the callback is skipped,
					// LoadingLevelDone stays false and the object stays active so the queued load
					// can run.
					if (onLoadComplete != null && !doActualLoadNextUpdate)
					{
						onLoadComplete();
					}

					RenderSettingsHandler.ResetRT();
					//let the loading screen fade out
					loadingLevelDone = !doActualLoadNextUpdate;
			    		loadOperation = null;
			    		isLoadingLevel = false;
					if (!doActualLoadNextUpdate)
					{
						this.gameObject.SetActive(false);
					}
			    	}
			}
			
			return;
		}	
	}

	/// <summary>
	/// Sets isLoadingLevel before requesting the load, so LateUpdate starts polling in the same
	/// frame.
	/// </summary>
	IEnumerator StartLoadAsync()
	{
		isLoadingLevel = true;

		switch (nameOrIndex)
		{
		case SceneNameOrIndex.byIndex:
			loadOperation = Application.LoadLevelAsync(sceneIndexToLoad);
			break;
		case SceneNameOrIndex.byName:
			loadOperation = Application.LoadLevelAsync(sceneNameToLoad);
			break;
		}
		loadOperation.priority = 10;
			
		yield return loadOperation;
	}	

	/// <summary>
	/// Same as StartLoadAsync, but it adds the scene to those already loaded instead of replacing
	/// them.
	/// </summary>
	IEnumerator StartLoadAdditiveAsync()
	{
		isLoadingLevel = true;

		switch (nameOrIndex)
		{
		case SceneNameOrIndex.byIndex:
			loadOperation = Application.LoadLevelAdditiveAsync(sceneIndexToLoad);
			break;
		case SceneNameOrIndex.byName:
			loadOperation = Application.LoadLevelAdditiveAsync(sceneNameToLoad);
			break;
		}
		loadOperation.priority = 10;
			
		yield return loadOperation;
	}

	private AsyncOperation loadOperation;
	private bool isLoadingLevel;
	private bool loadingLevelDone;
	private int lastLoadMessage;

	public bool IsLoadingLevel
	{
		get { return isLoadingLevel; }
	}

	public bool LoadingLevelDone
	{
		get { return loadingLevelDone; }
	}

	private SceneNameOrIndex _nameOrIndex = SceneNameOrIndex.byIndex;
	public SceneNameOrIndex nameOrIndex
	{
		get { return _nameOrIndex; }
		private set { _nameOrIndex = value; }
	}
	public int sceneIndexToLoad { get; private set; }
	public string sceneNameToLoad { get; private set; }

    /// <summary>
    /// Only the priority, as an int, and the last scene name are stored; Unity_Deserialize reads
    /// them back in the same order.
    /// </summary>
    public override void Unity_Serialize()
    {
        SerializedStateWriter.Instance.WriteInt32((int)sceneLoadPriority);
        SerializedStateWriter.Instance.WriteString(lastLoadedSceneName);
    }

    public override void Unity_Deserialize()
    {
        sceneLoadPriority = (ThreadPriority)SerializedStateReader.Instance.ReadInt32();
        lastLoadedSceneName = SerializedStateReader.Instance.ReadString() as string;
    }

    public override void Unity_RemapPPtrs()
    {
    }

}
