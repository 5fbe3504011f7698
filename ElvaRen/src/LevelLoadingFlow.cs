/*
 * Runs a level load behind a looping mid-transition until the core components exist and a
 * SprintIsReady message has arrived. StartLoadLevelFlow resets the flags, hands EnterTransition
 * and TransitionUpdate to TransitionManagerGlobal, and subscribes to SprintIsReady.
 * EnterTransition announces loading, stops time and resets the UI and input. TransitionUpdate
 * steps core component creation, starts the scene load once allowed and reports combined progress.
 * When loading is done, the transition exits either at once or on the next AnyInput.
 */
using UnityEngine;

using ElvaRen.Framework;
using ElvaRen.Messages.Tentacles2Touch.UIMessages;
using static ElvaRen.Messages.Tentacles2Touch.LevelMessages;
using static ElvaRen.Messages.Tentacles2Touch.InputMessages;
using static ElvaRen.Messages.Fabric.VolumeMessages;

using ElvaRen.Tentacles2Touch;

public class LevelLoadingFlow : MonoSingleton<LevelLoadingFlow>, IUnitySerializable {

	const	bool				simultanouesLevelAndComponentLoading	= true;
			SceneAsset			levelToLoad;

			bool				waitingForTapInput;
			bool				sprintReady;
			bool				loadingDone;
			bool				isLoadingLevel;
			/// <summary>
			/// Makes the first TransitionUpdate call return without doing any work.
			/// </summary>
			bool				firstLoadFrame							= true;

	protected override void Awake() {
		base.Awake();
		OrganizeSceneHierachy.MoveToPermanentFrameworkFolder( gameObject );
	}

	public void StartLoadLevelFlow( SceneAsset levelToLoad, bool waitForTapInput ) {		
		// A null level returns before any flag, transition or subscription is touched.
		if(levelToLoad == null) 
		{
			return;
		}
		sprintReady				= false;
		waitingForTapInput		= waitForTapInput;
		loadingDone				= false;
		firstLoadFrame			= true;
		isLoadingLevel			= false;
		this.levelToLoad		= levelToLoad;
		TransitionManagerGlobal.StartTransitionToLoopingMid( EnterTransition, TransitionUpdate );
		// Unsubscribed again inside SprintIsReady, so the message counts once per flow.
		MessageSystem.Register<SprintIsReady>( SprintIsReady );
	}

	private void EnterTransition() {
		
		MessageSystem.Send( new LoadingStarted() );
		MessageSystem.Send( new LoadingProgress(0f) );

		// Setting TimescaleMods to empty to avoid the game coming back up to gamespeed without loading complete if loading starts right after a hitstop in the game.
		TimeUtils.FlushTimeScaleMods();
		TimeUtils.FlushTimeStoppers();
		// The same "LoadingLevel" key is removed in LoadingDoneCheck or OnAnyKey, and the strings
		// must match.
		TimeUtils.AddStopTime("LoadingLevel");
		
		if(MonoRSCSingleton<UIController, UIController.Creator>.IsLoaded) {
			MonoRSCSingleton<UIController, UIController.Creator>.Instance.CloseAllPanelsImmediate();
			
			PlayMakerFSM.BroadcastEvent("ResetFSM");
			LemmyTouchInput.FlushDisableInputs();
		}
		
		if(Core.AllowLevelLoad) {
			LoadLevel();
		}
	}

	private void TransitionUpdate() {
		if(loadingDone) {
			return;
		}
		
		
		if(firstLoadFrame) {
			firstLoadFrame = false;
			return;
		}
		
		
		CoreComponentsLoadedCheck();
		LoadingDoneCheck();
		
		if(loadingDone) {
			return;
		}
		
		float  progress = 0f;
		
		if(SceneLoadingHandler.Instance.IsLoadingLevel || SceneLoadingHandler.Instance.LoadingLevelDone ) {
			// Averages component and scene progress. Example: components 0.6 and scene 0.4 give
			// 0.5. Before the scene starts loading, components 0.6 give only 0.3.
			progress = (Core.GetComponentsLoadedFraction() + SceneLoadingHandler.Instance.GetLoadingProgressFraction()) * 0.5f;
		}
		else {
			progress = Core.GetComponentsLoadedFraction() * 0.5f;
		}
		
		
		MessageSystem.Send( new LoadingProgress(progress) );

		// Advances component creation by one component per call, and tries the scene load as soon
		// as Core allows it.
		if(Core.coreComponentsBeingCreated) {
				
			Core.LoadNextComponent();
			if(Core.AllowLevelLoad) {
				LoadLevel();
			}
		}	
	}
	
	private void CoreComponentsLoadedCheck() {
		if(loadingDone) {
			return;
		}

		if(isLoadingLevel) {
			return;
		}
		
		if(!Core.coreComponentsCreated) {
			return;
		}
		
		LoadLevel();
	}

	private void LoadLevel() {
		// Three callers reach this method, and the flag keeps LoadScene to one request per flow.
		if(isLoadingLevel) {
			return;
		}
		
		isLoadingLevel = true;
		SceneLoadingHandler.Instance.LoadScene(levelToLoad.SceneName);
	}

	void SprintIsReady( SprintIsReady message ) {
		sprintReady = true;
		MessageSystem.UnRegister<SprintIsReady>(SprintIsReady);
	}

	void LoadingDoneCheck() {
		if(loadingDone) {
			return;
		}
		
		if(!Core.coreComponentsCreated) {
			return;
		}

		if (!sprintReady) {
			return;
		}

		// Done requires both created core components and the sprint-ready message. The checks
		// above return early until both hold.
		MessageSystem.Send<UpdateVolumeSettings>(new UpdateVolumeSettings());

		MessageSystem.Send( new LoadingInTransitionDone() );
		
		loadingDone = true;

		if(!waitingForTapInput) {
			TransitionManagerGlobal.ExitTransitionFromLoopingMid(null);
			TimeUtils.RemoveStopTime("LoadingLevel");

		} else {
			waitingForTapInput	= true;
			// Time stays stopped and the transition stays up until OnAnyKey handles an input.
			MessageSystem.Register<AnyInput>( OnAnyKey, gameObject );	
		}
	}

	void OnAnyKey( AnyInput message ) {
		// After the first handled input this is false, so any later input does nothing.
		if( waitingForTapInput ) {		
			TimeUtils.RemoveStopTime("LoadingLevel");

			MessageSystem.UnRegister<AnyInput>( OnAnyKey );		
			TransitionManagerGlobal.ExitTransitionFromLoopingMid(null);
			waitingForTapInput = false;
		}
	}
	#region Unity Serialization
	public override void Unity_Serialize() {

	}
	
	public override void Unity_Deserialize() {
		
	}

	public override void Unity_RemapPPtrs() {

	}
	#endregion
}
